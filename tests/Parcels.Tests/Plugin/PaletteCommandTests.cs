/*
 * Checks that the two palette commands of AppEntry make their palette visible and fill its control
 * from rows written straight into the project's database. Each test prepares a drawing and project
 * through Plugin and inserts one row with a parameterized command. It then clears the palette and
 * gives it a new control, so the command meets them as on a first show. Finally it compares the
 * grid rows or the combo's Theme items to the inserted name and hides the palette again.
 */
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Parcels.classes;
using Parcels.controls;
using Xunit;

namespace Parcels.Tests
{
    // PRC_BASE_GEOMETRY and PRC_THEMES_GEOMETRY through AppEntry: the palette shown and filled
    // from the current project on its first show.
    public class PaletteCommandTests
    {
        private static void Execute(string sql, params (string name, object value)[] values)
        {
            var cmd = new SQLiteCommand(sql, AppModule.db.SQLiteConn);
            foreach (var (name, value) in values) cmd.Parameters.AddWithValue(name, value);
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void BaseGeometry_ShowsThePaletteWithTheProjectParcels()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                Execute("INSERT INTO ORIGINAL_POLYGONS (ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER) VALUES (1, @l, 5, 5, 0, 100, 40)", ("@l", "P-01"));
                // A new session's palette: the first show loads the grid.
                AppModule.HidePaletteOriginalGeometry();
                // The palette is null here, so the Visible assertion below can only pass if the
                // command itself created and showed a palette.
                AppModule.PltOriginalGeom = null;
                AppModule.CtrOriginalGeom = new CtrlOriginalGeometry();

                new AppEntry().PRCBaseGeometry();
                Assert.True(AppModule.PltOriginalGeom.Visible);
                var grid = Ui.Find<DataGridView>(AppModule.CtrOriginalGeom, "DtPolygons");
                // IsNewRow drops the grid's blank add-row, and the ?. turns an empty cell into
                // null instead of throwing, so exactly one loaded row must match.
                var labels = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["LABEL_STRING"].Value?.ToString()).ToList();
                Assert.Equal(new[] { "P-01" }, labels);
                AppModule.HidePaletteOriginalGeometry();
            });
        }

        [Fact]
        public void ThemesGeometry_ShowsThePaletteWithTheProjectThemes()
        {
            Ui.Run(() =>
            {
                Plugin.Ready();
                Plugin.NewDrawing();
                Plugin.NewProject();
                Execute("INSERT INTO THEMES (THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, LAYER_RESULTS_NAME, LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR) " +
                    "VALUES (1, @n, '', 2, 'W', 1, 'W_LBL', 2, 'W_RES', 3, 'W_RES_LBL', 4)", ("@n", "Wetlands"));
                AppModule.HidePaletteThemes();
                // As in the first test: a null palette and a new CtrlThemes, so the Visible check
                // reads what the command built.
                AppModule.PltThemes = null;
                AppModule.CtThemes = new CtrlThemes();

                new AppEntry().PRCThemesGeometry();
                Assert.True(AppModule.PltThemes.Visible);
                // CmbCurrentTheme is private, so reflection reads it off this control instance; if
                // the field were renamed, GetField would return null and this line would throw.
                var combo = (ToolStripComboBox)typeof(CtrlThemes).GetField("CmbCurrentTheme", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppModule.CtThemes);
                // OfType<Theme> skips any item that is not a Theme, so the single expected name
                // covers only Theme items.
                Assert.Equal(new[] { "Wetlands" }, combo.Items.OfType<Theme>().Select(t => t.Name));
                AppModule.HidePaletteThemes();
            });
        }
    }
}
