using System;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // PRC_CREATE_THEME, PRC_EDIT_THEME, PRC_LIST_THEMES through AppEntry.
    public class ThemeCommandTests
    {
        [Fact]
        public void CreateTheme_WritesTheThemesRow()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                var output = Plugin.Output();
                Ui.Answer(Ui.FillAndOk(("TxtThemeName", "Roads"), ("TxtDescription", "Road axes"), ("CmbGeomType", 1),
                    ("TxtGeomLayer", "ROADS"), ("TxtGeomLayerLabel", "ROADS_LBL"), ("TxtResultsLayer", "ROADS_RES"), ("TxtResultsLayerLabel", "ROADS_RES_LBL")));
                new AppEntry().PRCCreateTheme();
                Assert.Empty(Ui.Unanswered);
                int n = 0; string err = "";
                var rd = AppModule.db.GetReader("SELECT THEME_NAME, GEOM_TYPE, LAYER_RESULTS_NAME FROM THEMES", ref n, ref err);
                Assert.Equal(1, n);
                rd.Read();
                Assert.Equal("Roads", rd.GetString(0));
                Assert.Equal(1, Convert.ToInt32(rd[1]));
                Assert.Equal("ROADS_RES", rd.GetString(2));
                rd.Close();
                Assert.Contains(AppModule.Translate("THEME_CREATED"), output.ToString());
            });
        }
    }
}
