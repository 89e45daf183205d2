/*
 * Keeps a grid of stored original polygons and a list of detected geometry errors, and moves
 * polygon data between the current drawing, the project tables ORIGINAL_POLYGONS and
 * ORIGINAL_POLYGONS_VERTEX, Excel workbooks and JSON issue files. Each toolbar event calls one
 * private method. Most of these methods query or write the database through AppModule.db, add or
 * erase drawing entities through AcFunctions, and finish by calling EnableButtons or setting
 * lblMsg. Drawn polygons carry xdata holding their polygon ID, and that ID is how grid rows are
 * found again in the drawing for highlighting, redrawing, editing and undrawing. The Loading flag
 * and the OldLabel field are shared by the grid refresh and the grid's selection, row-enter and
 * edit events, so refilling the grid does no drawing or database work.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Parcels.classes;
using Teigha.Colors;
using Teigha.DatabaseServices;
using Teigha.Geometry;

namespace Parcels.controls
{
    public partial class CtrlOriginalGeometry : UserControl
    {
        /// <summary>
        /// True only while LoadPolygonList refills the grid. The SelectionChanged, CellEndEdit and
        /// RowEnter handlers return at once while it is set, so clearing and adding rows does not
        /// highlight entities, write labels or overwrite OldLabel.
        /// </summary>
        bool Loading = false;
        /// <summary>
        /// Label of the row last entered, or last stored by CellEndEdit. CellEndEdit puts it back
        /// into the cell when the label is refused or the database update fails.
        /// </summary>
        string OldLabel = "";

        /// <summary>
        /// Builds only the designer layout. Translated texts, the polygon list and button states
        /// are set later by the Load handler.
        /// </summary>
        public CtrlOriginalGeometry()
        {
            InitializeComponent();
        }

        #region "Methods"

        /// <summary>
        /// Replaces the designer's fixed tooltip, label and column-header texts with keyed texts
        /// from AppModule.Translate, each passed with an inline default. The Load handler runs it
        /// before the list is filled.
        /// </summary>
        private void LoadTranslations()
        {
            btReloadData.ToolTipText = AppModule.Translate("RELOAD_LIST_POLYGONS", "Reload polygon list");
            BtLoadOriginalGeometry.ToolTipText = AppModule.Translate("LOAD_ORIGINAL_GEOMETRY", "Load original geometry from drawing");
            BtClearPolygons.ToolTipText = AppModule.Translate("CLEAR_ORIGINAL_POLYGONS", "Delete all original stored polygons");
            BtRemoveSelectedPolygons.ToolTipText = AppModule.Translate("REMOVE_SELECTED_POLYGONS", "Remove selected polygons");
            BtShowSelectedPolygons.ToolTipText = AppModule.Translate("SHOW_SELECTED_POLYGONS", "Draw the selected polygons to the current drawing");
            BtGetInterferences.ToolTipText = AppModule.Translate("GET_DUPLICATE_POLYGONS", "Get duplicated polygons in database");
            BtRemarkPolygons.ToolTipText = AppModule.Translate("REMARK_SELECTED_POLYGONS", "Remark selected polygons");
            BtToExcel.ToolTipText = AppModule.Translate("EXPORT_POLYGONS_TO_EXCEL", "Export polygons list to Microsoft Excel");
            BtShowError.ToolTipText = AppModule.Translate("SHOW_SELECTED_ERRORS", "Show selected errors");
            BtOnlyErrors.ToolTipText = AppModule.Translate("PERFORM_ONLY_GEOMETRY_ERROR_DETECTION", "Perform only geometry error detection");
            lblListErrors.Text = AppModule.Translate("DETECTED_ERRORS", "Detected errors");
            // Columns are reached by name, so these keys must match the Name values given to the
            // columns in InitializeComponent.
            DtPolygons.Columns["LABEL_STRING"].HeaderText = AppModule.Translate("LABEL", "Label");
            DtPolygons.Columns["AREA"].HeaderText = AppModule.Translate("AREA", "Area");
            DtPolygons.Columns["PERIMETER"].HeaderText = AppModule.Translate("PERIMETER", "Lenght");
            BtZoomToSelection.ToolTipText = AppModule.Translate("TOGGLE_ZOOM_TO_SELECTION", "Activate / Deactivate Zoom dinamic in selections");
            BtEditPolygon.ToolTipText = AppModule.Translate("EDIT_CURRENT_POLYGON", "Edit selected polygon");
            BtUndrawSelectedPolygons.ToolTipText = AppModule.Translate("UNDRAW_SELECTED_POLYGONS", "Undraw selected polygons");
            BtClearDrawedPolygs.ToolTipText = AppModule.Translate("DELETE_DRAWN_POLYGONS", "Delete drawn polygons");
            BtImportFromExcel.ToolTipText = AppModule.Translate("IMPORT_POLYGONS_FROM_EXCEL", "Import polygons from Microsof Excel");
            BtSaveIssues.ToolTipText = AppModule.Translate("SAVE_FILE_ISSUES", "Save issues in file");
            BtLoadIssues.ToolTipText = AppModule.Translate("LOAD_FILE_ISSUES", "Load issues from file");
            lblLabelFilter.Text = AppModule.Translate("LABEL_FILTER", "Label filter");
        }

        /// <summary>
        /// Sets button states from three facts: whether a current project exists, whether the grid
        /// has rows, and how many rows are selected. In the first two cases it also writes a status
        /// message. It runs after most operations that change the grid, the selection or the error
        /// list, so the toolbar follows the data.
        /// </summary>
        private void EnableButtons()
        {
            // Without a project almost every database action is switched off and only reload stays
            // on. The lines at the end of the method then set the error-list buttons.
            if (AppModule.CurrentPlgProject == null)
            {
                lblMsg.Text = AppModule.Translate("NO_CURRENT_PROJECT_ESTABLISHED", "No default project set");
                btReloadData.Enabled = true;
                BtLoadOriginalGeometry.Enabled = false;
                BtClearPolygons.Enabled = false;
                BtRemoveSelectedPolygons.Enabled = false;
                BtShowSelectedPolygons.Enabled = false;
                BtShowSelectedPolygons.Enabled = false;
                BtGetInterferences.Enabled = false;
                BtRemarkPolygons.Enabled = false;
                BtToExcel.Enabled = false;
                BtEditPolygon.Enabled = false;
                BtImportFromExcel.Enabled = false;
                BtSaveIssues.Enabled = false;
                BtLoadIssues.Enabled = false;
            }
            else
            {
                // Excel import creates rows in the database, so it needs a project but not
                // existing rows.
                BtImportFromExcel.Enabled = true;

                // With an empty grid, loading from the drawing and Excel import remain possible,
                // but every action that works on stored rows is switched off.
                if (DtPolygons.Rows.Count == 0)
                {
                    lblMsg.Text = AppModule.Translate("NO_POLYGONS_STORED", "There are no polygons stored in the database");
                    btReloadData.Enabled = true;
                    BtLoadOriginalGeometry.Enabled = true;
                    BtClearPolygons.Enabled = false;
                    BtRemoveSelectedPolygons.Enabled = false;
                    BtShowSelectedPolygons.Enabled = false;
                    BtShowSelectedPolygons.Enabled = false;
                    BtUndrawSelectedPolygons.Enabled = false;
                    BtGetInterferences.Enabled = false;
                    BtRemarkPolygons.Enabled = false;
                    BtToExcel.Enabled = false;
                    BtEditPolygon.Enabled = false;
                }
                else
                {
                    lblMsg.Text = string.Empty;
                    btReloadData.Enabled = true;
                    BtLoadOriginalGeometry.Enabled = true;
                    BtClearPolygons.Enabled = true;
                    BtRemoveSelectedPolygons.Enabled = true;
                    BtShowSelectedPolygons.Enabled = true;
                    BtShowSelectedPolygons.Enabled = true;
                    BtUndrawSelectedPolygons.Enabled = true;
                    BtGetInterferences.Enabled = true;
                    BtRemarkPolygons.Enabled = true;
                    BtToExcel.Enabled = true;
                    // Editing works on a single polygon, which matches the exactly-one-row check
                    // in EditSelectedPolygon.
                    if (DtPolygons.SelectedRows.Count == 1)
                        BtEditPolygon.Enabled = true;
                    else
                        BtEditPolygon.Enabled = false;
                }
            }

            // These lines run in every branch, so the error-list buttons depend only on whether
            // LstErrorsDetected has items. They also replace the BtSaveIssues and BtLoadIssues
            // values set above, which leaves BtLoadIssues enabled even without a project.
            BtShowError.Enabled = LstErrorsDetected.Items.Count > 0;
            BtClearListErrors.Enabled = LstErrorsDetected.Items.Count > 0;
            BtSaveIssues.Enabled = LstErrorsDetected.Items.Count > 0;
            BtLoadIssues.Enabled = true;
        }

        /// <summary>
        /// Refills the grid from ORIGINAL_POLYGONS, limited by the label filter when one is typed,
        /// and then refreshes the buttons. Loading stays true for the whole refill, so the grid
        /// events triggered by adding rows do nothing.
        /// </summary>
        private void LoadPolygonList()
        {
            Loading = true;
            try
            {
                // Rows are cleared before the project check, so with no project the grid ends up
                // empty.
                DtPolygons.Rows.Clear();
                if (AppModule.CurrentPlgProject == null)
                {
                    EnableButtons();
                    return;
                }

                int Records = 0;
                string sErro = string.Empty;

                // The trailing space lets the optional WHERE clause be appended directly.
                string SqlText = "SELECT ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER FROM ORIGINAL_POLYGONS ";

                // The filter is a prefix match on the trimmed text, with single quotes doubled.
                // For example, typing  A'B  produces LIKE 'A''B%', which matches labels that start
                // with A'B.
                if (!string.IsNullOrWhiteSpace(txtLabelFilter.Text))
                    SqlText += "WHERE LABEL_STRING LIKE '" + txtLabelFilter.Text.Trim().Replace("'", "''") + "%' ";

                // GetReader reports through Records: -1 means the query failed and sErro holds the
                // reason, and 0 means no rows matched. Any other value lets the reader be read to
                // the end below.
                SQLiteDataReader SqlRead = AppModule.db.GetReader(SqlText, ref Records, ref sErro);
                if (Records == -1)
                {
                    lblMsg.Text = sErro;
                    AcFunctions.PrompMsg("Error: " + sErro);
                    EnableButtons();
                    return;
                }

                // An empty result still goes through EnableButtons, which shows the no-polygons
                // message until the finally block replaces it.
                if (Records == 0)
                {
                    EnableButtons();
                    return;
                }

                while (SqlRead.Read())
                {
                    // Rows.Add() returns the index of the new row, and that index is used to fill
                    // each cell by column name. LABEL_X, LABEL_Y and LABEL_Z are hidden columns
                    // that keep the label position for drawing and editing.
                    int drRows = DtPolygons.Rows.Add();
                    DtPolygons.Rows[drRows].Cells["ORIGINAL_POLYGON_ID"].Value = SqlRead["ORIGINAL_POLYGON_ID"];
                    DtPolygons.Rows[drRows].Cells["LABEL_STRING"].Value = SqlRead["LABEL_STRING"];
                    DtPolygons.Rows[drRows].Cells["LABEL_X"].Value = SqlRead["LABEL_X"];
                    DtPolygons.Rows[drRows].Cells["LABEL_Y"].Value = SqlRead["LABEL_Y"];
                    DtPolygons.Rows[drRows].Cells["LABEL_Z"].Value = SqlRead["LABEL_Z"];
                    DtPolygons.Rows[drRows].Cells["AREA"].Value = SqlRead["AREA"];
                    DtPolygons.Rows[drRows].Cells["PERIMETER"].Value = SqlRead["PERIMETER"];
                }

                EnableButtons();
            }
            catch (System.Exception ex)
            {
                // Any exception ends the refill with the rows read so far still in the grid.
                AcFunctions.PrompMsg(ex.Message);
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED_WITH_ERRORS", "Process ended with errors");
            }
            finally
            {
                // Loading is cleared on every exit, so later grid events work again. The status
                // line is always replaced by the row count, for example "12 Rows", so messages set
                // earlier in this method or by EnableButtons do not stay visible.
                Loading = false;
                lblMsg.Text = DtPolygons.Rows.Count.ToString() + " " + AppModule.Translate("ROWS", "Rows");
            }
        }

        /// <summary>
        /// Imports polygons picked in the drawing. Each polygon takes its label from a nearby text
        /// entity, and one batch then inserts the polygon row and its vertex rows. Polygons without
        /// a label, and batches that fail, are added to LstErrorsDetected as GeomError items
        /// instead. With BtOnlyErrors checked nothing is written, so the run only reports
        /// unlabelled polygons. The method ends by reloading the grid.
        /// </summary>
        private void LoadOriginalGeometry()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            try
            {
                // The error list is cleared first, so it shows only problems found in this run.
                LstErrorsDetected.Items.Clear();

                // A null result means the selection was cancelled. The method then returns with
                // nothing changed except the cleared error list.
                ObjectIdCollection ObjSelected = AcFunctions.GetInScreen(AppModule.Translate("SELECT_ORIGINAL_GEOMETRY", "Select objects corresponding to the original geometry"), true, true, true, false);
                if (ObjSelected == null)
                    return;

                string sErro = string.Empty;
                ObjectIdCollection ObjectIds = new ObjectIdCollection();
                List<AcEntity> Poligons = new List<AcEntity>();
                List<AcEntity> Dbtexts = new List<AcEntity>();
                List<AcEntity> Mtexts = new List<AcEntity>();

                lblMsg.Text = AppModule.Translate("PREPARING_OBJECT_LIST", "Preparing object lists");
                Application.DoEvents();
                // The first pass takes one step per picked object, so the bar runs from 0 to
                // ObjSelected.Count. The guard inside the loop keeps Value from going past
                // Maximum.
                progressBar1.Minimum = 0;
                progressBar1.Maximum = ObjSelected.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                // First pass: entities are sorted by EntityName into polygons, single-line texts
                // and multiline texts. Any other kind of entity, and any id that yields no entity,
                // is skipped.
                foreach (ObjectId ObjId in ObjSelected)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value += 1;
                    // Application.DoEvents lets the status strip and progress bar repaint during
                    // the loop, because the work runs on the UI thread.
                    Application.DoEvents();
                    AcEntity Ent = AcFunctions.GetEntityFromObjectId(ObjId);
                    if (Ent == null)
                        continue;
                    switch (Ent.EntityName)
                    {
                        case "POLYGON":
                            Poligons.Add(Ent);
                            break;
                        case "TEXT":
                            Dbtexts.Add(Ent);
                            break;
                        case "MTEXT":
                            Mtexts.Add(Ent);
                            break;
                    }
                }

                lblMsg.Text = AppModule.Translate("PROCESSING_LISTS", "Processing lists");
                Application.DoEvents();
                // The second pass restarts the bar with one step per polygon.
                progressBar1.Maximum = Poligons.Count;
                progressBar1.Value = 0;

                foreach (AcEntity acPline in Poligons)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value += 1;
                    Application.DoEvents();

                    // Single-line texts are tried first. Multiline texts are searched only when
                    // that attempt gives an empty TextString. An empty TextString after both
                    // attempts means the polygon has no label.
                    AcLabel TxtLabel = new AcLabel(acPline.ObjectId, Dbtexts);
                    if (string.IsNullOrEmpty(TxtLabel.TextString))
                        TxtLabel = new AcLabel(acPline.ObjectId, Mtexts);

                    if (!string.IsNullOrEmpty(TxtLabel.TextString))
                    {
                        if (!BtOnlyErrors.Checked)
                        {
                            sErro = string.Empty;
                            // A positive result is used as the new ORIGINAL_POLYGON_ID. When the
                            // result is not positive, the polygon is skipped and nothing is added
                            // to the error list.
                            int Id = AppModule.db.GetMaxFromTable("ORIGINAL_POLYGONS", "ORIGINAL_POLYGON_ID", true, ref sErro);
                            if (Id > 0)
                            {
                                List<string> Script = new List<string>();
                                // The polygon row and all its vertex rows go to ExecuteSQL as one
                                // script. Numbers are written with ToString() and any comma is
                                // turned into a period, so under a culture that prints 12,5 the
                                // SQL literal becomes 12.5. Single quotes in the label are
                                // doubled.
                                Script.Add("INSERT INTO ORIGINAL_POLYGONS (ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER) VALUES (" +
                                    Id.ToString() + ", '" +
                                    TxtLabel.TextString.Replace("'", "''") + "', " +
                                    TxtLabel.Position.X.ToString().Replace(",", ".") + ", " +
                                    TxtLabel.Position.Y.ToString().Replace(",", ".") + ", " +
                                    TxtLabel.Position.Z.ToString().Replace(",", ".") + ", " +
                                    acPline.Area.ToString().Replace(",", ".") + ", " +
                                    acPline.Lenght.ToString().Replace(",", ".") + ")");
                                // ORDER_LIST stores the vertex index k. The readers in this
                                // control sort by it to rebuild the outline in the captured order.
                                // Vertex and Bulges are read with the same index, so every vertex
                                // needs a matching bulge.
                                for (int k = 0; k < acPline.Vertex.Count; k++)
                                {
                                    Script.Add("INSERT INTO ORIGINAL_POLYGONS_VERTEX (ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" +
                                        Id.ToString() + ", " +
                                        acPline.Vertex[k].X.ToString().Replace(",", ".") + ", " +
                                        acPline.Vertex[k].Y.ToString().Replace(",", ".") + ", " +
                                        acPline.Vertex[k].Z.ToString().Replace(",", ".") + ", " +
                                        acPline.Bulges[k].ToString().Replace(",", ".") + ", " +
                                        k.ToString() + ")");
                                }
                                if (!AppModule.db.ExecuteSQL(Script.ToArray(), ref sErro))
                                {
                                    string Msg = "";
                                    int typeError = 0;
                                    // A UNIQUE constraint failure is reported as an existing label
                                    // with ErrType 2, and any other database error gets ErrType 9.
                                    // The raw database message is also stored in the GeomError.
                                    if (sErro.Contains("UNIQUE constraint failed"))
                                    {
                                        Msg = AppModule.Translate("LABEL_POLYGON_EXIST", "Label polygon exist in database");
                                        typeError = 2;
                                    }
                                    else
                                    {
                                        Msg = AppModule.Translate("ERROR_INSERTING_PLINE", "An error occurred while inserting the information");
                                        typeError = 9;
                                    }

                                    GeomError geomError = new GeomError(acPline.ObjectId, Msg, sErro);
                                    geomError.ErrType = typeError;
                                    // The polygon's vertices and bulges are copied into the error,
                                    // so DrawIssues can redraw the outline later without the
                                    // source entity.
                                    for (int i = 0; i < acPline.Vertex.Count; i++)
                                    {
                                        geomError.AddErrPoint(acPline.Vertex[i].X,
                                                      acPline.Vertex[i].Y,
                                                      acPline.Vertex[i].Z,
                                                      acPline.Bulges[i]);
                                    }
                                    LstErrorsDetected.Items.Add(geomError);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unlabelled polygons are reported with ErrType 3 whether or not
                        // BtOnlyErrors is checked, together with their vertices and bulges.
                        GeomError geomError = new GeomError(acPline.ObjectId, AppModule.Translate("POLYLINE_WITH_NO_LABELS", "Polyline with no inserted labels."), sErro);
                        geomError.ErrType = 3;
                        for (int i = 0; i < acPline.Vertex.Count; i++)
                        {
                            geomError.AddErrPoint(acPline.Vertex[i].X,
                                          acPline.Vertex[i].Y,
                                          acPline.Vertex[i].Z,
                                          acPline.Bulges[i]);
                        }
                        LstErrorsDetected.Items.Add(geomError);
                    }
                }

                // Reloading rebuilds the grid from the database and applies the current label
                // filter. The status text it sets is then replaced by the end-of-process message
                // chosen below.
                LoadPolygonList();
                if (LstErrorsDetected.Items.Count == 0)
                    lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
                else
                    lblMsg.Text = AppModule.Translate("PROCESS_ENDED_WITH_ERRORS", "Process ended with errors");
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message);
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED_WITH_ERRORS", "Process ended with errors");
            }
            finally
            {
                // The bar is hidden on every exit, including the early return after a cancelled
                // selection.
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Empties both polygon tables in one ExecuteSQL call, deleting the vertex rows before the
        /// polygon rows. The grid is cleared only when the call succeeds, so it matches the tables
        /// either way. Entities already in the drawing are not touched.
        /// </summary>
        private void ClearPolygons()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            string sErro = string.Empty;

            if (AppModule.db.ExecuteSQL(new string[] { "DELETE FROM ORIGINAL_POLYGONS_VERTEX",
                                    "DELETE FROM ORIGINAL_POLYGONS" },
                                    ref sErro))
            {
                lblMsg.Text = AppModule.Translate("ALL_ROWS_REMOVED", "All rows removed.");
                DtPolygons.Rows.Clear();
            }
            else
            {
                lblMsg.Text = sErro;
            }
            EnableButtons();
        }

        /// <summary>
        /// Deletes the selected polygons and their vertices from the database, then removes their
        /// rows from the grid. If the database call fails, the grid is left unchanged and lblMsg
        /// shows the database message. Entities already drawn for these polygons stay in the
        /// drawing.
        /// </summary>
        private void RemoveSelectedPolygons()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            if (DtPolygons.SelectedRows.Count == 0)
                return;

            string indexes = string.Empty;

            // The selected IDs are joined into one list for an IN clause. For example, rows with
            // IDs 3, 7 and 12 give "3, 7, 12", and the first ID is written without a leading
            // separator.
            foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
            {
                if (string.IsNullOrEmpty(indexes))
                    indexes = DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString();
                else
                    indexes += ", " + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString();
            }

            if (!string.IsNullOrEmpty(indexes))
            {
                string sErro = string.Empty;
                // The vertex rows and the polygon rows are deleted with the same ID list in one
                // call, and vertices go first.
                if (AppModule.db.ExecuteSQL(new string[] { "DELETE FROM ORIGINAL_POLYGONS_VERTEX WHERE ORIGINAL_POLYGON_ID IN (" + indexes + ")",
                                            "DELETE FROM ORIGINAL_POLYGONS WHERE ORIGINAL_POLYGON_ID IN (" + indexes + ")" },
                                            ref sErro))
                {
                    // Grid rows are removed only after both deletes succeed.
                    foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                    {
                        DtPolygons.Rows.Remove(DataRow);
                    }
                }
                else
                {
                    lblMsg.Text = sErro;
                }
            }
        }

        /// <summary>
        /// Draws each selected grid row from its stored vertices. Each row gives a polyline on the
        /// project's original-geometry layer and a text label on its labels layer, and both carry
        /// xdata with the ID and the label. Entities already present for these IDs are erased
        /// first, so drawing the same rows twice leaves one copy, not two. EditSelectedPolygon
        /// calls this method to show an updated shape.
        /// </summary>
        private void DrawSelectedPolygons()
        {
            if (DtPolygons.SelectedRows.Count == 0)
                return;
            try
            {
                List<int> IdToSelect = new List<int>();
                foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                {
                    IdToSelect.Add(Convert.ToInt32(DataRow.Cells["ORIGINAL_POLYGON_ID"].Value));
                }

                if (IdToSelect.Count > 0)
                {
                    // Entities already drawn for the selected IDs are found through their xdata
                    // and erased before anything new is added.
                    ObjectIdCollection BusyIds = AcFunctions.GetObjectsByXDataValue(IdToSelect, 0);
                    if (BusyIds.Count > 0)
                        AcFunctions.RemoveEntities(BusyIds);
                }

                AppModule.PrepareLayers();

                string ToDo = AppModule.Translate("DRAWING", "Drawing") + " " + DtPolygons.SelectedRows.Count.ToString() + " " + AppModule.Translate("ROWS", "rows");
                foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                {
                    Point2dCollection Points2d = new Point2dCollection();
                    List<double> PointsBulge = new List<double>();
                    int Records = 0;
                    string sErro = string.Empty;
                    // Vertices are read in ORDER_LIST order, which is the order they were stored
                    // in, so the outline is rebuilt as it was captured.
                    string SqlText = "SELECT VERTEX_ID, ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST FROM ORIGINAL_POLYGONS_VERTEX WHERE ORIGINAL_POLYGON_ID = " + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString() + " ORDER BY ORDER_LIST";
                    SQLiteDataReader SqlRead = AppModule.db.GetReader(SqlText, ref Records, ref sErro);
                    // Both checks return from the whole method, so any selected rows after this
                    // one are not drawn. The finally block then replaces lblMsg with the
                    // end-of-process text.
                    if (Records == -1)
                    {
                        lblMsg.Text = sErro;
                        return;
                    }
                    if (Records == 0)
                        return;
                    while (SqlRead.Read())
                    {
                        // Only X and Y shape the outline. The label position below still uses the
                        // stored LABEL_Z.
                        Points2d.Add(new Point2d(Convert.ToDouble(SqlRead["X"]), Convert.ToDouble(SqlRead["Y"])));
                        PointsBulge.Add(Convert.ToDouble(SqlRead["BULGE"]));
                    }

                    // A polygon needs at least three vertices. A row with two or fewer is skipped
                    // without a message.
                    if (Points2d.Count > 2)
                    {
                        ObjectIdCollection IdsToColor = new ObjectIdCollection();
                        ObjectId IdPline = AcFunctions.AddPolyline(Points2d, PointsBulge, true, true, AppModule.CurrentPlgProject.LayerOriginalGeometry);
                        IdsToColor.Add(IdPline);

                        // The label goes back to the stored position held in the hidden LABEL_X,
                        // LABEL_Y and LABEL_Z columns, and is centred on that point.
                        Point3d Position = new Point3d(Convert.ToDouble(DataRow.Cells["LABEL_X"].Value), Convert.ToDouble(DataRow.Cells["LABEL_Y"].Value), Convert.ToDouble(DataRow.Cells["LABEL_Z"].Value));

                        ObjectId IdLabel = AcFunctions.AddDbText(DataRow.Cells["LABEL_STRING"].Value.ToString(),
                                                                 Position,
                                                                 AppModule.CurrentPlgProject.HeightTextsLabels,
                                                                 0,
                                                                 AttachmentPoint.MiddleCenter,
                                                                 null,
                                                                 true,
                                                                 AppModule.CurrentPlgProject.LayerOriginalLabels);

                        IdsToColor.Add(IdLabel);
                        // The polyline and its label get the same three xdata strings under
                        // AppModule.AppName, for example ID=42, LABEL=P-7 and THEME=0, so the
                        // polygon ID stays with every entity drawn for it.
                        List<TypedValue> ListData = new List<TypedValue>
                        {
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "ID=" + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString()),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "LABEL=" + DataRow.Cells["LABEL_STRING"].Value.ToString()),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "THEME=0")
                        };
                        AcFunctions.SetXData(AppModule.AppName, IdsToColor, ListData);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                // The finally block always sets "Process ended", including after an error or an
                // early return.
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
            }
        }

        /// <summary>
        /// Erases from the drawing every entity found through xdata for the selected polygon IDs,
        /// both polylines and labels. Database rows and grid rows stay. Highlights are cleared
        /// first.
        /// </summary>
        private void UndrawSelectedPolygons()
        {
            if (DtPolygons.SelectedRows.Count == 0)
                return;
            try
            {
                AcFunctions.ClearHighLights();
                string ToDo = AppModule.Translate("UNDRAWING", "Deleting") + " " + DtPolygons.SelectedRows.Count.ToString() + " " + AppModule.Translate("ROWS", "rows");
                ObjectIdCollection ObjectIds = new ObjectIdCollection();
                if (DtPolygons.SelectedRows.Count > 0)
                {
                    List<int> IdToSelect = new List<int>();
                    foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                    {
                        IdToSelect.Add(Convert.ToInt32(DataRow.Cells["ORIGINAL_POLYGON_ID"].Value));
                    }

                    if (IdToSelect.Count > 0)
                    {
                        ObjectIdCollection BusyIds = AcFunctions.GetObjectsByXDataValue(IdToSelect, 0);
                        if (BusyIds.Count > 0)
                            AcFunctions.RemoveEntities(BusyIds);
                    }
                }
                // Buttons are refreshed afterwards, although the grid itself has not changed.
                EnableButtons();
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
            }
        }

        /// <summary>
        /// Mirrors the grid selection in the drawing. It clears old highlights and remark hatches,
        /// then highlights the entities drawn for the selected IDs. It zooms to them when
        /// BtZoomToSelection is checked and adds a SOLID hatch on the remark layer when
        /// BtRemarkPolygons is checked. Selected rows whose polygon is not drawn have nothing to
        /// highlight.
        /// </summary>
        private void SelectionPolygonChanged()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            AppModule.PrepareLayers();
            AcFunctions.ClearHighLights();
            // Resetting the remark layer removes the hatches of the previous selection, so fills
            // do not pile up as the user moves through rows.
            AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);
            if (DtPolygons.SelectedRows.Count > 0)
            {
                List<int> IdToSelect = new List<int>();
                foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                {
                    IdToSelect.Add(Convert.ToInt32(DataRow.Cells["ORIGINAL_POLYGON_ID"].Value));
                }

                if (IdToSelect.Count > 0)
                {
                    ObjectIdCollection ObjectIds = AcFunctions.GetObjectsByXDataValue(IdToSelect, 0);
                    if (ObjectIds.Count > 0)
                    {
                        AcFunctions.HighLightEntities(true, ObjectIds);
                        if (BtZoomToSelection.Checked)
                            AcFunctions.ZoomToObjects(ObjectIds);
                        if (BtRemarkPolygons.Checked)
                            AcFunctions.AddHatch(ObjectIds,
                                                 Teigha.DatabaseServices.HatchStyle.Normal,
                                                 HatchPatternType.PreDefined,
                                                 "SOLID",
                                                 false,
                                                 HatchLoopTypes.Outermost,
                                                 5, true, 0, 1, 1, null, true, true,
                                                 AppModule.AppSettings.RemarkLayer);

                    }
                }
            }
            // EnableButtons runs on every selection change. That is what enables BtEditPolygon
            // only while exactly one row is selected.
            EnableButtons();
        }

        /// <summary>
        /// Highlights the drawing entities referenced by the selected GeomError items, using the
        /// same zoom and hatch toggles as the polygon grid. Each error is checked first. A Null
        /// ObjectId, or an entity reported as erased, brings up a warning box, and only the
        /// remaining ids are highlighted.
        /// </summary>
        private void ShowSelectedErrors()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            AppModule.PrepareLayers();
            AcFunctions.ClearHighLights();
            AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);
            if (LstErrorsDetected.SelectedItems.Count > 0)
            {
                ObjectIdCollection ObjectIds = new ObjectIdCollection();
                foreach (GeomError geomError in LstErrorsDetected.SelectedItems)
                {
                    // A Null ObjectId cannot be highlighted. The message asks the user to check
                    // that the issues belong to this drawing or to reload the list.
                    if (geomError.ObjErrorId != ObjectId.Null)
                    {
                        // EntityIsErased returns a nullable bool, and a null result is treated the
                        // same as true. The warning names the error's stored handle.
                        if (AcFunctions.EntityIsErased(geomError.ObjErrorId) == null || AcFunctions.EntityIsErased(geomError.ObjErrorId) == true)
                            MessageBox.Show(AppModule.Translate("OBJECT_MISSING_OR_DELETED", "The object is missing or was deleted from the current drawing") + ": " + geomError.Handle, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            ObjectIds.Add(geomError.ObjErrorId);
                    }
                    else
                    {
                        MessageBox.Show(AppModule.Translate("INVALID_OBJECTID", "Invalid ObjectId") + System.Environment.NewLine + AppModule.Translate("RELOAD_LIST_ISSUES", "Check that the issues are for the current file, and if so, perhaps you should reload the list."), "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                if (ObjectIds.Count > 0)
                {
                    AcFunctions.HighLightEntities(true, ObjectIds);
                    if (BtZoomToSelection.Checked)
                        AcFunctions.ZoomToObjects(ObjectIds);
                    if (BtRemarkPolygons.Checked)
                        AcFunctions.AddHatch(ObjectIds,
                                             Teigha.DatabaseServices.HatchStyle.Normal,
                                             HatchPatternType.PreDefined,
                                             "SOLID",
                                             false,
                                             HatchLoopTypes.Outermost,
                                             5, true, 0, 1, 1, null, true, true,
                                             AppModule.AppSettings.RemarkLayer);
                }
            }
        }

        /// <summary>
        /// Set/get label for a plyline
        /// </summary>
        /// <param name="defaultValue">Current label of the polygon</param>
        /// <returns>the new label</returns>
        private string SetLabelValue(string defaultValue)
        {
            try
            {
                // Loops until the user cancels, keeps the current label, or enters a label that no
                // stored polygon uses. Each refused entry prints a message and asks again.
                while (true)
                {
                    bool useDefault = false;
                    string dVal = string.Empty;
                    // useDefault is true only when there is a current label to pass to the prompt
                    // as its default value.
                    if (string.IsNullOrEmpty(defaultValue))
                    {
                        useDefault = false;
                        dVal = "";
                    }
                    else
                    {
                        useDefault = true;
                        dVal = defaultValue;
                    }

                    string ReceivedStr = AcFunctions.GetStringFromUser(AppModule.Translate("SET_TEXT_FOR_LABEL", "Set text for label"),
                                                                       false, useDefault, dVal);
                    // A null reply means the prompt was cancelled, and the caller then abandons
                    // the edit.
                    if (ReceivedStr is null)
                        return null;
                    else
                    {
                        // Blank or whitespace-only text is refused and the prompt repeats.
                        if (string.IsNullOrWhiteSpace(ReceivedStr))
                        {
                            AcFunctions.PrompMsg(AppModule.Translate("INVALID_STRING", "The entered text is invalid"));
                        }
                        else
                        {
                            // A reply equal to the current label is returned without the
                            // uniqueness query. For example, with current label P-12, replying
                            // P-12 returns P-12, while replying P-13 when P-13 is already stored
                            // prints the exists message and asks again.
                            if (ReceivedStr != defaultValue)
                            {
                                int Records = 0;
                                string sErro = "";
                                string SqlText = "SELECT * FROM ORIGINAL_POLYGONS WHERE LABEL_STRING = '" + ReceivedStr.Replace("'", "''") + "'";
                                SQLiteDataReader SqlRead = AppModule.db.GetReader(SqlText, ref Records, ref sErro);
                                // A query error is shown, and the loop prompts again instead of
                                // accepting the label.
                                if (Records == -1)
                                {
                                    AcFunctions.PrompMsg("Error: " + sErro, false, false);
                                }
                                else
                                {
                                    // The reader is closed before the decision. A label with no
                                    // matching row is accepted.
                                    SqlRead.Close();
                                    if (Records == 0)
                                        return ReceivedStr;

                                    AcFunctions.PrompMsg(AppModule.Translate("LABEL_EXIST_IN_SYSTEM", "The tag already exists in the system"));
                                }
                            }
                            else
                            {
                                return defaultValue;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is treated like a cancel: the message is shown and null is
                // returned.
                AcFunctions.PrompMsg("Error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns a boxed Point3d, or null when the user cancels or presses Enter, so callers can
        /// tell that from a point. Repeats until the picked point lies inside the polyline plId.
        /// </summary>
        private object SetPointForLabel(ObjectId plId)
        {
            try
            {
                while (true)
                {
                    object oRes = AcFunctions.GetPointObj(AppModule.Translate("SET_POSITION_FOR_LABEL", "Set position for label into the polygon"), false, false, new Point3d());
                    if (oRes is null)
                        return null;
                    Point3d Pts = (Point3d)oRes;
                    // The check uses the polyline the user picked, not the stored outline. A point
                    // outside it is refused with a message and another pick is requested.
                    if (!AcFunctions.IsPointInside(plId, Pts))
                    {
                        AcFunctions.PrompMsg(AppModule.Translate("POINT_NOT_IN_POLYGON", "The received point does not appear to be inside the polygon"));
                    }
                    else
                        return Pts;
                }
            }
            catch (System.Exception ex)
            {
                // An exception returns null, so the caller abandons the edit exactly as it does on
                // cancel.
                AcFunctions.PrompMsg("Error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Replaces a stored polygon's outline, label and label position with those of a polyline
        /// the user picks in the drawing. Exactly one row must be selected. After the zoom, the
        /// user picks a polyline, then a label through SetLabelValue, then a label point inside the
        /// polyline through SetPointForLabel. Cancelling any of these prompts leaves the database
        /// unchanged.
        /// </summary>
        private void EditSelectedPolygon()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            if (DtPolygons.SelectedRows.Count != 1)
                return;

            try
            {
                // Old highlights and remark hatches are removed, so the zoomed view shows the
                // drawing without them.
                AcFunctions.ClearHighLights();
                AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);

                DataGridViewRow DataRow = DtPolygons.SelectedRows[0];
                List<int> IdToSelect = new List<int>() { Convert.ToInt32(DataRow.Cells["ORIGINAL_POLYGON_ID"].Value) };
                ObjectIdCollection ObjectIds = AcFunctions.GetObjectsByXDataValue(IdToSelect, 0);
                // If the polygon is drawn, the view zooms to its entities. Otherwise it centres on
                // the stored label position with a radius of 50 drawing units.
                if (ObjectIds != null && ObjectIds.Count > 0)
                {
                    AcFunctions.ZoomToObjects(ObjectIds);
                }
                else
                {
                    Point3d Pts = new Point3d(Convert.ToDouble(DataRow.Cells["LABEL_X"].Value),
                                              Convert.ToDouble(DataRow.Cells["LABEL_Y"].Value),
                                              Convert.ToDouble(DataRow.Cells["LABEL_Z"].Value));
                    AcFunctions.ZoomToCenterAndRadius(Pts, 50);
                }

                string Label_String = DataRow.Cells["LABEL_STRING"].Value.ToString();

                // Only Polyline entities are accepted. Any id other than Null means one was
                // picked.
                ObjectId plId = AcFunctions.GetEntity(AppModule.Translate("SELECT_PLINE_TO_EDIT", "Select polyline to edit"),
                                                      AppModule.Translate("OBJECT_NOT_IS_PLINE", "The selected object no is a polyline"),
                                                      typeof(Teigha.DatabaseServices.Polyline));
                if (plId != ObjectId.Null)
                {
                    // Area, length, vertices and bulges for the update are all taken from this
                    // picked entity.
                    AcEntity PlineEdit = AcFunctions.GetEntityFromObjectId(plId);

                    string newLabel = SetLabelValue(Label_String);
                    if (newLabel is null)
                        return;

                    object oPoint = SetPointForLabel(plId);
                    if (oPoint is null)
                        return;
                    Point3d tPts = (Point3d)oPoint;

                    List<String> Script = new List<string>();
                    // One script updates the polygon row, deletes all its vertex rows and inserts
                    // the picked polyline's vertices under the same ID, so the polygon keeps its
                    // ID. AREA and PERIMETER come from the picked polyline. Numbers use the same
                    // comma-to-period conversion as the other inserts.
                    Script.Add("UPDATE ORIGINAL_POLYGONS SET LABEL_STRING = '" + newLabel.Replace("'", "''") + "', " +
                        "LABEL_X = " + tPts.X.ToString().Replace(",", ".") + ", " +
                        "LABEL_Y = " + tPts.Y.ToString().Replace(",", ".") + ", " +
                        "LABEL_Z = " + tPts.Z.ToString().Replace(",", ".") + ", " +
                        "AREA = " + PlineEdit.Area.ToString().Replace(",", ".") + ", " +
                        "PERIMETER = " + PlineEdit.Lenght.ToString().Replace(",", ".") + " " +
                        "WHERE ORIGINAL_POLYGON_ID = " + IdToSelect[0].ToString());
                    Script.Add("DELETE FROM ORIGINAL_POLYGONS_VERTEX WHERE ORIGINAL_POLYGON_ID = " + IdToSelect[0].ToString());
                    for (int k = 0; k < PlineEdit.Vertex.Count; k++)
                    {
                        Script.Add("INSERT INTO ORIGINAL_POLYGONS_VERTEX (ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" +
                            IdToSelect[0].ToString() + ", " +
                            PlineEdit.Vertex[k].X.ToString().Replace(",", ".") + ", " +
                            PlineEdit.Vertex[k].Y.ToString().Replace(",", ".") + ", " +
                            PlineEdit.Vertex[k].Z.ToString().Replace(",", ".") + ", " +
                            PlineEdit.Bulges[k].ToString().Replace(",", ".") + ", " +
                            k.ToString() + ") ");
                    }
                    string sErro = string.Empty;
                    if (AppModule.db.ExecuteSQL(Script.ToArray(), ref sErro))
                    {
                        // Grid cells change only after the database accepts the script. If the
                        // script fails, both the row and the table keep their old values.
                        DataRow.Cells["LABEL_STRING"].Value = newLabel;
                        DataRow.Cells["LABEL_X"].Value = tPts.X;
                        DataRow.Cells["LABEL_Y"].Value = tPts.Y;
                        DataRow.Cells["LABEL_Z"].Value = tPts.Z;
                        DataRow.Cells["AREA"].Value = PlineEdit.Area;
                        DataRow.Cells["PERIMETER"].Value = PlineEdit.Lenght;
                        // itIs records whether the picked polyline is one of the entities already
                        // drawn for this polygon. RemoveEntities erases those. A pick that was
                        // some other polyline is erased separately, so in either case the pick
                        // does not stay next to the redrawn copy.
                        bool itIs = false;
                        foreach (ObjectId Id in ObjectIds)
                        {
                            if (Id.Equals(plId))
                            {
                                itIs = true;
                                break;
                            }
                        }
                        AcFunctions.RemoveEntities(ObjectIds);
                        if (!itIs)
                            AcFunctions.RemoveEntity(plId);

                        // The edited row is still the only selected row, so DrawSelectedPolygons
                        // redraws just this polygon from the newly stored vertices.
                        DrawSelectedPolygons();
                        lblMsg.Text = AppModule.Translate("POLYGON_DATA_UPDATED", "Poligon data updated");
                    }
                    else
                    {
                        lblMsg.Text = AppModule.Translate("ERRORS_UPDATING", "Errors occurred updating polygon data");
                        AcFunctions.PrompMsg("Error: " + sErro);
                    }
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                // This prompt runs on every exit, including the early returns after a cancelled
                // label or point.
                AcFunctions.PrompMsg(AppModule.Translate("PROCESS_ENDED", "Process endend"));
            }
        }

        /// <summary>
        /// Finds overlaps among the selected polygons. Each one is drawn from the database as a
        /// temporary polyline on TempLayer. Every pair is then turned into regions and intersected,
        /// and each outline of an intersection is moved to InterferencesLayer and listed as a
        /// GeomError with ErrType 1. TempLayer is reset at the end, so only the intersection
        /// outlines stay in the drawing.
        /// </summary>
        private void GetInterferences()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            if (DtPolygons.SelectedRows.Count == 0)
                return;

            // The error list is replaced by the overlaps found in this run.
            LstErrorsDetected.Items.Clear();

            try
            {
                ObjectIdCollection IdsDrawed = new ObjectIdCollection();

                AppModule.PrepareLayers();
                // TempLayer is reset before drawing, so temporary entities from earlier runs are
                // cleared away.
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);

                string ToDo = AppModule.Translate("DRAWING", "Drawing") + " " + DtPolygons.SelectedRows.Count.ToString() + " " + AppModule.Translate("ROWS", "rows");
                int Records = 0;
                string sErro = string.Empty;

                progressBar1.Minimum = 0;
                progressBar1.Maximum = DtPolygons.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                foreach (DataGridViewRow DataRow in DtPolygons.SelectedRows)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                        Application.DoEvents();
                    }

                    Point2dCollection Points2d = new Point2dCollection();
                    List<double> PointsBulge = new List<double>();
                    string SqlText = "SELECT VERTEX_ID, ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST FROM ORIGINAL_POLYGONS_VERTEX WHERE ORIGINAL_POLYGON_ID = " + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString() + " ORDER BY ORDER_LIST";
                    SQLiteDataReader SqlRead = AppModule.db.GetReader(SqlText, ref Records, ref sErro);
                    // A failed or empty vertex query returns from the whole method. Temporary
                    // polylines drawn up to that point stay on TempLayer, and the finally block
                    // hides the bar.
                    if (Records == -1)
                    {
                        lblMsg.Text = sErro;
                        return;
                    }
                    if (Records == 0)
                        return;

                    while (SqlRead.Read())
                    {
                        Points2d.Add(new Point2d(Convert.ToDouble(SqlRead["X"]), Convert.ToDouble(SqlRead["Y"])));
                        PointsBulge.Add(Convert.ToDouble(SqlRead["BULGE"]));
                    }

                    // Polygons with fewer than three stored vertices are not drawn and take no
                    // part in the comparison.
                    if (Points2d.Count > 2)
                    {
                        ObjectIdCollection IdsToColor = new ObjectIdCollection();
                        ObjectId IdPline = AcFunctions.AddPolyline(Points2d, PointsBulge, true, true, AppModule.AppSettings.TempLayer);
                        IdsToColor.Add(IdPline);
                        List<TypedValue> ListData = new List<TypedValue>
                        {
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "ID=" + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString()),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "LABEL=" + DataRow.Cells["LABEL_STRING"].Value.ToString()),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, "THEME=0")
                        };
                        // The temporary polylines get the same ID, LABEL and THEME xdata as the
                        // ones DrawSelectedPolygons creates.
                        AcFunctions.SetXData(AppModule.AppName, IdsToColor, ListData);
                        IdsDrawed.Add(IdPline);
                    }
                }

                lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + " " + IdsDrawed.Count + " " +
                              AppModule.Translate("POLYGONS", "Polygons") + "...";
                progressBar1.Minimum = 0;
                progressBar1.Maximum = IdsDrawed.Count;
                progressBar1.Value = 0;
                ObjectIdCollection IdsToTrim = new ObjectIdCollection();
                // The outer loop moves the bar once per polygon. The inner loop starts at i + 1,
                // so each pair is tested once; with 4 polygons that is 3 + 2 + 1 = 6 pairs.
                for (int i = 0; i < IdsDrawed.Count; i++)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                    {
                        progressBar1.Value += 1;
                        Application.DoEvents();
                    }
                    for (int j = i + 1; j < IdsDrawed.Count; j++)
                    {
                        // Regions are created for each pair and placed on TempLayer. If the first
                        // polygon gives no region, the pair is skipped.
                        ObjectId PlineRegion1 = AcFunctions.PolylineToRegion(IdsDrawed[i]);
                        if (PlineRegion1 == ObjectId.Null)
                            continue;

                        AcFunctions.SetObjLayer(AppModule.AppSettings.TempLayer, PlineRegion1, out sErro);
                        ObjectId PlineRegion2 = AcFunctions.PolylineToRegion(IdsDrawed[j]);
                        AcFunctions.SetObjLayer(AppModule.AppSettings.TempLayer, PlineRegion2, out sErro);

                        ObjectId RegionIntersection = AcFunctions.RegionIntersect(PlineRegion1, PlineRegion2);

                        // No intersection means the pair does not overlap, and the next pair is
                        // tried.
                        if (RegionIntersection == ObjectId.Null)
                            continue;

                        // One intersection can give several outlines. Each one is kept for the
                        // error list and moved to InterferencesLayer, so it is not removed by the
                        // final TempLayer reset.
                        ObjectIdCollection PlinesToMove = AcFunctions.GetPlinesFromRegion(RegionIntersection);
                        if (PlinesToMove != null && PlinesToMove.Count > 0)
                        {
                            foreach (ObjectId plineId in PlinesToMove)
                            {
                                IdsToTrim.Add(plineId);

                                AcFunctions.SetObjLayer(AppModule.AppSettings.InterferencesLayer, plineId, out sErro);
                            }
                        }
                        // Both regions of the pair are erased once the intersection has been
                        // taken.
                        AcFunctions.RemoveEntity(PlineRegion2);
                        AcFunctions.RemoveEntity(PlineRegion1);
                    }
                }

                if (IdsToTrim.Count > 0)
                {
                    // Each outline's area is added to the message and its vertices to the error,
                    // so DrawIssues can draw it again later.
                    foreach (ObjectId polyID in IdsToTrim)
                    {
                        AcEntity polyEnt = AcFunctions.GetEntityFromObjectId(polyID);
                        if (polyEnt != null)
                        {
                            GeomError geomError = new GeomError(polyID,
                                                        AppModule.Translate("INTERSECTION_LOCATED", "Intersection located ") +
                                                        ". Area: " + polyEnt.Area.ToString(),
                                                        "");
                            geomError.ErrType = 1;

                            for (int i = 0; i < polyEnt.Vertex.Count; i++)
                            {
                                geomError.AddErrPoint(polyEnt.Vertex[i].X,
                                                polyEnt.Vertex[i].Y,
                                                polyEnt.Vertex[i].Z,
                                                polyEnt.Bulges[i]);
                            }
                            LstErrorsDetected.Items.Add(geomError);
                        }
                    }
                }

                EnableButtons();
                // Resetting TempLayer removes the temporary polylines and any regions still on it.
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Writes every grid row, not only the selected ones, to a new .xlsx workbook with a
        /// polygon sheet and a vertex sheet, reading the vertices from the database. The layout
        /// matches what ImportFromExcel reads: headers in row 1, data from row 2, polygon fields in
        /// columns 1 to 7, and each vertex row holding its polygon ID in column 2. Rows hidden by
        /// the label filter are not in the grid, so they are not exported.
        /// </summary>
        private void ExportToExcel()
        {
            // There is nothing to export without a project or with an empty grid.
            if (AppModule.CurrentPlgProject == null || DtPolygons.Rows.Count == 0)
                return;

            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = AppModule.Translate("EXPORT_POLYGONS_TO_EXCEL", "Export all poligons to Mirosoft Excel");
                dialog.Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx");
                dialog.FileName = "";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    XlsWorkBook Excel = new XlsWorkBook();
                    Excel.AddWorkSheet("Polygons");
                    Excel.AddWorkSheet("Vertex");
                    int row = 1;
                    int rowV = 1;
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 1, "ORIGINAL_POLYGON_ID");
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 2, "LABEL_STRING");
                    // The label column is typed as text, so labels made of digits are kept as text
                    // and not turned into numbers.
                    Excel.SetColumnType(AppModule.SheetPolygName, 2, ClosedXML.Excel.XLDataType.Text);
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 3, "LABEL_X");
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 4, "LABEL_Y");
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 5, "LABEL_Z");
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 6, "AREA");
                    Excel.SetCellValue(AppModule.SheetPolygName, 1, 7, "PERIMETER");

                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 1, "VERTEX_ID");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 2, "ORIGINAL_POLYGON_ID");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 3, "X");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 4, "Y");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 5, "Z");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 6, "BULGE");
                    Excel.SetCellValue(AppModule.SheetVertexName, 1, 7, "ORDER_LIST");
                    Excel.GetWorkSheet(AppModule.SheetPolygName).SetAutoFilter(true);
                    Excel.GetWorkSheet(AppModule.SheetVertexName).SetAutoFilter(true);

                    int Records = 0;
                    string sErro = string.Empty;
                    lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + " " + DtPolygons.Rows.Count + " " +
                                  AppModule.Translate("ROWS", "Rows");

                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = DtPolygons.Rows.Count;
                    progressBar1.Value = 0;
                    progressBar1.Visible = true;
                    // The bar counts grid rows, so it matches the loop one step per row.
                    foreach (DataGridViewRow DataRow in DtPolygons.Rows)
                    {
                        if (progressBar1.Value < progressBar1.Maximum)
                        {
                            progressBar1.Value += 1;
                            Application.DoEvents();
                        }
                        string SqlText = "SELECT VERTEX_ID, ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST FROM ORIGINAL_POLYGONS_VERTEX WHERE ORIGINAL_POLYGON_ID = " + DataRow.Cells["ORIGINAL_POLYGON_ID"].Value.ToString() + " ORDER BY ORDER_LIST";
                        SQLiteDataReader SqlRead = AppModule.db.GetReader(SqlText, ref Records, ref sErro);
                        if (Records == -1)
                        {
                            lblMsg.Text = sErro;
                            return;
                        }
                        // Polygons with no stored vertices are skipped, so they appear on neither
                        // sheet.
                        if (Records == 0)
                            continue;

                        // row and rowV count the rows written to each sheet separately. Both start
                        // at the header row 1 and are incremented before writing, so data begins
                        // in row 2.
                        row++;
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 1, DataRow.Cells["ORIGINAL_POLYGON_ID"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 2, DataRow.Cells["LABEL_STRING"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 3, DataRow.Cells["LABEL_X"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 4, DataRow.Cells["LABEL_Y"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 5, DataRow.Cells["LABEL_Z"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 6, DataRow.Cells["AREA"].Value);
                        Excel.SetCellValue(AppModule.SheetPolygName, row, 7, DataRow.Cells["PERIMETER"].Value);

                        while (SqlRead.Read())
                        {
                            rowV++;
                            // Vertex rows follow ORDER_LIST and stay grouped by polygon.
                            // ImportFromExcel depends on that grouping when it collects a run of
                            // rows with the same polygon ID.
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 1, Convert.ToInt32(SqlRead["VERTEX_ID"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 2, Convert.ToInt32(SqlRead["ORIGINAL_POLYGON_ID"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 3, Convert.ToDouble(SqlRead["X"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 4, Convert.ToDouble(SqlRead["Y"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 5, Convert.ToDouble(SqlRead["Z"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 6, Convert.ToDouble(SqlRead["BULGE"]));
                            Excel.SetCellValue(AppModule.SheetVertexName, rowV, 7, Convert.ToInt32(SqlRead["ORDER_LIST"]));
                        }
                    }
                    // The workbook is saved only after every row is written. A failed vertex query
                    // returns before this point, so no file is produced.
                    Excel.XlsSave(dialog.FileName);
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }

        }

        /// <summary>
        /// Reads polygons and vertices from a workbook laid out as ExportToExcel writes it. Each
        /// polygon is inserted under a new ID from GetMaxFromTable, not the ID in the sheet, which
        /// only links a polygon row to its vertex rows. A polygon and its vertices go to the
        /// database in one script. The grid is not reloaded here, so BtReloadData is needed to show
        /// the imported rows.
        /// </summary>
        private void ImportFromExcel()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Title = AppModule.Translate("LOAD_POLYGONS_FROM_EXCEL", "Load polygons from Microsoft Excel");
                dialog.Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx");
                dialog.FileName = "";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    XlsWorkBook Excel = new XlsWorkBook(dialog.FileName);
                    int processed = 0;
                    int ind = 1;
                    // ind walks the polygon sheet from row 2. The first row whose column 1 is null
                    // or empty ends the import, and processed then counts one past the rows
                    // handled.
                    while (true)
                    {
                        List<string> Script = new List<string>();
                        string sErro = string.Empty;
                        ind++;
                        processed++;
                        if (Excel.GetCellValue(AppModule.SheetPolygName, ind, 1) is null)
                            break;
                        if (string.IsNullOrEmpty(Excel.GetCellValue(AppModule.SheetPolygName, ind, 1).ToString()))
                            break;

                        lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + " " + AppModule.Translate("ROW", "Row") + " " + processed.ToString();
                        // A non-positive Id skips this polygon row with an error message and moves
                        // on to the next row.
                        int Id = AppModule.db.GetMaxFromTable("ORIGINAL_POLYGONS", "ORIGINAL_POLYGON_ID", true, ref sErro);
                        if (Id <= 0)
                        {
                            AcFunctions.PrompMsg("Error: " + sErro);
                            continue;
                        }

                        // This is the ID as written in the sheet. It is used only to match vertex
                        // rows below.
                        int ORIGINAL_POLYGON_ID = Convert.ToInt32(Excel.GetCellValue(AppModule.SheetPolygName, ind, 1));
                        string LABEL_STRING = Convert.ToString(Excel.GetCellValue(AppModule.SheetPolygName, ind, 2));
                        double LABEL_X = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetPolygName, ind, 3));
                        double LABEL_Y = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetPolygName, ind, 4));
                        double LABEL_Z = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetPolygName, ind, 5));
                        double AREA = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetPolygName, ind, 6));
                        double PERIMETER = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetPolygName, ind, 7));
                        // The polygon row is inserted under the new Id. Its label has single
                        // quotes doubled, and its numbers are converted comma to period.
                        Script.Add("INSERT INTO ORIGINAL_POLYGONS (ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER) VALUES (" +
                                        Id.ToString() + ", '" + LABEL_STRING.Replace("'", "''") + "', " +
                                         LABEL_X.ToString().Replace(",", ".") + ", " +
                                         LABEL_Y.ToString().Replace(",", ".") + ", " +
                                         LABEL_Z.ToString().Replace(",", ".") + ", " +
                                         AREA.ToString().Replace(",", ".") + ", " +
                                         PERIMETER.ToString().Replace(",", ".") + ")");

                        // The vertex sheet is scanned from row 2 again for every polygon. Rows
                        // whose column 2 holds a different ID are passed over. The first run of
                        // consecutive rows with the matching ID is collected, and the run ends at
                        // the next non-matching row. For example, for sheet ID 5 with matching
                        // rows 8 to 11, rows 2 to 7 are passed over, rows 8 to 11 add four vertex
                        // inserts, and row 12 ends the run.
                        int rowV = 1;
                        while (true)
                        {
                            rowV++;
                            if (Excel.GetCellValue(AppModule.SheetVertexName, rowV, 1) is null)
                                break;
                            if (string.IsNullOrEmpty(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 1).ToString()))
                                break;
                            while (Excel.GetCellValue(AppModule.SheetVertexName, rowV, 2) != null)
                            {
                                if (string.IsNullOrEmpty(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 1).ToString()))
                                    break;
                                // A different polygon ID ends the inner collection. The outer loop
                                // then either executes the script or keeps scanning, depending on
                                // whether any vertex was collected.
                                if (Convert.ToInt32(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 2)) != ORIGINAL_POLYGON_ID)
                                    break;
                                double X = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 3));
                                double Y = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 4));
                                double Z = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 5));
                                double BULGE = Convert.ToDouble(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 6));
                                int ORDER_LIST = Convert.ToInt32(Excel.GetCellValue(AppModule.SheetVertexName, rowV, 7));

                                // Vertices are inserted under the new Id, and ORDER_LIST is copied
                                // from the sheet, so their stored order is kept.
                                Script.Add("INSERT INTO ORIGINAL_POLYGONS_VERTEX (ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" +
                                        Id.ToString() + ", " +
                                         X.ToString().Replace(",", ".") + ", " +
                                         Y.ToString().Replace(",", ".") + ", " +
                                         Z.ToString().Replace(",", ".") + ", " +
                                         BULGE.ToString().Replace(",", ".") + ", " +
                                         ORDER_LIST.ToString() + ")");
                                rowV++;
                            }
                            // Script holds more than the polygon insert only after a matching run
                            // has been found. It is then executed once and the scan ends. If no
                            // vertex row matches, the scan reaches an empty row and the polygon is
                            // not inserted at all.
                            if (Script.Count > 1)
                            {
                                if (!AppModule.db.ExecuteSQL(Script.ToArray(), ref sErro))
                                {
                                    // A failed script is reported, and the import continues with
                                    // the next polygon row.
                                    AcFunctions.PrompMsg("Error: " + sErro);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                // The command-line prompt is given an empty message after the import ends.
                AcFunctions.PrompMsg("");
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Writes every GeomError in the list, selected or not, to a .iss file as indented JSON
        /// through Newtonsoft.Json. LoadFileIssues reads the same format back. Nothing happens
        /// without a project or with an empty list.
        /// </summary>
        private void SaveFileIssues()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            if (LstErrorsDetected.Items.Count == 0)
                return;

            try
            {
                SaveFileDialog sfDialog = new SaveFileDialog();
                sfDialog.Title = AppModule.Translate("SAVE_FILE_ISSUES", "Save issues in file");
                sfDialog.Filter = AppModule.Translate("ISSUES_FILTER", "Issue files (*.iss)|*.iss");
                sfDialog.FileName = "";
                if (sfDialog.ShowDialog() == DialogResult.OK)
                {
                    // The ListBox items are copied into a typed List<GeomError>, so the JSON is an
                    // array of error objects that deserializes back into List<GeomError>.
                    List<GeomError> geomErrors = new List<GeomError>();
                    foreach (GeomError geomErr in LstErrorsDetected.Items)
                    {
                        geomErrors.Add(geomErr);
                    }

                    string jsonString = JsonConvert.SerializeObject(geomErrors, Formatting.Indented);
                    File.WriteAllText(sfDialog.FileName, jsonString);
                    AcFunctions.PrompMsg(AppModule.Translate("FILE_SAVED", "File saved") + ": " + Path.GetFileName(sfDialog.FileName));
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Replaces the error list with the issues stored in a .iss file. An ObjectId is valid only
        /// within one session, so each issue's ObjErrorId is rebuilt from its stored Handle in the
        /// current drawing. ShowSelectedErrors later warns about issues that do not resolve to a
        /// live entity.
        /// </summary>
        private void LoadFileIssues()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            try
            {
                OpenFileDialog ofDialog = new OpenFileDialog();
                ofDialog.Title = AppModule.Translate("LOAD_FILE_ISSUES", "Save issues in file"); ;
                ofDialog.Filter = AppModule.Translate("ISSUES_FILTER", "Issue files (*.iss)|*.iss"); ;
                ofDialog.FileName = "";
                if (ofDialog.ShowDialog() == DialogResult.OK)
                {
                    // The list is cleared as soon as a file is chosen and before it is read, so a
                    // file that fails to load leaves the list empty.
                    LstErrorsDetected.Items.Clear();
                    string jsonString = File.ReadAllText(ofDialog.FileName);
                    List<GeomError> issues = JsonConvert.DeserializeObject<List<GeomError>>(jsonString);

                    // DeserializeObject returns null for content such as an empty file, and that
                    // case shows an error box.
                    if (issues != null)
                    {
                        foreach (GeomError issue in issues)
                        {
                            issue.ObjErrorId = AcFunctions.HandleToObjectId(issue.Handle);
                            LstErrorsDetected.Items.Add(issue);
                        }
                        AcFunctions.PrompMsg(AppModule.Translate("FILE_LOADED", "File loaded") + ": " + Path.GetFileName(ofDialog.FileName));
                    }
                    else
                    {
                        MessageBox.Show(AppModule.Translate("ERROR_READING_FILE", "Error reading file.") + ofDialog.FileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
                // EnableButtons runs in the finally block, so the error-list buttons match the new
                // contents on every exit.
                EnableButtons();
            }
        }

        /// <summary>
        /// Draws one polyline per listed error from the points stored in it, then points each error
        /// at its new polyline by updating ObjErrorId and Handle. Overlap errors (ErrType 1) go on
        /// InterferencesLayer and all others on TempLayer. Because the errors now refer to these
        /// copies, ShowSelectedErrors highlights them, and a later save stores their handles.
        /// </summary>
        private void DrawIssues()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            try
            {
                AppModule.PrepareLayers();
                // InterferencesLayer and TempLayer are cleared first, so repeated clicks do not pile
                // up copies. This also removes intersection outlines left by GetInterferences.
                AcFunctions.ResetLayer(AppModule.AppSettings.InterferencesLayer);
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);

                for (int i = 0; i < LstErrorsDetected.Items.Count; i++)
                {
                    // The as cast yields null for any item that is not a GeomError, and such items
                    // are skipped.
                    GeomError geomError = LstErrorsDetected.Items[i] as GeomError;
                    if (geomError != null)
                    {
                        Point3dCollection pts = new Point3dCollection();
                        List<double> ptsBulge = new List<double>();
                        foreach (GeomError.ErrPoint errPoint in geomError.ErrPoints)
                        {
                            pts.Add(new Point3d(errPoint.X, errPoint.Y, errPoint.Z));
                            ptsBulge.Add(errPoint.Bulge);
                        }
                        string layerN = AppModule.AppSettings.TempLayer;
                        // Only ErrType 1 goes to InterferencesLayer, which GetInterferences also
                        // uses for its intersection outlines.
                        if (geomError.ErrType == 1)
                            layerN = AppModule.AppSettings.InterferencesLayer;
                        ObjectId IdPline = AcFunctions.AddPolyline(pts, ptsBulge, true, true, layerN);

                        // A Null id from AddPolyline leaves the error pointing at its earlier
                        // entity.
                        if (IdPline != ObjectId.Null)
                        {
                            geomError.ObjErrorId = IdPline;
                            geomError.Handle = IdPline.Handle.ToString();
                            // Writing the item back into Items[i] makes the ListBox refresh that
                            // entry.
                            LstErrorsDetected.Items[i] = geomError;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Selects grid rows from a selection made in the drawing. For each picked entity with
        /// EntityName POLYGON, the first row whose ORIGINAL_POLYGON_ID equals the entity's
        /// DatabaseId is selected. Each row that becomes selected raises the grid's
        /// SelectionChanged event, so highlights and buttons follow as rows are added.
        /// </summary>
        private void SelectFromDrawing()
        {
            if (AppModule.CurrentPlgProject == null)
                return;
            try
            {
                // The previous selection is cleared before the prompt, so only the picked polygons
                // end up selected, and the grid is left with no selection if the pick is
                // cancelled.
                DtPolygons.ClearSelection();
                ObjectIdCollection ObjSelected = AcFunctions.GetInScreen(AppModule.Translate("SELECT_POLYGONS", "Select polygons"), true, true, true, false);
                if (ObjSelected == null)
                    return;

                string sErro = string.Empty;
                List<AcEntity> Polygons = new List<AcEntity>();

                progressBar1.Minimum = 0;
                progressBar1.Maximum = ObjSelected.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;
                foreach (ObjectId ObjId in ObjSelected)
                {
                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value += 1;
                    Application.DoEvents();
                    AcEntity Ent = AcFunctions.GetEntityFromObjectId(ObjId);
                    if (Ent is null)
                        continue;
                    if (Ent.EntityName == "POLYGON")
                    {
                        // The grid is scanned row by row for each entity, so n picked polygons
                        // against m rows take up to n × m comparisons.
                        for (int i = 0; i < DtPolygons.Rows.Count; i++)
                        {
                            if (Convert.ToInt32(DtPolygons.Rows[i].Cells["ORIGINAL_POLYGON_ID"].Value) == Ent.DatabaseId)
                            {
                                DtPolygons.Rows[i].Selected = true;
                                break;
                            }
                        }
                    }
                }

                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
            }
            catch (System.Exception ex)
            {
                AcFunctions.PrompMsg(ex.Message);
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED_WITH_ERRORS", "Process ended with errors");
            }
            finally
            {
                progressBar1.Visible = false;
            }
        }

        #endregion "Methods"

        #region "Events"

        /// <summary>
        /// Texts are set before the list loads. LoadPolygonList ends with EnableButtons, so the
        /// toolbar state is correct on first display.
        /// </summary>
        private void CtrlOriginalGeometry_Load(object sender, EventArgs e)
        {
            LoadTranslations();
            LoadPolygonList();
        }

        private void BtShowSelectedPolygons_Click(object sender, EventArgs e)
        {
            DrawSelectedPolygons();
        }

        private void BtReloadData_Click(object sender, EventArgs e)
        {
            LoadPolygonList();
        }

        private void BtLoadOriginalGeometry_Click(object sender, EventArgs e)
        {
            LoadOriginalGeometry();
        }

        /// <summary>
        /// Clears only the list. Polylines drawn by DrawIssues stay in the drawing.
        /// </summary>
        private void BtClearListErrors_Click(object sender, EventArgs e)
        {
            LstErrorsDetected.Items.Clear();
            EnableButtons();
        }

        private void BtClearPolygons_Click(object sender, EventArgs e)
        {
            ClearPolygons();
        }

        /// <summary>
        /// This button draws all listed errors through DrawIssues. Highlighting the selected errors
        /// is done by the list's selection event.
        /// </summary>
        private void BtShowError_Click(object sender, EventArgs e)
        {
            DrawIssues();
        }

        /// <summary>
        /// Ignored during LoadPolygonList, where Rows.Clear and Rows.Add would otherwise run the
        /// highlight work for each change.
        /// </summary>
        private void DtPolygons_SelectionChanged(object sender, EventArgs e)
        {
            if (Loading)
                return;
            SelectionPolygonChanged();
        }

        private void BtUndrawSelectedPolygons_Click(object sender, EventArgs e)
        {
            UndrawSelectedPolygons();
        }

        private void BtEditPolygon_Click(object sender, EventArgs e)
        {
            EditSelectedPolygon();
        }

        /// <summary>
        /// Every selection change in the error list highlights the chosen errors immediately.
        /// </summary>
        private void LstErrorsDetected_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedErrors();
        }

        /// <summary>
        /// Resets the two project layers that DrawSelectedPolygons draws on, removing all drawn
        /// polygons and labels at once. The database and the grid are untouched.
        /// </summary>
        private void BtClearDrawedPolygs_Click(object sender, EventArgs e)
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            AcFunctions.ResetLayer(AppModule.CurrentPlgProject.LayerOriginalLabels);
            AcFunctions.ResetLayer(AppModule.CurrentPlgProject.LayerOriginalGeometry);
        }

        private void BtGetInterferences_Click(object sender, EventArgs e)
        {
            GetInterferences();
        }

        private void BtRemoveSelectedPolygons_Click(object sender, EventArgs e)
        {
            RemoveSelectedPolygons();
        }

        private void BtToExcel_Click(object sender, EventArgs e)
        {
            ExportToExcel();
        }

        private void BtImportFromExcel_Click(object sender, EventArgs e)
        {
            ImportFromExcel();
        }

        private void BtSaveIssues_Click(object sender, EventArgs e)
        {
            SaveFileIssues();
        }

        private void BtLoadIssues_Click(object sender, EventArgs e)
        {
            LoadFileIssues();
        }

        /// <summary>
        /// Stores an edited label. The designer marks every column except LABEL_STRING as ReadOnly,
        /// so e.ColumnIndex refers to the label cell. The new label is checked against stored
        /// labels and then written with one UPDATE. If it is refused or the update fails, the cell
        /// is set back to OldLabel.
        /// </summary>
        private void DtPolygons_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (Loading)
                return;

            string NewLabel = DtPolygons.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            string ORIGINAL_POLYGON_ID = DtPolygons.Rows[e.RowIndex].Cells["ORIGINAL_POLYGON_ID"].Value.ToString();

            int Records = 0;
            string sErro = "";
            // A changed label already stored for any polygon is refused before the UPDATE runs,
            // and the cell gets its label back.
            string SqlText = "SELECT * FROM ORIGINAL_POLYGONS WHERE LABEL_STRING = '" + NewLabel.Replace("'", "''") + "'";
            // Only the row count is needed, so the reader is closed at once, and ?. skips the call
            // when no reader is returned.
            AppModule.db.GetReader(SqlText, ref Records, ref sErro)?.Close();
            // A query error is shown but does not stop the UPDATE below. A stored match is refused
            // only when the label differs from OldLabel, so re-entering the label the row had when
            // it was entered goes on to the UPDATE.
            if (Records == -1)
            {
                AcFunctions.PrompMsg("Error: " + sErro, false, false);
            }
            else if (Records > 0 && NewLabel != OldLabel)
            {
                AcFunctions.PrompMsg(AppModule.Translate("LABEL_EXIST_IN_SYSTEM", "The tag already exists in the system"));
                DtPolygons.Rows[e.RowIndex].Cells["LABEL_STRING"].Value = OldLabel;
                return;
            }

            // The update is keyed by the row's ID, and single quotes in the label are doubled.
            SqlText = "UPDATE ORIGINAL_POLYGONS SET LABEL_STRING = '" + NewLabel.Replace("'", "''") + "' WHERE ORIGINAL_POLYGON_ID = " + ORIGINAL_POLYGON_ID;

            if (!AppModule.db.ExecuteSQL(SqlText, ref sErro))
            {
                AcFunctions.PrompMsg("Error: " + sErro);
                DtPolygons.Rows[e.RowIndex].Cells["LABEL_STRING"].Value = OldLabel;
            }
            else
            {
                // OldLabel follows the stored value, so a second edit of the same row, made
                // without leaving and re-entering it, is compared with the latest label.
                OldLabel = NewLabel;
                lblMsg.Text = AppModule.Translate("POLYGON_DATA_UPDATED", "Poligon data updated");
            }
        }

        private void DtPolygons_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (Loading)
                return;

            // Captures the row's label before any edit begins. This is skipped while the grid is
            // loading, when rows are entered as they are added.
            OldLabel = DtPolygons.Rows[e.RowIndex].Cells["LABEL_STRING"].Value.ToString();
        }

        private void BtSelectFromScreen_Click(object sender, EventArgs e)
        {
            SelectFromDrawing();
        }

        #endregion "Events"
    }
}
