/*
 * Checks the theme commands of AppEntry against the THEMES table of a project opened by
 * Plugin.NewProject. Create and edit read the row back with AppModule.db.GetReader, and the
 * empty-name case expects no row at all. AddTheme writes rows straight to the table with fixed
 * layer names, so edited fields can be told apart from those left alone. Listing is checked with
 * no themes, which prints a message, and with two, where the text shown in the form's TxtMessage
 * box is compared.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using Parcels.classes;
using Xunit;

namespace Parcels.Tests
{
    // PRC_CREATE_THEME, PRC_EDIT_THEME, PRC_LIST_THEMES through AppEntry.
    public class ThemeCommandTests
    {
        /// <summary>
        /// Only id and name vary; the layer names G, G_LBL, R, R_LBL, GEOM_TYPE 2 and colours 1 to
        /// 4 are the same in each row.
        /// </summary>
        private static void AddTheme(int id, string name)
        {
            var cmd = new SQLiteCommand("INSERT INTO THEMES (THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, LAYER_RESULTS_NAME, LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR) " +
                "VALUES (@id, @n, '', 2, 'G', 1, 'G_LBL', 2, 'R', 3, 'R_LBL', 4)", AppModule.db.SQLiteConn);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@n", name);
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void CreateTheme_WritesTheThemesRow()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                var output = Plugin.Output();
                // CmbGeomType index 1 is read back as GEOM_TYPE 1 below, and the four layer boxes
                // fill the layer name columns.
                Ui.Answer(Ui.FillAndOk(("TxtThemeName", "Roads"), ("TxtDescription", "Road axes"), ("CmbGeomType", 1),
                    ("TxtGeomLayer", "ROADS"), ("TxtGeomLayerLabel", "ROADS_LBL"), ("TxtResultsLayer", "ROADS_RES"), ("TxtResultsLayerLabel", "ROADS_RES_LBL")));
                new AppEntry().PRCCreateTheme();
                Assert.Empty(Ui.Unanswered);
                int n = 0; string err = "";
                // n receives the row count alongside the reader, so 1 means the command wrote
                // exactly one THEMES row.
                var rd = AppModule.db.GetReader("SELECT THEME_NAME, GEOM_TYPE, LAYER_RESULTS_NAME FROM THEMES", ref n, ref err);
                Assert.Equal(1, n);
                rd.Read();
                Assert.Equal("Roads", rd.GetString(0));
                Assert.Equal(1, Convert.ToInt32(rd[1]));
                Assert.Equal("ROADS_RES", rd.GetString(2));
                // Closes the reader before the next assertion.
                rd.Close();
                Assert.Contains(AppModule.Translate("THEME_CREATED"), output.ToString());
            });
        }
    
        [Fact]
        public void CreateTheme_EmptyName_KeepsTheDialogOpenAndWritesNoRow()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                Ui.Answer(Ui.FillAndOk(("TxtThemeName", ""), ("CmbGeomType", 1), ("TxtGeomLayer", "ROADS"), ("TxtGeomLayerLabel", "ROADS_LBL"),
                    ("TxtResultsLayer", "ROADS_RES"), ("TxtResultsLayerLabel", "ROADS_RES_LBL")));
                new AppEntry().PRCCreateTheme();
                // One entry: the refused theme dialog, with its THEME_NAME_REQUIRED message.
                Assert.Single(Ui.Unanswered);
                Assert.Contains(AppModule.Translate("THEME_NAME_REQUIRED"), Ui.Unanswered[0]);
                // CountRows of 0 confirms the refused dialog wrote nothing.
                Assert.Equal(0, AppModule.db.CountRows("SELECT * FROM THEMES"));
            });
        }

        [Fact]
        public void EditTheme_ChangesTheChosenThemesRow()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                AddTheme(1, "Roads");
                AddTheme(2, "Rivers");
                var output = Plugin.Output();
                // The list is ordered by name: Rivers first.
                Ui.Answer(f => { Ui.Find<ListBox>(f, "LstThemes").SelectedIndex = 0; Ui.Find<Button>(f, "BtOK").PerformClick(); },
                    Ui.FillAndOk(("TxtThemeName", "Streams"), ("CmbGeomType", 1), ("TxtResultsLayer", "STREAMS_RES")));
                new AppEntry().PRCEditTheme();
                Assert.Empty(Ui.Unanswered);
                int n = 0; string err = "";
                // Ordered by THEME_ID, so the first row is Roads (1) and the second is the theme
                // picked at index 0 (2).
                var rd = AppModule.db.GetReader("SELECT THEME_ID, THEME_NAME, GEOM_TYPE, LAYER_RESULTS_NAME, LAYER_GEOMETRY_NAME FROM THEMES ORDER BY THEME_ID", ref n, ref err);
                rd.Read();
                // Roads unchanged shows that index 0 was Rivers.
                Assert.Equal("Roads", rd.GetString(1));
                rd.Read();
                Assert.Equal("Streams", rd.GetString(1));
                Assert.Equal(1, Convert.ToInt32(rd[2]));
                Assert.Equal("STREAMS_RES", rd.GetString(3));
                // TxtGeomLayer was not filled, so the layer keeps the G that AddTheme wrote.
                Assert.Equal("G", rd.GetString(4));
                rd.Close();
                Assert.Contains(AppModule.Translate("THEME_UPDATED") + ": Streams", output.ToString());
            });
        }

        [Fact]
        public void ListThemes_ShowsEachThemeOrNoThemes()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                var output = Plugin.Output();
                new AppEntry().PRCListThemes();
                // A new project has no themes, so only a printed message is expected and no form.
                Assert.Contains(AppModule.Translate("NO_THEMES_IN_PROJECT"), output.ToString());
                Assert.Empty(Ui.Unanswered);

                AddTheme(1, "Roads");
                AddTheme(2, "Rivers");
                string shown = null;
                // Reads the form's text and then sets DialogResult to OK so the form closes.
                Ui.Answer(f => { shown = Ui.Find<TextBox>(f, "TxtMessage").Text; f.DialogResult = DialogResult.OK; });
                new AppEntry().PRCListThemes();
                // Each line is "number. name" followed by a newline, including after the last:
                // Roads then Rivers.
                Assert.Equal("1. Roads" + Environment.NewLine + "2. Rivers" + Environment.NewLine, shown);
            });
        }
    }
}
