/*
 * Drives the Themes palette end to end inside a live drawing session. Each test builds a project
 * with two square parcels and three themes through SQLite inserts, draws input on layer IN, opens
 * the palette and presses its private toolstrip buttons, found by reflection. Dialogs are answered
 * ahead of time through Ui.Answer and command-line prompts through Plugin.Input, so those calls
 * must come in the same order as the click opens the dialogs and prompts. Outcomes are read back
 * through raw SQL on the project connection, the grids, entity counts per layer and the written
 * Excel files. Every test body runs inside Ui.Run.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bricscad.EditorInput;
using Parcels.classes;
using Parcels.controls;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace Parcels.Tests
{
    // The jobs of the Themes palette (CtrlThemes), started by its buttons, combo and grid events on the
    // palette that PRC_THEMES_GEOMETRY shows.
    public class ThemesPaletteTests
    {
        /// <summary>
        /// The palette held by AppModule, cast back to CtrlThemes so that its private fields can be
        /// read.
        /// </summary>
        private static CtrlThemes Ct => (CtrlThemes)AppModule.CtThemes;
        /// <summary>
        /// Reads a private instance field of the palette by name. A misspelt name makes GetField
        /// return null, so the call throws NullReferenceException; a field of another type throws
        /// InvalidCastException.
        /// </summary>
        private static T F<T>(string name) => (T)typeof(CtrlThemes).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ct);
        /// <summary>
        /// Clicks a palette button as a user would, so the button's own Click handler runs with all
        /// its dialogs and prompts.
        /// </summary>
        private static void Click(string name) => F<ToolStripItem>(name).PerformClick();
        private static DataGridView Geoms => F<DataGridView>("DtThemeGeometry");
        private static DataGridView Results => F<DataGridView>("DtThemeResults");
        private static ToolStripComboBox Combo => F<ToolStripComboBox>("CmbCurrentTheme");
        private static Theme Current => Combo.SelectedItem as Theme;

        /// <summary>
        /// Setup gives each theme an id equal to its type, so 1 picks Roads, 2 picks Zones and 3
        /// picks Wells. First throws if no theme of that type is in the combo.
        /// </summary>
        private static void Choose(int type) => Combo.SelectedItem = Combo.Items.OfType<Theme>().First(t => t.GeomType == type);
        /// <summary>
        /// The entity handle as text, which is how the tests name entities when they type at a
        /// selection prompt.
        /// </summary>
        private static string Handle(ObjectId id) => id.Handle.ToString();

        // Loads the picked entities as the theme's geometry (manual selection).
        private static void LoadPicked(params ObjectId[] ids)
        {
            // The load dialog is answered first, with only manual selection ticked, and then the
            // handles are typed as one space-separated reply. Both must be queued before the click
            // that uses them.
            Ui.Answer(Ui.FillAndOk(("ChkManualSelection", true)));
            Plugin.Input(string.Join(" ", ids.Select(Handle)));
            Click("BtLoadGeometry");
        }

        /// <summary>
        /// A fresh file name in the temp folder for each export, so one run never reads an older
        /// workbook.
        /// </summary>
        private static string Xlsx() => Path.Combine(Path.GetTempPath(), "themes_" + Guid.NewGuid().ToString("N") + ".xlsx");
        /// <summary>
        /// Reads a cell as invariant text, so numbers compare the same way whatever the machine's
        /// culture.
        /// </summary>
        private static string Cell(ClosedXML.Excel.IXLWorksheet ws, int row, int col) => Convert.ToString(ws.Cell(row, col).Value, CultureInfo.InvariantCulture);
        /// <summary>
        /// Centre of the active view, used to check where selecting a row zoomed to.
        /// </summary>
        private static Point2d ViewCenter() => Bricscad.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.GetCurrentView().CenterPoint;

        private static void Pick(DataGridView grid, params int[] rows)
        {
            // Clearing first makes the selection exactly the given rows. Each change of Selected
            // can raise the grid's selection events, and that is how the tests reach the palette's
            // row buttons and remarks.
            grid.ClearSelection();
            foreach (int r in rows) grid.Rows[r].Selected = true;
        }

        /// <summary>Runs the SQL with values @p0, @p1...; gives its rows, columns joined by spaces, rows by "|".</summary>
        private static string Rows(string sql, params object[] values)
        {
            // Uses the project's own connection, so what the test writes is what the palette
            // reads, and the other way round.
            using (var cmd = new SQLiteCommand(sql, AppModule.db.SQLiteConn))
            {
                // Values bind by position: values[0] becomes @p0 and values[1] becomes @p1. Setup
                // also sends its INSERTs through here; such a statement yields no rows, so the
                // result is an empty string.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                var rows = new List<string>();
                using (var rd = cmd.ExecuteReader())
                    while (rd.Read())
                        rows.Add(string.Join(" ", Enumerable.Range(0, rd.FieldCount).Select(c => Convert.ToString(rd[c], CultureInfo.InvariantCulture))));
                return string.Join("|", rows);
            }
        }

        /// <summary>
        /// Meant for queries that yield one value, such as COUNT(*). Several rows or columns would
        /// be joined into text that Convert.ToInt32 cannot parse.
        /// </summary>
        private static int Count(string sql, params object[] values) => Convert.ToInt32(Rows(sql, values));

        /// <summary>Entities on that layer of the active drawing.</summary>
        private static int OnLayer(string layer)
        {
            // DXF group code 8 filters by layer name.
            var res = Bricscad.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(new SelectionFilter(new[] { new TypedValue(8, layer) }));
            // SelectAll reports a status other than OK when nothing matches, and that case counts
            // as zero.
            return res.Status == PromptStatus.OK ? res.Value.Count : 0;
        }

        /// <summary>
        /// A current project with parcels P1 (0,0)-(10,10) and P2 (10,0)-(20,10), themes Roads (linear),
        /// Zones (polygonal) and Wells (punctual), and a drawing on layer IN: a line (2,5)-(15,5), a closed
        /// rectangle (4,2)-(15,8), a text W1 at (5,6) and a point at (16,6). Shows the palette, reloads it
        /// and picks the theme of that type; with capture, loads its geometry from the drawing (all types,
        /// all layers). Returns the drawing input by name.
        /// </summary>
        private static Dictionary<string, ObjectId> Setup(int type, bool capture = true)
        {
            // Starts from a new drawing and a new project, so each test sees only the rows and
            // entities inserted below.
            Plugin.Ready();
            Plugin.NewDrawing();
            Plugin.NewProject();
            Plugin.Output();
            string[] sql =
            {
                "INSERT INTO ORIGINAL_POLYGONS (ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER) VALUES (@p0, @p1, @p2, 5, 0, 100, 40)",
                "INSERT INTO ORIGINAL_POLYGONS_VERTEX (ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (@p0, @p1, @p2, 0, 0, @p3)",
                "INSERT INTO THEMES (THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, " +
                "LAYER_RESULTS_NAME, LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR) VALUES (@p0, @p1, @p2, @p0, @p1 || '_G', 1, @p1 || '_GL', 2, @p1 || '_R', 3, @p1 || '_RL', 4)"
            };
            // Two parcels side by side. With p = 0, P1 is labelled at (5,5) with corners (0,0),
            // (10,0), (10,10) and (0,10); p = 1 gives P2, labelled at (15,5) and shifted 10 to the
            // right. Both are inserted with area 100, perimeter 40 and vertices in ORDER_LIST 0 to
            // 3.
            for (int p = 0; p < 2; p++)
            {
                Rows(sql[0], p + 1, "P" + (p + 1), 5 + 10 * p);
                double[] xs = { 10 * p, 10 * p + 10, 10 * p + 10, 10 * p }, ys = { 0, 0, 10, 10 };
                for (int v = 0; v < 4; v++) Rows(sql[1], p + 1, xs[v], ys[v], v);
            }
            // The insert uses @p0 for both THEME_ID and GEOM_TYPE, and it builds the layer names
            // from the theme name. Roads therefore gets Roads_G, Roads_GL, Roads_R and Roads_RL,
            // with colours 1 to 4.
            Rows(sql[2], 1, "Roads", "Road axes");
            Rows(sql[2], 2, "Zones", "Zoning");
            Rows(sql[2], 3, "Wells", "Water wells");

            // Against these parcels, the line runs 8 inside P1 and 5 inside P2. The rectangle
            // covers 6 x 6 = 36 of P1 and 5 x 6 = 30 of P2. The text lies in P1 and the point in
            // P2. The assertions below rest on these numbers.
            AcFunctions.CreateLayer("IN");
            var input = new Dictionary<string, ObjectId>
            {
                ["line"] = AcFunctions.AddLine(new Point3d(2, 5, 0), new Point3d(15, 5, 0), true, "IN"),
                ["zone"] = AcFunctions.AddPolyline(new Point3dCollection { new Point3d(4, 2, 0), new Point3d(15, 2, 0), new Point3d(15, 8, 0), new Point3d(4, 8, 0) },
                    new List<double> { 0, 0, 0, 0 }, true, true, "IN"),
                ["text"] = AcFunctions.AddDbText("W1", new Point3d(5, 6, 0), 1, 0, AttachmentPoint.BottomLeft, null, true, "IN"),
                ["point"] = AcFunctions.AddPoint(new Point3d(16, 6, 0), true, "IN"),
            };

            // Opens the palette through its command. The reload then fills the combo, and Choose
            // raises the theme change that fills the grids.
            new AppEntry().PRCThemesGeometry();
            Click("BtReloadData");
            Choose(type);
            if (capture)
            {
                // An answer with no fields accepts the load dialog as it opens.
                Ui.Answer(Ui.FillAndOk());
                Click("BtLoadGeometry");
            }
            return input;
        }

        [Fact]
        public void ChooseTheme_FillsTheGridsAndReloadResets()
        {
            Ui.Run(() =>
            {
                // For Zones, the capture keeps only the closed rectangle from the drawing, hence
                // one row.
                Setup(2);
                // The combo lists the themes by name, not by id.
                Assert.Equal(new[] { "Roads", "Wells", "Zones" }, Combo.Items.OfType<Theme>().Select(t => t.Name));
                Assert.Equal(1, Geoms.Rows.Count);
                Assert.True(Geoms.Columns["AREA"].Visible);
                Assert.False(Geoms.Columns["LENGHT"].Visible);

                // Only Zones was loaded in this test, so the Roads grid is empty.
                Choose(1);
                Assert.Equal(0, Geoms.Rows.Count);
                Assert.True(Geoms.Columns["LENGHT"].Visible);

                Choose(2);
                Click("BtStartProcess");
                // Switching away and back reloads Zones from the database: its one geometry and
                // the two pieces the rectangle was cut into, one per parcel.
                Choose(1);
                Choose(2);
                Assert.Equal(1, Geoms.Rows.Count);
                Assert.Equal(2, Results.Rows.Count);

                // Reloading falls back to the first combo item, but both grids stay empty and the
                // load button stays off.
                Click("BtReloadData");
                Assert.Equal(0, Combo.SelectedIndex);
                Assert.Equal(0, Geoms.Rows.Count + Results.Rows.Count);
                Assert.False(F<ToolStripItem>("BtLoadGeometry").Enabled);
            });
        }

        [Fact]
        public void LoadGeometry_AutomaticByTypeAndLayer_AndManualSelection()
        {
            Ui.Run(() =>
            {
                // Besides the input from Setup, a line is added on layer OTHER and an arc on IN,
                // so that the layer filter and the type filter each have something to exclude.
                var input = Setup(1, capture: false);
                AcFunctions.CreateLayer("OTHER");
                ObjectId other = AcFunctions.AddLine(new Point3d(20, 20, 0), new Point3d(30, 20, 0), true, "OTHER");
                AcFunctions.AddArc(new Point3d(5, 5, 0), 3, 0, Math.PI / 2, true, "IN");

                // Automatic: layer IN only, arcs unchecked.
                Ui.Answer(f =>
                {
                    var layers = Ui.Find<CheckedListBox>(f, "LstLayers");
                    // Only layer IN is ticked and the third object type is unticked, so the line
                    // on OTHER and the arc are both left out.
                    layers.SetItemChecked(layers.Items.IndexOf("IN"), true);
                    Ui.Find<CheckedListBox>(f, "LstObjectTypes").SetItemChecked(2, false);
                    Ui.Find<Button>(f, "BtOK").PerformClick();
                });
                Click("BtLoadGeometry");
                // Only the line (2,5)-(15,5), 13 long, qualifies. The closed rectangle on the same
                // layer is not taken as a linear object, and the new row gets the default label
                // LBL-1.
                Assert.Equal("1 2 LBL-1 13", Rows("SELECT THEME_ID, GEOM_TYPE, LABEL_STRING, LENGHT FROM THEMES_GEOMETRY"));
                // The two ends of the line are stored with ORDER_LIST 0 and 1 and zero bulge.
                Assert.Equal("2 5 0 0|15 5 0 1", Rows("SELECT X, Y, BULGE, ORDER_LIST FROM THEMES_POINTS ORDER BY ORDER_LIST"));

                // Manual: the closed rectangle is no linear object.
                LoadPicked(other, input["zone"]);
                // The rejected rectangle raises no dialog, and all queued answers were used up.
                Assert.Empty(Ui.Unanswered);
                // Manual loading appends: GEOM_ID 1 is the line from the automatic load, and
                // GEOM_ID 2 is the line on OTHER, 10 long.
                Assert.Equal("1 13|2 10", Rows("SELECT GEOM_ID, LENGHT FROM THEMES_GEOMETRY ORDER BY GEOM_ID"));
                Assert.Equal(2, Geoms.Rows.Count);
                // Loading only stores rows; nothing is drawn on the theme layers.
                Assert.Equal(0, OnLayer("Roads_G") + OnLayer("Roads_GL"));
            });
        }

        [Fact]
        public void EditGeometry_ReplacesTheRowAndItsPoints()
        {
            Ui.Run(() =>
            {
                var input = Setup(1);
                // An open polyline, 6 + 3 = 9 long, that will replace the first road.
                ObjectId picked = AcFunctions.AddPolyline(new Point3dCollection { new Point3d(0, 1, 0), new Point3d(6, 1, 0), new Point3d(6, 4, 0) },
                    new List<double> { 0, 0, 0 }, false, true, "IN");
                Pick(Geoms, 0);
                // Replies to the edit's three prompts, in order: the new entity, the new label and
                // the label point.
                Plugin.Input(Handle(picked), "ROAD1", "3,1");
                Click("BtEditGeometry");
                Assert.Equal("ROAD1 3 1 9", Rows("SELECT LABEL_STRING, LABEL_X, LABEL_Y, LENGHT FROM THEMES_GEOMETRY"));
                Assert.Equal("0 1|6 1|6 4", Rows("SELECT X, Y FROM THEMES_POINTS ORDER BY ORDER_LIST"));
                Assert.Equal("ROAD1", Geoms.Rows[0].Cells["LABEL_STRING"].Value);
                // Layer IN goes from five entities to four after the edit. The replacement appears
                // once on Roads_G, and its label once on Roads_GL.
                Assert.Equal(4, OnLayer("IN"));
                Assert.Equal(1, OnLayer("Roads_G"));
                Assert.Equal(1, OnLayer("Roads_GL"));
            });
        }

        [Fact]
        public void RenameGeometryLabel_InTheGrid()
        {
            Ui.Run(() =>
            {
                Setup(3);
                // Row 1 is the point at (16,6); row 0 is the text W1, whose string became its
                // label.
                Geoms.CurrentCell = Geoms.Rows[1].Cells["LABEL_STRING"];
                Geoms.BeginEdit(false);
                Geoms.EditingControl.Text = "WELL-9";
                Geoms.EndEdit();
                // Committing the cell edit writes straight to THEMES_GEOMETRY, without any button
                // press.
                Assert.Equal("W1|WELL-9", Rows("SELECT LABEL_STRING FROM THEMES_GEOMETRY ORDER BY GEOM_ID"));
            });
        }

        [Fact]
        public void DrawUndrawAndClearGeometry()
        {
            Ui.Run(() =>
            {
                Setup(3);
                Pick(Geoms, 0, 1);
                Click("BtDrawSelectedGeometry");
                Assert.Equal(2, OnLayer("Wells_G"));
                Assert.Equal(2, OnLayer("Wells_GL"));
                // Each drawn well puts one entity on Wells_G and one on Wells_GL. The xdata lookup
                // with 2 and 3 finds the pair drawn for the second row: undrawing that row alone
                // empties it.
                Assert.Equal(2, AcFunctions.GetObjectsByXDataValue(new List<int> { 2 }, 3).Count);

                Pick(Geoms, 1);
                Click("BtUndrawSelectedGeometry");
                Assert.Equal(0, AcFunctions.GetObjectsByXDataValue(new List<int> { 2 }, 3).Count);
                // The first row's pair stays drawn.
                Assert.Equal("1 1", OnLayer("Wells_G") + " " + OnLayer("Wells_GL"));

                // Clearing the drawn geometry erases only the entities; the database rows stay.
                Click("BtClearDrawedGeometry");
                Assert.Equal(0, OnLayer("Wells_G") + OnLayer("Wells_GL"));
                Assert.Equal(2, Count("SELECT COUNT(*) FROM THEMES_GEOMETRY"));
            });
        }

        [Fact]
        public void SelectingRows_RemarksAndZoomsToTheDrawnGeometryAndResults()
        {
            Ui.Run(() =>
            {
                Setup(2);
                // The rectangle is cut, and both the geometry and its two pieces are drawn before
                // any row is selected for a remark.
                Click("BtStartProcess");
                Pick(Geoms, 0);
                Click("BtDrawSelectedGeometry");
                Pick(Results, 0, 1);
                Click("BtDrawSelectedResults");

                Pick(Geoms, 0);
                Assert.Equal(1, OnLayer(AppModule.AppSettings.RemarkLayer));
                // Selecting a drawn row puts one mark on the remark layer and zooms to it. The
                // rectangle spans x 4 to 15, so the view centre X is about 9.5.
                Assert.InRange(ViewCenter().X, 9, 10);

                // The P2 piece spans x 10 to 15, so its centre is 12.5. The earlier mark is
                // replaced, so the count stays at one.
                Pick(Results, Results.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["RESULT_ORIGINAL_LABEL_STRING"].Value == "P2").Index);
                Assert.Equal(1, OnLayer(AppModule.AppSettings.RemarkLayer));
                Assert.InRange(ViewCenter().X, 12, 13);

                // After BtRemarkGeometry is clicked, selecting a row adds nothing to the remark
                // layer.
                Click("BtRemarkGeometry");
                Pick(Geoms, 0);
                Assert.Equal(0, OnLayer(AppModule.AppSettings.RemarkLayer));
            });
        }

        [Fact]
        public void Relabel_GeometryAndResults()
        {
            Ui.Run(() =>
            {
                Setup(3);
                Click("BtStartProcess");
                // Prefix W, three digits, start value 7: the two wells become W007 and W008, in
                // GEOM_ID order.
                Ui.Answer(Ui.FillAndOk(("TxtPrefix", "W"), ("TxtDigits", "3"), ("TxtInitialValue", "7")));
                Click("BtSetLabelGeometry");
                Assert.Equal("W007|W008", Rows("SELECT LABEL_STRING FROM THEMES_GEOMETRY ORDER BY GEOM_ID"));
                // Each result keeps a copy of its geometry's label in TH_LABEL_STRING, and
                // relabelling the geometry updates that copy too.
                Assert.Equal("W007|W008", Rows("SELECT TH_LABEL_STRING FROM RESULTS_GEOMETRY ORDER BY TH_GEOM_ID"));
                Assert.Equal("W007", Geoms.Rows[0].Cells["LABEL_STRING"].Value);

                // Only row 0 is picked, yet both results are labelled: R01x and R02x, counting
                // from 1 with two digits between prefix R and suffix x.
                Pick(Results, 0);
                Ui.Answer(Ui.FillAndOk(("TxtPrefix", "R"), ("TxtSufix", "x"), ("TxtDigits", "2"), ("TxtInitialValue", "1")));
                Click("BtSetLabelResults");
                Assert.Equal("R01x|R02x", Rows("SELECT LABEL_STRING FROM RESULTS_GEOMETRY ORDER BY RESULT_ID"));
                Assert.Equal("R01x", Results.Rows[0].Cells["RESULT_LABEL_STRING"].Value);
                Assert.Empty(Ui.Unanswered);
            });
        }

        [Fact]
        public void RenameOneResult_InTheGrid()
        {
            Ui.Run(() =>
            {
                Setup(1);
                // The line crosses from P1 into P2, so both results refer to TH_GEOM_ID 1 with the
                // default labels RST-1 and RST-2. Renaming row 1 changes only that result's label.
                Click("BtStartProcess");
                Results.CurrentCell = Results.Rows[1].Cells["RESULT_LABEL_STRING"];
                Results.BeginEdit(false);
                Results.EditingControl.Text = "EAST";
                Results.EndEdit();
                Assert.Equal("1 RST-1|1 EAST", Rows("SELECT TH_GEOM_ID, LABEL_STRING FROM RESULTS_GEOMETRY ORDER BY RESULT_ID"));
            });
        }

        [Fact]
        public void DeleteSelected_ThenAllGeometryOfTheTheme()
        {
            Ui.Run(() =>
            {
                Setup(1);
                Choose(3);
                Ui.Answer(Ui.FillAndOk());
                Click("BtLoadGeometry");
                // Roads keeps its line as GEOM_ID 1, while Wells loads the text and the point as
                // GEOM_ID 2 and 3. Only Wells is processed.
                Click("BtStartProcess");

                Pick(Geoms, 0);
                Click("BtRemoveSelectedGeometry");
                // Removing row 0 deletes GEOM_ID 2 and its points, leaving GEOM_ID 3.
                Assert.Equal("3", Rows("SELECT GEOM_ID FROM THEMES_GEOMETRY WHERE THEME_ID = 3"));
                Assert.Equal(0, Count("SELECT COUNT(*) FROM THEMES_POINTS WHERE GEOM_ID = 2"));
                Assert.Equal(1, Geoms.Rows.Count);

                Click("BtClearGeometry");
                // Clearing applies only to the current theme: Wells' geometry and results go,
                // while the Roads line and its two points remain.
                Assert.Equal("1 2 0 0", Rows("SELECT (SELECT COUNT(*) FROM THEMES_GEOMETRY), (SELECT COUNT(*) FROM THEMES_POINTS), " +
                    "(SELECT COUNT(*) FROM RESULTS_GEOMETRY), (SELECT COUNT(*) FROM RESULTS_POINTS)"));
                Assert.Equal(0, Geoms.Rows.Count + Results.Rows.Count);
            });
        }

        /// <summary>
        /// Worked values. The line gives 8 in P1 and 5 in P2, with two points each. The rectangle
        /// gives area 36 and perimeter 24 in P1, and area 30 and perimeter 22 in P2, with five
        /// points each. The text in P1 and the point in P2 give one point each.
        /// </summary>
        [Theory]
        [InlineData(1, "P1 2 0 8 8 2|P2 2 0 5 5 2")]
        [InlineData(2, "P1 4 36 24 0 5|P2 4 30 22 0 5")]
        [InlineData(3, "P1 7 0 0 0 1|P2 9 0 0 0 1")]
        public void StartProcess_CutsTheThemeByTheParcels(int type, string expected)
        {
            Ui.Run(() =>
            {
                Setup(type);
                Click("BtStartProcess");
                Assert.Equal(expected, Rows("SELECT ORIGINAL_LABEL_STRING, GEOM_TYPE, ROUND(AREA, 2), ROUND(PERIMETER, 2), ROUND(LENGHT, 2), " +
                    "(SELECT COUNT(*) FROM RESULTS_POINTS p WHERE p.RESULT_ID = r.RESULT_ID) FROM RESULTS_GEOMETRY r WHERE THEME_ID = @p0 ORDER BY 1", type));
                Assert.Equal(2, Results.Rows.Count);
                // The temporary layer used while cutting is empty afterwards.
                Assert.Equal(0, OnLayer(AppModule.AppSettings.TempLayer));
            });
        }

        [Fact]
        public void StartProcess_ParcelLabelHoldingID_IsReadAsALabel()
        {
            Ui.Run(() =>
            {
                Setup(2);
                // A parcel label that contains a space still comes back whole as the result's
                // ORIGINAL_LABEL_STRING.
                Rows("UPDATE ORIGINAL_POLYGONS SET LABEL_STRING = 'SIDE 1' WHERE ORIGINAL_POLYGON_ID = 1");
                Click("BtStartProcess");
                Assert.Equal("P2|SIDE 1", Rows("SELECT ORIGINAL_LABEL_STRING FROM RESULTS_GEOMETRY ORDER BY 1"));
            });
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void DrawAndClearResults_KeepsTheDrawnGeometry(int type)
        {
            Ui.Run(() =>
            {
                Setup(type);
                string name = Current.Name;
                // Draws every geometry row, so the count on _G can be compared after the results
                // are drawn and after they are cleared.
                Pick(Geoms, Enumerable.Range(0, Geoms.Rows.Count).ToArray());
                Click("BtDrawSelectedGeometry");
                int drawn = OnLayer(name + "_G");
                Click("BtStartProcess");
                Pick(Results, 0, 1);
                Click("BtDrawSelectedResults");
                // Each of the two results puts one entity on _R and one on _RL.
                Assert.Equal(2, OnLayer(name + "_R"));
                Assert.Equal(2, OnLayer(name + "_RL"));
                Assert.Equal(drawn, OnLayer(name + "_G"));

                Click("BtClearDrawedResults");
                Assert.Equal(0, OnLayer(name + "_R") + OnLayer(name + "_RL"));
                // Clearing the drawn results leaves the theme's drawn geometry as it was.
                Assert.Equal(drawn, OnLayer(name + "_G"));
            });
        }

        [Fact]
        public void ExportGeometryToExcel_WritesTheSheets()
        {
            Ui.Run(() =>
            {
                Setup(2);
                string file = Xlsx();
                Ui.Answer(Ui.FilePath(file));
                Click("BtToExcelGeometry");
                using (var wb = new ClosedXML.Excel.XLWorkbook(file))
                {
                    var main = wb.Worksheet(1);
                    var vertex = wb.Worksheet(2);
                    // The polygon export writes a main sheet and a vertex sheet.
                    Assert.Equal("Polygons Vertex", main.Name + " " + vertex.Name);
                    // Header A1 is GEOM_ID. Row 2 holds the rectangle: the values 1, 2 and 4, the
                    // label LBL-1, and in column 8 its area 11 x 6 = 66.
                    Assert.Equal("GEOM_ID 1 2 4 LBL-1 66", Cell(main, 1, 1) + " " + Cell(main, 2, 1) + " " + Cell(main, 2, 2) + " " + Cell(main, 2, 3) + " " + Cell(main, 2, 4) + " " + Cell(main, 2, 8));
                    // Vertex row 3 is the second corner (15,2): id 1, X 15, Y 2, bulge 0 and order
                    // 1; column 5 is skipped.
                    Assert.Equal("1 15 2 0 1", string.Join(" ", Enumerable.Range(2, 6).Where(c => c != 5).Select(c => Cell(vertex, 3, c))));
                    // Row 6 is empty because the four corners fill rows 2 to 5 and the first
                    // corner is not repeated to close the ring.
                    Assert.Equal("X ", Cell(vertex, 1, 3) + " " + Cell(vertex, 6, 1));
                }
            });
        }

        [Fact]
        public void ImportGeometryFromExcel_BringsBackTheExport()
        {
            Ui.Run(() =>
            {
                Setup(2);
                // A label that looks like a number stays text through the sheet.
                Geoms.CurrentCell = Geoms.Rows[0].Cells["LABEL_STRING"];
                Geoms.BeginEdit(false);
                Geoms.EditingControl.Text = "007";
                Geoms.EndEdit();
                string geometry = "SELECT THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, AREA, PERIMETER FROM THEMES_GEOMETRY";
                string points = "SELECT X, Y, BULGE, ORDER_LIST FROM THEMES_POINTS ORDER BY ORDER_LIST";
                // Snapshot of the geometry and its points before the export, kept for comparison
                // after the round trip.
                string before = Rows(geometry) + "/" + Rows(points);
                string file = Xlsx();
                Ui.Answer(Ui.FilePath(file));
                Click("BtToExcelGeometry");
                Assert.True(File.Exists(file));
                // The geometry is cleared, so the import has to recreate it from the file alone.
                Click("BtClearGeometry");
                Assert.Equal(0, Count("SELECT COUNT(*) FROM THEMES_GEOMETRY"));

                Ui.Answer(Ui.FilePath(file));
                Click("BtImportFromExcel");
                // The import restores the same row values and vertices, including the label 007 as
                // text.
                Assert.Equal(before, Rows(geometry) + "/" + Rows(points));
                Assert.Contains(" 007 ", before);
                Assert.Equal(1, Geoms.Rows.Count);
            });
        }

        [Fact]
        public void ExportResultsToExcel_WritesTheVisibleMeasures()
        {
            Ui.Run(() =>
            {
                Setup(1);
                Click("BtStartProcess");
                string file = Xlsx();
                // Two answers: the save path, then an OK for the next dialog that the export
                // opens.
                Ui.Answer(Ui.FilePath(file), Ui.Ok());
                Click("BtToExcelResults");
                Assert.Empty(Ui.Unanswered);
                using (var wb = new ClosedXML.Excel.XLWorkbook(file))
                {
                    var ws = wb.Worksheet("Results");
                    Assert.Equal("Roads Road axes", Cell(ws, 1, 1) + " " + Cell(ws, 2, 1));
                    // Rows 1 and 2 hold the theme name and description. Row 3 holds the headers: a
                    // linear theme shows the translated LENGHT in column 6 and nothing after it.
                    Assert.Equal(AppModule.Translate("LENGHT"), Cell(ws, 3, 6));
                    Assert.Equal("", Cell(ws, 3, 7));
                    // Data rows 4 and 5 are sorted before the comparison, so the check does not
                    // depend on the order the export writes them in.
                    var rows = new[] { 4, 5 }.Select(r => string.Join(" ", Enumerable.Range(2, 5).Select(c => Cell(ws, r, c)))).OrderBy(x => x);
                    Assert.Equal("1 P1 LBL-1 RST-1 8|2 P2 LBL-1 RST-2 5", string.Join("|", rows));
                }
            });
        }

        /// <summary>
        /// Worked totals after the extra input. Roads sums 5 + 6 = 11 over two pieces in P2, and
        /// Zones sums 30 + 4 = 34 in P2. Wells counts W1 in P1 and two points in P2. P1 keeps its
        /// single result for every type.
        /// </summary>
        [Theory]
        [InlineData(1, "1 P1 1 8|2 P2 2 11")]
        [InlineData(2, "1 P1 1 36|2 P2 2 34")]
        [InlineData(3, "1 P1 1|2 P2 2")]
        public void GroupResults_TotalsByParcelAndExports(int type, string expected)
        {
            Ui.Run(() =>
            {
                Setup(type);
                // One more geometry of each kind inside P2; the manual capture keeps the theme's kind.
                ObjectId[] more = { AcFunctions.AddLine(new Point3d(12, 8, 0), new Point3d(18, 8, 0), true, "IN"), AcFunctions.AddPoint(new Point3d(18, 2, 0), true, "IN"),
                    AcFunctions.AddPolyline(new Point3dCollection { new Point3d(16, 1, 0), new Point3d(18, 1, 0), new Point3d(18, 3, 0), new Point3d(16, 3, 0) }, new List<double> { 0, 0, 0, 0 }, true, true, "IN") };
                // All three entities are offered at once; the group totals show that the two of
                // the other kinds were left out.
                LoadPicked(more);
                Click("BtStartProcess");
                string file = Xlsx(), grid = null;
                // The answer for the group dialog reads its visible grid cells, then schedules the
                // export click to run after the answer returns.
                Ui.Answer(f =>
                {
                    var dt = Ui.Find<DataGridView>(f, "DtGroupResults");
                    grid = string.Join("|", dt.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ",
                        r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => Convert.ToString(c.Value, CultureInfo.InvariantCulture)))));
                    // Clicked once this answer returns, so the save dialog it opens gets the next answer.
                    f.BeginInvoke((Action)(() =>
                    {
                        ((ToolStrip)Ui.Find<Control>(f, "toolStrip1")).Items["BtToExcel"].PerformClick();
                        f.DialogResult = DialogResult.OK;
                    }));
                }, Ui.FilePath(file));
                // btGroup opens the group dialog, which uses the first answer; the BtToExcel click
                // inside it uses the file path.
                Click("btGroup");
                Assert.Empty(Ui.Unanswered);
                Assert.Equal(expected, grid);
                using (var wb = new ClosedXML.Excel.XLWorkbook(file))
                {
                    var ws = wb.Worksheet("Groups");
                    // Row 4 of the Groups sheet holds P1's totals. Trim removes the empty fourth
                    // cell that Wells leaves, having no measure column.
                    Assert.Equal(expected.Split('|')[0], string.Join(" ", Enumerable.Range(1, 4).Select(c => Cell(ws, 4, c))).Trim());
                }
            });
        }

        [Fact]
        public void LoadGeometry_StoresACounterClockwiseArcWithAPositiveBulge()
        {
            Ui.Run(() =>
            {
                Setup(1, capture: false);
                // An arc of radius 3 about (15,5), from angle 0 to a quarter turn, running
                // counter-clockwise from (18,5) to (15,8).
                ObjectId arc = AcFunctions.AddArc(new Point3d(15, 5, 0), 3, 0, Math.PI / 2, true, "IN");
                LoadPicked(arc);
                // The bulge is the tangent of a quarter of the included angle: tan(pi/8) is about
                // 0.4142, positive for counter-clockwise. The end vertex gets bulge 0.
                Assert.Equal("18 5 0.4142|15 8 0", Rows("SELECT ROUND(X, 6), ROUND(Y, 6), ROUND(BULGE, 4) FROM THEMES_POINTS ORDER BY ORDER_LIST"));
            });
        }

        [Fact]
        public void StartProcess_CutsAnArcThatLeavesTheParcelBetweenItsEnds()
        {
            Ui.Run(() =>
            {
                Setup(1, capture: false);
                // A semicircle from (12,8) to (12,2) through (9,5): both ends in P2, its middle in P1.
                ObjectId arc = AcFunctions.AddPolyline(new Point3dCollection { new Point3d(12, 8, 0), new Point3d(12, 2, 0) }, new List<double> { 1, 0 }, false, true, "IN");
                // Bulge 1 makes a half circle of radius 3 about (12,5), with length 3 pi, about
                // 9.425.
                LoadPicked(arc);
                Click("BtStartProcess");
                // The P1 part is where x < 10, that is where cos a < -2/3, a sweep of about 1.682
                // radians, so 3 x 1.682 = 5.046. The rest, 4.378, lies in P2 as two pieces, one on
                // each side of P1.
                Assert.Equal("P1 1 5.046|P2 2 4.378", Rows("SELECT ORIGINAL_LABEL_STRING, COUNT(*), ROUND(SUM(LENGHT), 3) FROM RESULTS_GEOMETRY GROUP BY 1 ORDER BY 1"));
            });
        }

        [Fact]
        public void StartProcess_KeepsNothingOfAnArcThatOnlyTouchesAParcel()
        {
            Ui.Run(() =>
            {
                Setup(1, capture: false);
                // A semicircle from (2,13) to (8,13) through (5,10): it touches the top of P1 there, its ends outside.
                ObjectId arc = AcFunctions.AddPolyline(new Point3dCollection { new Point3d(2, 13, 0), new Point3d(8, 13, 0) }, new List<double> { 1, 0 }, false, true, "IN");
                LoadPicked(arc);
                Click("BtStartProcess");
                // The arc meets P1's top edge y = 10 only at the single point (5,10), and that
                // yields no result.
                Assert.Equal(0, Count("SELECT COUNT(*) FROM RESULTS_GEOMETRY"));
            });
        }

        [Fact]
        public void EditGeometry_EnterAtThePointPromptKeepsTheLabelPosition()
        {
            Ui.Run(() =>
            {
                Setup(3);
                string before = Rows("SELECT LABEL_STRING, LABEL_X, LABEL_Y FROM THEMES_GEOMETRY ORDER BY GEOM_ID");
                Pick(Geoms, 0);
                // Two empty replies to the edit's prompts.
                Plugin.Input("", "");
                Click("BtEditGeometry");
                // Label text and position stay unchanged.
                Assert.Equal(before, Rows("SELECT LABEL_STRING, LABEL_X, LABEL_Y FROM THEMES_GEOMETRY ORDER BY GEOM_ID"));
            });
        }

        [Fact]
        public void RemoveSelectedGeometry_RemovesItsResults()
        {
            Ui.Run(() =>
            {
                Setup(3);
                Click("BtStartProcess");
                Pick(Geoms, 0);
                Click("BtRemoveSelectedGeometry");
                // Switching themes away and back reloads the Wells grids from the database.
                Choose(1);
                Choose(3);
                string kept = Rows("SELECT GEOM_ID FROM THEMES_GEOMETRY");
                // The one remaining result belongs to the kept geometry and still has its single
                // point.
                Assert.Equal(kept + " 1", Rows("SELECT TH_GEOM_ID, (SELECT COUNT(*) FROM RESULTS_POINTS) FROM RESULTS_GEOMETRY"));
                Assert.Equal(1, Results.Rows.Count);
            });
        }

        // Rules the jobs rest on.

        [Fact]
        public void NoProjectOrNoTheme_LeavesEverythingAsItIs()
        {
            Ui.Run(() =>
            {
                Setup(1);
                // After a reload every action button is off, even though the combo shows its first
                // item.
                Click("BtReloadData");
                string[] buttons = { "BtLoadGeometry", "BtSetLabelGeometry", "BtEditGeometry", "BtClearGeometry", "BtRemoveSelectedGeometry", "BtDrawSelectedGeometry",
                    "BtUndrawSelectedGeometry", "BtClearDrawedGeometry", "BtToExcelGeometry", "BtImportFromExcel", "BtStartProcess", "BtDrawSelectedResults",
                    "BtClearDrawedResults", "BtSetLabelResults", "BtToExcelResults", "btGroup" };
                Assert.DoesNotContain(buttons, b => F<ToolStripItem>(b).Enabled);

                Choose(1);
                Pick(Geoms, 0);
                // With the project unset, reopening the palette writes the no-project message.
                AppModule.CurrentPlgProject = null;
                var output = Plugin.Output();
                new AppEntry().PRCThemesGeometry();
                Assert.Contains(AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED"), output.ToString());
                Click("BtClearGeometry");
                Click("BtRemoveSelectedGeometry");
                Click("BtToExcelGeometry");
                // These clicks open no dialog, and the stored geometry stays as it was.
                Assert.Empty(Ui.Unanswered);
                Assert.Equal(1, Count("SELECT COUNT(*) FROM THEMES_GEOMETRY"));
            });
        }

        [Fact]
        public void NothingSelected_DisablesTheRowButtons()
        {
            Ui.Run(() =>
            {
                Setup(3, capture: false);
                // No geometry is loaded yet, so processing is unavailable.
                Assert.False(F<ToolStripItem>("BtStartProcess").Enabled);
                Ui.Answer(Ui.FillAndOk());
                Click("BtLoadGeometry");
                Click("BtStartProcess");
                Geoms.ClearSelection();
                Results.ClearSelection();
                Assert.DoesNotContain(new[] { "BtEditGeometry", "BtRemoveSelectedGeometry", "BtDrawSelectedGeometry", "BtUndrawSelectedGeometry",
                    "BtDrawSelectedResults", "BtSetLabelResults" }, b => F<ToolStripItem>(b).Enabled);
                // With two rows picked, removing is allowed but editing, which works on one row,
                // is not.
                Pick(Geoms, 0, 1);
                Assert.False(F<ToolStripItem>("BtEditGeometry").Enabled);
                Assert.True(F<ToolStripItem>("BtRemoveSelectedGeometry").Enabled);
            });
        }

        [Fact]
        public void LoadGeometry_RefusesNoTypeAndStoresNothingForAnEmptySelection()
        {
            Ui.Run(() =>
            {
                Setup(1, capture: false);
                string msg = null;
                Ui.Answer(f =>
                {
                    var types = Ui.Find<CheckedListBox>(f, "LstObjectTypes");
                    // Every object type is unticked. Pressing OK then leaves the
                    // LEAST_ONE_OBJECT_TYPE text in LblMsg, and the answer cancels the dialog.
                    for (int i = 0; i < types.Items.Count; i++) types.SetItemChecked(i, false);
                    Ui.Find<Button>(f, "BtOK").PerformClick();
                    msg = Ui.Find<Label>(f, "LblMsg").Text;
                    f.DialogResult = DialogResult.Cancel;
                });
                Click("BtLoadGeometry");
                Assert.Equal(AppModule.Translate("LEAST_ONE_OBJECT_TYPE"), msg);

                // Manual selection with an empty reply stores no row.
                LoadPicked();
                Assert.Equal(0, Count("SELECT COUNT(*) FROM THEMES_GEOMETRY"));
            });
        }

        [Fact]
        public void EditGeometry_RefusesAWrongKindAndStopsWithoutAPick()
        {
            Ui.Run(() =>
            {
                var input = Setup(1);
                string before = Rows("SELECT * FROM THEMES_GEOMETRY") + "/" + Rows("SELECT * FROM THEMES_POINTS");
                var output = Plugin.Output();
                Pick(Geoms, 0);
                // The closed rectangle is picked for a linear theme and refused with a message.
                Plugin.Input(Handle(input["zone"]));
                Click("BtEditGeometry");
                Assert.Contains(AppModule.Translate("NOT_IS_LINEAR_OBJECT"), output.ToString());

                // An empty pick ends the edit. Neither attempt changes the tables or layer IN.
                Plugin.Input("");
                Click("BtEditGeometry");
                Assert.Equal(before, Rows("SELECT * FROM THEMES_GEOMETRY") + "/" + Rows("SELECT * FROM THEMES_POINTS"));
                Assert.Equal(4, OnLayer("IN"));
            });
        }

        [Fact]
        public void StartProcess_WithoutParcels_SaysSoAndStoresNoResults()
        {
            Ui.Run(() =>
            {
                Setup(1);
                // All parcels are deleted directly in the database before processing starts.
                new SQLiteCommand("DELETE FROM ORIGINAL_POLYGONS", AppModule.db.SQLiteConn).ExecuteNonQuery();
                var output = Plugin.Output();
                Click("BtStartProcess");
                Assert.Contains(AppModule.Translate("ORIGINAL_GEOMETRY_NOT_FOUND"), output.ToString());
                Assert.Equal(0, Count("SELECT COUNT(*) FROM RESULTS_GEOMETRY"));
            });
        }
    }
}
