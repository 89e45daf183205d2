/*
 * Tests of the Base palette that PRC_BASE_GEOMETRY shows. They reach its private fields by name
 * through reflection, click its toolbar items, supply command-line answers with Plugin.Input and
 * dialog answers with Ui.Answer, and then check the ORIGINAL_POLYGONS tables, the drawing's
 * layers, the grid and the issue list. Each test runs inside Ui.Run and starts with Setup, which
 * gives it a fresh drawing and project. Input and dialog answers are always queued before the
 * click that asks for them, because the handler reads them while it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bricscad.ApplicationServices;
using Bricscad.EditorInput;
using Parcels.classes;
using Parcels.controls;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Xunit;

namespace Parcels.Tests
{
    // The jobs of the "Base" palette (CtrlOriginalGeometry) that PRC_BASE_GEOMETRY shows, started by its
    // buttons and grid events, on a current project and a drawing of labelled parcels.
    public class BasePaletteTests
    {
        /// <summary>
        /// The palette control that the command leaves in AppModule; every reflection helper below
        /// reads from it, so Setup must run before any of them.
        /// </summary>
        private CtrlOriginalGeometry ctl;
        // A (0,0)-(10,10) labelled by TEXT "A" over "1"; B (8,0)-(18,10) by MTEXT "B2" (overlaps A by 20);
        // C (30,0)-(40,10) by TEXT "C3"; N (50,0)-(60,10) without label; D (70,0)-(80,10) TEXT "C3" again.
        private ObjectId a, c, n, d;

        /// <summary>Palette shown by PRC_BASE_GEOMETRY on a new project and drawing; parcels captured (B2) unless told.</summary>
        private void Setup(bool capture = true)
        {
            Plugin.Ready();
            Plugin.NewDrawing();
            Plugin.NewProject();
            // Running the command shows the palette. Its control is then taken from
            // AppModule.CtrOriginalGeom, which is why the cast comes after this call.
            new AppEntry().PRCBaseGeometry();
            ctl = (CtrlOriginalGeometry)AppModule.CtrOriginalGeom;
            // The palette loads once: a new project shows by reloading; toggles and issues are left from before.
            Get<ToolStripTextBox>("txtLabelFilter").Text = "";
            // Unchecked, a capture stores the parcels; checked, it only reports issues, as the
            // first test shows.
            Get<ToolStripButton>("BtOnlyErrors").Checked = false;
            // Remarking must be on, because SelectRows_RemarksDrawnParcels expects a hatch as soon
            // as a drawn row is selected.
            Get<ToolStripButton>("BtRemarkPolygons").Checked = true;
            Get<ListBox>("LstErrorsDetected").Items.Clear();
            Click("btReloadData");
            string layer = AppModule.CurrentPlgProject.LayerOriginalGeometry;
            // The layer is created before the squares are drawn on it, so the capture finds them
            // on the project's geometry layer.
            AcFunctions.CreateLayer(layer);
            a = Square(0, layer); Square(8, layer); c = Square(30, layer); n = Square(50, layer); d = Square(70, layer);
            // The two TEXT entities inside A are stored together under the single key "A-1", as
            // the expected keys in the tests show.
            AcFunctions.AddDbText("A", new Point3d(5, 7, 0), 2, 0, AttachmentPoint.MiddleCenter);
            AcFunctions.AddDbText("1", new Point3d(5, 3, 0), 2, 0, AttachmentPoint.MiddleCenter);
            AcFunctions.AddMText("B2", new Point3d(14, 5, 0), 2);
            AcFunctions.AddDbText("C3", new Point3d(35, 5, 0), 2, 0, AttachmentPoint.MiddleCenter);
            // D's label repeats C3, so after a capture D is reported as issue type 2 instead of
            // being stored twice.
            AcFunctions.AddDbText("C3", new Point3d(75, 5, 0), 2, 0, AttachmentPoint.MiddleCenter);
            if (capture)
            {
                // "ALL" answers the selection prompt that the load button raises.
                Plugin.Input("ALL");
                Click("BtLoadOriginalGeometry");
            }
        }

        /// <summary>
        /// A closed four-vertex square from (x,0) with zero bulges, so its area is size squared.
        /// For example, Square(100, layer, 20) spans (100,0)-(120,20), has area 400 and contains
        /// the point 110,10.
        /// </summary>
        private static ObjectId Square(double x, string layer, double size = 10)
        {
            var pts = new Point2dCollection { new Point2d(x, 0), new Point2d(x + size, 0), new Point2d(x + size, size), new Point2d(x, size) };
            return AcFunctions.AddPolyline(pts, new List<double> { 0, 0, 0, 0 }, true, true, layer);
        }

        /// <summary>
        /// If the field name is wrong, GetField returns null and the GetValue call throws a
        /// NullReferenceException, so a renamed control fails the test at once.
        /// </summary>
        private T Get<T>(string field) => (T)typeof(CtrlOriginalGeometry).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctl);
        /// <summary>
        /// PerformClick raises Click only on an enabled item; a disabled button's handler has to be
        /// run through Invoke instead.
        /// </summary>
        private void Click(string button) => Get<ToolStripItem>(button).PerformClick();
        /// <summary>Runs a button's handler even when the button is disabled.</summary>
        private void Invoke(string handler) => typeof(CtrlOriginalGeometry).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, new object[] { null, EventArgs.Empty });
        private DataGridView Grid => Get<DataGridView>("DtPolygons");
        private List<GeomError> Issues => Get<ListBox>("LstErrorsDetected").Items.Cast<GeomError>().ToList();
        private string Status => Get<ToolStripStatusLabel>("lblMsg").Text;
        /// <summary>
        /// Reads the LABEL_STRING cell of each row; an empty cell value would make ToString throw.
        /// </summary>
        private List<string> GridLabels => Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["LABEL_STRING"].Value.ToString()).ToList();

        /// <summary>Selects the grid rows of those labels, as the user clicks them.</summary>
        private void Select(params string[] labels)
        {
            // Clearing first means only the named rows end up selected; each change of Selected
            // raises the grid's selection events, which is what triggers the remark tests.
            Grid.ClearSelection();
            foreach (DataGridViewRow r in Grid.Rows)
                if (labels.Contains(r.Cells["LABEL_STRING"].Value.ToString())) r.Selected = true;
        }

        /// <summary>Stored parcels by label: id, label point, area, vertex count.</summary>
        private static Dictionary<string, (int id, double x, double y, double area, int vertices)> Stored()
        {
            // Keyed by label, so two stored rows with the same label would overwrite each other
            // here; the tests rely on labels being unique.
            var result = new Dictionary<string, (int, double, double, double, int)>();
            int n = 0; string err = "";
            // The subquery counts each polygon's vertex rows. On return, n holds the row count, or
            // -1 on an error, which the next assertion rules out.
            var rd = AppModule.db.GetReader("SELECT P.ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, AREA, (SELECT COUNT(*) FROM ORIGINAL_POLYGONS_VERTEX V WHERE V.ORIGINAL_POLYGON_ID = P.ORIGINAL_POLYGON_ID) FROM ORIGINAL_POLYGONS P", ref n, ref err);
            Assert.NotEqual(-1, n);
            // The reader is read only when n reports rows, and it is closed only if one was
            // returned.
            while (n > 0 && rd.Read())
                result[rd.GetString(1)] = (Convert.ToInt32(rd[0]), Convert.ToDouble(rd[2]), Convert.ToDouble(rd[3]), Convert.ToDouble(rd[4]), Convert.ToInt32(rd[5]));
            rd?.Close();
            return result;
        }

        /// <summary>
        /// Total vertex rows across all polygons. For example, three squares give 12; after C3 is
        /// deleted, 8 remain.
        /// </summary>
        private static int VertexRows()
        {
            int n = 0; string err = "";
            AppModule.db.GetReader("SELECT * FROM ORIGINAL_POLYGONS_VERTEX", ref n, ref err)?.Close();
            return n;
        }

        /// <summary>The entities on a layer of the active drawing.</summary>
        private static List<Entity> OnLayer(string layer)
        {
            Document doc = Bricscad.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            // Selects everything on that layer; a status other than OK, such as when nothing
            // matches, gives an empty list.
            PromptSelectionResult res = doc.Editor.SelectAll(new SelectionFilter(new[] { new TypedValue((int)DxfCode.LayerName, layer) }));
            if (res.Status != PromptStatus.OK) return new List<Entity>();
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
                return res.Value.GetObjectIds().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
        }

        /// <summary>The copies drawn for a stored parcel (outline and label), by their XData.</summary>
        private static ObjectIdCollection Drawn(string label) => AcFunctions.GetObjectsByXDataValue(new List<int> { Stored()[label].id }, 0);

        /// <summary>
        /// The handles are joined with spaces into one answer, so a single input line picks several
        /// entities.
        /// </summary>
        private static string Handles(params ObjectId[] ids) => string.Join(" ", ids.Select(i => i.Handle.ToString()));

        [Fact]
        public void LoadOriginalGeometry_StoresLabelledParcelsAndListsIssues()
        {
            Ui.Run(() =>
            {
                // No capture, so the first load below runs with nothing stored yet.
                Setup(capture: false);
                // Check only: nothing is stored, the unlabelled outline is reported.
                Get<ToolStripButton>("BtOnlyErrors").Checked = true;
                Plugin.Input("ALL");
                Click("BtLoadOriginalGeometry");
                Assert.Empty(Stored());
                // In check-only mode only N, which has no label, is reported as type 3; D's
                // repeated label is not reported because nothing is stored.
                Assert.Equal(new[] { 3 }, Issues.Select(i => i.ErrType));

                Get<ToolStripButton>("BtOnlyErrors").Checked = false;
                Plugin.Input("ALL");
                Click("BtLoadOriginalGeometry");
                var rows = Stored();
                // Three parcels are stored: A's two texts form "A-1", and N and D stay out.
                Assert.Equal(new[] { "A-1", "B2", "C3" }, rows.Keys.OrderBy(k => k));
                Assert.Equal(100, rows["A-1"].area, 6);
                Assert.Equal(5, rows["A-1"].x, 6);
                Assert.Equal(5, rows["A-1"].y, 1);
                Assert.All(rows.Values, r => Assert.Equal(4, r.vertices));
                // The issues point at the source outlines: N as type 3 and D as type 2, each by
                // its handle.
                Assert.Equal(new[] { (3, n.Handle.ToString()), (2, d.Handle.ToString()) }.OrderBy(x => x.Item1),
                             Issues.Select(i => (i.ErrType, i.Handle)).OrderBy(x => x.Item1));
                Assert.Equal(new[] { "A-1", "B2", "C3" }, GridLabels.OrderBy(k => k));
                // Any issue makes the run end with the errors message, even though parcels were
                // stored.
                Assert.Equal(AppModule.Translate("PROCESS_ENDED_WITH_ERRORS"), Status);
            });
        }

        [Fact]
        public void ReloadList_FiltersByLabelPrefix()
        {
            Ui.Run(() =>
            {
                Setup();
                // The filter is a label prefix: "C" keeps C3 only, and the status line reports the
                // count followed by the translated ROWS text.
                Get<ToolStripTextBox>("txtLabelFilter").Text = "C";
                Click("btReloadData");
                Assert.Equal(new[] { "C3" }, GridLabels);
                Assert.Equal("1 " + AppModule.Translate("ROWS"), Status);
                Get<ToolStripTextBox>("txtLabelFilter").Text = "";
                Click("btReloadData");
                Assert.Equal(new[] { "A-1", "B2", "C3" }, GridLabels.OrderBy(k => k));
            });
        }

        [Fact]
        public void EditPolygon_StoresNewOutlineLabelAndPointAndRedraws()
        {
            Ui.Run(() =>
            {
                Setup();
                int id = Stored()["C3"].id;
                // A 20 by 20 outline at x 100: area 400, four vertices, and 110,10 lies inside it.
                ObjectId outline = Square(100, AppModule.CurrentPlgProject.LayerOriginalGeometry, 20);
                Select("C3");
                // The answers are taken in prompt order: the outline by its handle, the new label,
                // then the label point.
                Plugin.Input(outline.Handle.ToString(), "E5", "110,10");
                Click("BtEditPolygon");
                var rows = Stored();
                Assert.False(rows.ContainsKey("C3"));
                // The row keeps its id; label, label point, area and vertex count all come from
                // the new outline.
                Assert.Equal((id, 110.0, 10.0, 400.0, 4), rows["E5"]);
                // The picked source outline is erased once it has been stored.
                Assert.DoesNotContain(OnLayer(AppModule.CurrentPlgProject.LayerOriginalGeometry), e => e.ObjectId == outline);
                // The redraw gives two copies: the outline and its label.
                Assert.Equal(2, Drawn("E5").Count);
                Assert.Contains("E5", GridLabels);
                Assert.Equal(AppModule.Translate("POLYGON_DATA_UPDATED"), Status);
            });
        }

        [Fact]
        public void DrawUndrawAndClearDrawn_SelectedParcels()
        {
            Ui.Run(() =>
            {
                Setup();
                string geom = AppModule.CurrentPlgProject.LayerOriginalGeometry, labels = AppModule.CurrentPlgProject.LayerOriginalLabels;
                Select("A-1", "C3");
                Click("BtShowSelectedPolygons");
                // A second click still leaves two copies per parcel, so drawing replaces earlier
                // copies instead of adding more.
                Click("BtShowSelectedPolygons");
                Assert.Equal(2, Drawn("A-1").Count);
                Assert.Equal(2, Drawn("C3").Count);
                // Seven entities: the 5 source squares from Setup plus the 2 drawn outlines.
                Assert.Equal(7, OnLayer(geom).Count);
                Assert.Equal(new[] { "A-1", "C3" }, OnLayer(labels).Cast<DBText>().Select(t => t.TextString).OrderBy(k => k));
                Click("BtUndrawSelectedPolygons");
                Assert.Empty(Drawn("A-1"));
                // Undraw removes only the copies, leaving the 5 source squares.
                Assert.Equal(5, OnLayer(geom).Count);
                Assert.Empty(OnLayer(labels));
                Click("BtShowSelectedPolygons");
                Click("BtClearDrawedPolygs");
                // Clearing empties the whole geometry layer, source squares included, as this
                // assertion requires.
                Assert.Empty(OnLayer(geom));
                Assert.Empty(OnLayer(labels));
            });
        }

        [Fact]
        public void SelectRows_RemarksDrawnParcels()
        {
            Ui.Run(() =>
            {
                Setup();
                Select("A-1", "C3");
                Click("BtShowSelectedPolygons");
                // Selecting C3 alone leaves exactly one hatch, the remark of its drawn copy.
                Select("C3");
                Assert.IsType<Hatch>(Assert.Single(OnLayer(AppModule.AppSettings.RemarkLayer)));
                Select("B2");   // not drawn: nothing to remark, the previous remark goes
                Assert.Empty(OnLayer(AppModule.AppSettings.RemarkLayer));
                // With remarking turned off, selecting a drawn parcel adds no hatch.
                Get<ToolStripButton>("BtRemarkPolygons").Checked = false;
                Select("A-1");
                Assert.Empty(OnLayer(AppModule.AppSettings.RemarkLayer));
            });
        }

        [Fact]
        public void SelectFromScreen_SelectsRowsOfPickedDrawnParcels()
        {
            Ui.Run(() =>
            {
                Setup();
                Select("A-1", "B2", "C3");
                Click("BtShowSelectedPolygons");
                // Takes the outline copy of C3, found on the geometry layer, and not its label
                // copy.
                ObjectId copy = Drawn("C3").Cast<ObjectId>().First(i => OnLayer(AppModule.CurrentPlgProject.LayerOriginalGeometry).Any(e => e.ObjectId == i));
                Plugin.Input(Handles(copy, a));   // the source outline of A-1 has no XData
                Click("BtSelectFromScreen");
                // Only the C3 row is selected, because a pick maps to a row through the XData of
                // drawn copies alone.
                Assert.Equal(new[] { "C3" }, Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Cells["LABEL_STRING"].Value.ToString()));
            });
        }

        /// <summary>Edits a label cell as the user does: enter the cell, type, leave.</summary>
        private void EditCell(string label, string text)
        {
            DataGridViewRow row = Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["LABEL_STRING"].Value.ToString() == label);
            // Making the cell current and starting an edit with BeginEdit(true) lets the typed
            // text replace the whole value; EndEdit commits it, and that commit is the point where
            // the palette acts.
            Grid.CurrentCell = row.Cells["LABEL_STRING"];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            Grid.EndEdit();
        }

        [Fact]
        public void RenameLabelInGrid_StoresItAndRefusesALabelInUse()
        {
            Ui.Run(() =>
            {
                Setup();
                int id = Stored()["C3"].id;
                EditCell("C3", "Z9");
                // The rename keeps the row's id.
                Assert.Equal(id, Stored()["Z9"].id);
                Assert.Equal(AppModule.Translate("POLYGON_DATA_UPDATED"), Status);
                // The output is captured before the edit, so the checks below see only the
                // messages written after this point.
                var output = Plugin.Output();
                // A-1 is already stored, so the rename is refused and B2 stays in both the table
                // and the grid.
                EditCell("B2", "A-1");
                Assert.Contains(AppModule.Translate("LABEL_EXIST_IN_SYSTEM"), output.ToString());
                Assert.Equal(new[] { "A-1", "B2", "Z9" }, Stored().Keys.OrderBy(k => k));
                Assert.Equal(new[] { "A-1", "B2", "Z9" }, GridLabels.OrderBy(k => k));
                // Leaving a cell with its own label is no duplicate.
                output = Plugin.Output();
                // Committing a cell's own label must not count as a clash with itself.
                EditCell("Z9", "Z9");
                Assert.DoesNotContain(AppModule.Translate("LABEL_EXIST_IN_SYSTEM"), output.ToString());
                Assert.Equal(new[] { "A-1", "B2", "Z9" }, GridLabels.OrderBy(k => k));
            });
        }

        [Fact]
        public void EditCurrentProject_AfterARefusedRename_StoresTheNewScale()
        {
            Ui.Run(() =>
            {
                Setup();
                // The second edit opens the project dialog again, so no first-time load runs the garbage collector.
                foreach (string scale in new[] { "2", "3" })
                {
                    // Each round starts with a refused rename, so the project edit below always
                    // runs after one.
                    EditCell("B2", "A-1");
                    var output = Plugin.Output();
                    // The dialog answers are queued before the command opens the project dialog.
                    Ui.Answer(Ui.FillAndOk(("TxtProjectName", "North"), ("TxtAuthor", "Ana"), ("TxtScaleFactor", scale)));
                    new AppEntry().PRCEditCurrentProject();
                    Assert.Contains(AppModule.Translate("PARAMETERS_UPDATED"), output.ToString());
                    int n = 0; string err = "";
                    // GEOM_SCALE is kept as text, so it is compared with the scale string that was
                    // typed.
                    var rd = AppModule.db.GetReader("SELECT PARAM_VALUE FROM PARAMETERS WHERE PARAM_NAME = 'GEOM_SCALE'", ref n, ref err);
                    Assert.True(rd.Read());
                    Assert.Equal(scale, rd[0].ToString());
                    rd.Close();
                }
            });
        }

        [Fact]
        public void DeleteSelectedAndDeleteAll_RemoveRowsAndVertices()
        {
            Ui.Run(() =>
            {
                Setup();
                Select("C3");
                Click("BtRemoveSelectedPolygons");
                Assert.Equal(new[] { "A-1", "B2" }, Stored().Keys.OrderBy(k => k));
                // Two remaining parcels with 4 vertices each give 8 vertex rows, so C3's vertices
                // went with its row.
                Assert.Equal(8, VertexRows());
                Assert.Equal(new[] { "A-1", "B2" }, GridLabels.OrderBy(k => k));
                Click("BtClearPolygons");
                Assert.Empty(Stored());
                Assert.Equal(0, VertexRows());
                Assert.Equal(0, Grid.Rows.Count);
            });
        }

        [Fact]
        public void GetInterferences_ListsEachOverlapWithItsArea()
        {
            Ui.Run(() =>
            {
                Setup();
                Select("A-1", "B2", "C3");
                Click("BtGetInterferences");
                // Only A and B overlap: x from 8 to 10 over height 10 gives an area of 20. C
                // touches neither.
                GeomError issue = Assert.Single(Issues);
                Assert.Equal(1, issue.ErrType);
                Assert.StartsWith(AppModule.Translate("INTERSECTION_LOCATED"), issue.Message);
                // The area is parsed from the text after "Area: ", which is 6 characters long.
                Assert.Equal(20, double.Parse(issue.Message.Substring(issue.Message.IndexOf("Area: ") + 6)), 6);
                // The issue points at the overlap polyline drawn on the interferences layer.
                Assert.Equal(issue.ObjErrorId, Assert.IsType<Polyline>(Assert.Single(OnLayer(AppModule.AppSettings.InterferencesLayer))).ObjectId);
                // The temp layer is left empty after the overlap check.
                Assert.Empty(OnLayer(AppModule.AppSettings.TempLayer));
            });
        }

        [Fact]
        public void ReviewIssues_SelectDrawAndClear()
        {
            Ui.Run(() =>
            {
                Setup();   // issues: N without label (3), D with a stored label (2)
                var list = Get<ListBox>("LstErrorsDetected");
                // Selecting the type 3 issue hatches its outline on the remark layer.
                list.SelectedIndex = Issues.FindIndex(i => i.ErrType == 3);
                Assert.IsType<Hatch>(Assert.Single(OnLayer(AppModule.AppSettings.RemarkLayer)));
                Click("BtShowError");
                // A second click still gives only two copies, one per issue.
                Click("BtShowError");
                // Issues that are no overlap are drawn on the temp layer, each issue pointing at its copy.
                var drawn = OnLayer(AppModule.AppSettings.TempLayer);
                Assert.Equal(2, drawn.Count);
                Assert.Empty(OnLayer(AppModule.AppSettings.InterferencesLayer));
                Assert.Equal(drawn.Select(e => e.ObjectId.Handle.ToString()).OrderBy(h => h), Issues.Select(i => i.Handle).OrderBy(h => h));
                // Each copy is a 10 by 10 outline, so each has an area of 100.
                Assert.All(drawn, e => Assert.Equal(100, ((Polyline)e).Area, 6));
                Click("BtClearListErrors");
                Assert.Empty(Issues);
                // With the list empty, the show button is disabled.
                Assert.False(Get<ToolStripButton>("BtShowError").Enabled);
            });
        }

        [Fact]
        public void SaveAndLoadIssues_RoundTripThroughFile()
        {
            Ui.Run(() =>
            {
                Setup();
                // A unique temp path keeps test runs from sharing a file.
                string path = Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".iss");
                var output = Plugin.Output();
                Ui.Answer(Ui.FilePath(path));
                Click("BtSaveIssues");
                Assert.Contains(AppModule.Translate("FILE_SAVED"), output.ToString());
                Click("BtClearListErrors");
                Ui.Answer(Ui.FilePath(path));
                Click("BtLoadIssues");
                // Every queued answer was used, so both file dialogs opened.
                Assert.Empty(Ui.Unanswered);
                Assert.Contains(AppModule.Translate("FILE_LOADED"), output.ToString());
                // After loading, each issue points back at the source outline N or D by its object
                // id.
                Assert.Equal(new[] { (3, n), (2, d) }.OrderBy(x => x.Item1), Issues.Select(i => (i.ErrType, i.ObjErrorId)).OrderBy(x => x.Item1));
                // Each issue carries the 4 corner points of its square.
                Assert.All(Issues, i => Assert.Equal(4, i.ErrPoints.Count));
            });
        }

        [Fact]
        public void ExportAndImportExcel_ImportsWithNewIdsAndRefusesStoredLabels()
        {
            Ui.Run(() =>
            {
                Setup();
                string path = Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".xlsx");
                var before = Stored();
                Ui.Answer(Ui.FilePath(path));
                Click("BtToExcel");
                Assert.True(File.Exists(path));
                Select("A-1");
                Click("BtRemoveSelectedPolygons");
                var output = Plugin.Output();
                Ui.Answer(Ui.FilePath(path));
                Click("BtImportFromExcel");
                Assert.Empty(Ui.Unanswered);
                var after = Stored();
                // The re-imported A-1 gets a new id, higher than every id stored before.
                Assert.True(after["A-1"].id > before.Values.Max(r => r.id));
                Assert.Equal(before["A-1"].area, after["A-1"].area, 6);
                Assert.Equal((before["A-1"].x, before["A-1"].y, 4), (after["A-1"].x, after["A-1"].y, after["A-1"].vertices));
                // B2 and C3 are unchanged, because re-inserting them fails.
                Assert.Equal((before["B2"], before["C3"]), (after["B2"], after["C3"]));
                // Counting pieces after a split: k occurrences give k+1 pieces, so exactly two
                // inserts failed, one each for B2 and C3.
                Assert.Equal(2, output.ToString().Split(new[] { "UNIQUE constraint failed" }, StringSplitOptions.None).Length - 1);
            });
        }

        [Fact]
        public void ExportAndImportExcel_KeepsNumberAndDateLikeLabelsAsText()
        {
            Ui.Run(() =>
            {
                Setup();
                // These labels could be read as a number or a date when they go through a
                // workbook.
                EditCell("A-1", "007");
                EditCell("B2", "12-3");
                string path = Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".xlsx");
                Ui.Answer(Ui.FilePath(path));
                Click("BtToExcel");
                // Labels sit in column 2 under a header row, and each must be kept as the exact
                // text.
                using (var wb = new ClosedXML.Excel.XLWorkbook(path))
                    Assert.Equal(new object[] { "007", "12-3", "C3" }, wb.Worksheet(AppModule.SheetPolygName).Column(2)
                        .CellsUsed(x => x.Address.RowNumber > 1).Select(x => x.Value).OrderBy(v => v.ToString()));
                Click("BtClearPolygons");
                Ui.Answer(Ui.FilePath(path));
                Click("BtImportFromExcel");
                Assert.Equal(new[] { "007", "12-3", "C3" }, Stored().Keys.OrderBy(k => k));
            });
        }

        [Fact]
        public void LoadOriginalGeometry_ScalesLengthsByTheFactorAndAreasByItsSquare()
        {
            Ui.Run(() =>
            {
                Setup(capture: false);
                // With factor 2, the 10-unit square measures 20: perimeter 4 × 20 = 80 and area 20
                // × 20 = 400.
                AppModule.CurrentPlgProject.ScaleFactor = 2;
                Plugin.Input("ALL");
                Click("BtLoadOriginalGeometry");
                int n = 0; string err = "";
                var rd = AppModule.db.GetReader("SELECT AREA, PERIMETER FROM ORIGINAL_POLYGONS WHERE LABEL_STRING = 'C3'", ref n, ref err);
                Assert.True(rd.Read());
                Assert.Equal((400.0, 80.0), (Convert.ToDouble(rd[0]), Convert.ToDouble(rd[1])));
                rd.Close();
            });
        }

        [Fact]
        public void LoadOriginalGeometry_IgnoresLockedLayersAndOpenPolylines()
        {
            Ui.Run(() =>
            {
                Setup(capture: false);
                AcFunctions.CreateLayer("LOCKED");
                ObjectId locked = Square(100, "LOCKED");
                ObjectId lockedText = AcFunctions.AddDbText("L1", new Point3d(105, 5, 0), 2, 0, AttachmentPoint.MiddleCenter);
                // The layer is locked only after its square and text are drawn, so the capture
                // meets a locked layer.
                AcFunctions.SetLayerStatus("LOCKED", false, false, true);
                var pts = new Point2dCollection { new Point2d(130, 0), new Point2d(140, 0), new Point2d(140, 10), new Point2d(130, 10) };
                // The closed flag is false, so this square is open.
                ObjectId open = AcFunctions.AddPolyline(pts, new List<double> { 0, 0, 0, 0 }, false);
                ObjectId openText = AcFunctions.AddDbText("O1", new Point3d(135, 5, 0), 2, 0, AttachmentPoint.MiddleCenter);
                // Both picked by handle; neither is stored nor reported.
                Plugin.Input(Handles(locked, lockedText, open, openText));
                Click("BtLoadOriginalGeometry");
                Assert.Empty(Stored());
                Assert.Empty(Issues);
            });
        }

        [Fact]
        public void NoCurrentProject_CommandRefusedAndPaletteLeavesTheDatabase()
        {
            Ui.Run(() =>
            {
                Setup();
                // With no current project, the command and the palette buttons below must refuse
                // to run.
                AppModule.CurrentPlgProject = null;
                var output = Plugin.Output();
                new AppEntry().PRCBaseGeometry();
                Assert.Contains("Error: " + AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED"), output.ToString());
                Click("btReloadData");
                // Reloading without a project leaves the grid empty.
                Assert.Equal(0, Grid.Rows.Count);
                Assert.All(new[] { "BtLoadOriginalGeometry", "BtClearPolygons", "BtToExcel", "BtImportFromExcel", "BtEditPolygon" },
                           b => Assert.False(Get<ToolStripItem>(b).Enabled, b));
                Plugin.Input("ALL");
                // Running the handlers directly skips the disabled state, and they still change
                // nothing.
                Invoke("BtLoadOriginalGeometry_Click");
                Invoke("BtClearPolygons_Click");
                Click("BtLoadIssues");
                // The three parcels from Setup remain.
                Assert.Equal(3, Stored().Count);
                // The issue list keeps the two issues from Setup.
                Assert.Equal(2, Issues.Count);
                Assert.Empty(Ui.Unanswered);   // no file dialog
            });
        }

        [Fact]
        public void NothingSelected_ChangesNothing()
        {
            Ui.Run(() =>
            {
                Setup();
                Plugin.Input("");   // selection cancelled: the issue list is still cleared
                Click("BtLoadOriginalGeometry");
                Assert.Empty(Issues);
                // With no row selected, the show, remove and interference buttons below do
                // nothing.
                Grid.ClearSelection();
                Click("BtShowSelectedPolygons");
                Click("BtRemoveSelectedPolygons");
                Click("BtGetInterferences");
                Assert.Equal(3, Stored().Count);
                // Nothing was drawn, so the labels layer is empty.
                Assert.Empty(OnLayer(AppModule.CurrentPlgProject.LayerOriginalLabels));
                Select("A-1", "B2");   // edit needs exactly one row
                // Edit needs exactly one selected row, so with two selected it is disabled.
                Assert.False(Get<ToolStripItem>("BtEditPolygon").Enabled);
                Plugin.Input(c.Handle.ToString(), "E5", "35,5");
                // Even when run directly with two rows selected, the edit stores nothing.
                Invoke("BtEditPolygon_Click");
                Assert.Equal(new[] { "A-1", "B2", "C3" }, Stored().Keys.OrderBy(k => k));
            });
        }

        [Fact]
        public void EditPolygon_RepromptsUsedLabelAndOutsidePoint_KeepsLabelOnEnter_CancelKeepsRow()
        {
            Ui.Run(() =>
            {
                Setup();
                string layer = AppModule.CurrentPlgProject.LayerOriginalGeometry;
                ObjectId outline = Square(100, layer, 20);
                Select("C3");
                var output = Plugin.Output();
                // The answers in order: the outline, A-1 (refused as in use), E5 (accepted), 0,0
                // (refused as outside the outline), then 110,10.
                Plugin.Input(outline.Handle.ToString(), "A-1", "E5", "0,0", "110,10");
                Click("BtEditPolygon");
                Assert.Contains(AppModule.Translate("LABEL_EXIST_IN_SYSTEM"), output.ToString());
                Assert.Contains(AppModule.Translate("POINT_NOT_IN_POLYGON"), output.ToString());
                // The point that was finally accepted is stored as the label point.
                Assert.Equal(110, Stored()["E5"].x);
                // Cancelled at the label prompt: the row and the picked outline stay.
                ObjectId other = Square(130, layer, 20);
                Select("B2");
                // Only the outline is answered, so the label prompt is cancelled.
                Plugin.Input(other.Handle.ToString());
                Click("BtEditPolygon");
                // B2 keeps the area of its 10 by 10 square.
                Assert.Equal(100, Stored()["B2"].area);
                Assert.Contains(OnLayer(layer), e => e.ObjectId == other);
                // Enter keeps the current label, which is not its own duplicate.
                Plugin.Input(other.Handle.ToString(), "", "135,5");
                Click("BtEditPolygon");
                Assert.Equal((135.0, 400.0), (Stored()["B2"].x, Stored()["B2"].area));
            });
        }

        [Fact]
        public void ReviewIssues_WarnsOnErasedOrUnresolvedEntities()
        {
            Ui.Run(() =>
            {
                Setup();
                string path = Path.Combine(Path.GetTempPath(), "prc_" + Guid.NewGuid().ToString("N") + ".iss");
                Ui.Answer(Ui.FilePath(path));
                // The file is saved before N is erased, so it still refers to N.
                Click("BtSaveIssues");
                AcFunctions.RemoveEntity(n);
                var list = Get<ListBox>("LstErrorsDetected");
                // Selecting the issue of the erased outline gives a warning and adds no hatch.
                list.SelectedIndex = Issues.FindIndex(i => i.ErrType == 3);
                Assert.Contains(Ui.Unanswered, u => u.Contains(AppModule.Translate("OBJECT_MISSING_OR_DELETED")));
                Assert.Empty(OnLayer(AppModule.AppSettings.RemarkLayer));
                // Loaded in another drawing the saved handles resolve to nothing.
                Plugin.NewDrawing();
                Ui.Answer(Ui.FilePath(path));
                Click("BtLoadIssues");
                // Selecting the first loaded issue gives the invalid id warning.
                list.SelectedIndex = 0;
                Assert.Contains(Ui.Unanswered, u => u.Contains(AppModule.Translate("INVALID_OBJECTID")));
            });
        }
    }
}
