/*
 * Manages the themes of the current project and ties them to a CAD drawing and a database. The
 * user picks a Theme in CmbCurrentTheme, whose first item is always a "Select" placeholder. The
 * theme's stored geometries then load into DtThemeGeometry and its computed results into
 * DtThemeResults. Toolbar actions read geometry from the drawing or from Excel into
 * THEMES_GEOMETRY/THEMES_POINTS, draw or undraw rows, edit labels and export to Excel. The process
 * step intersects every theme geometry with each original parcel and writes
 * RESULTS_GEOMETRY/RESULTS_POINTS. Drawn entities are found again through XData written by DrawRow
 * and DrawRowResult, and the Loading flag keeps grid events quiet while rows are filled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Parcels.classes;
using ClosedXML.Excel;
using Teigha.Geometry;
using Teigha.DatabaseServices;
using Teigha.Colors;
using Parcels.forms;
using System.Collections.Generic;
using System.Data.Common;

namespace Parcels.controls
{
    /// <summary>
    /// CtrlThemes: Themes manager control panel
    /// </summary>
    public partial class CtrlThemes : UserControl
    {
        /// <summary>
        /// Loading data state
        /// </summary>
        private bool Loading = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public CtrlThemes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load traslations
        /// </summary>
        private void LoadTranslations()
        {
            //FUNCTIONAL INTERFACE
            this.LblCurrentTheme.Text = AppModule.Translate("CURRENT_THEME", "Current theme");
            // Each Translate call takes a lookup key and an English default text. The values
            // replace the tooltips set in the designer, and CtrlThemes_Load runs this method
            // before LoadThemes, so the translated texts are in place before any theme is shown.
            this.BtReloadData.ToolTipText = AppModule.Translate("RELOAD_LIST_THEMES", "Reload list themes");
            this.BtZoomToSelection.ToolTipText = AppModule.Translate("TOGGLE_ZOOM_TO_SELECTION", "Activate / Deactivate Zoom dinamic in selections");
            this.BtRemarkGeometry.ToolTipText = AppModule.Translate("REMARK_SELECTED_GEOMETRY", "Remark selected geometries");
            this.BtLoadGeometry.ToolTipText = AppModule.Translate("LOAD_ORIGINAL_GEOMETRY", "Load original geometry from drawing");
            // The geometry and results relabel buttons share the RELABEL_GEOMETRY key, so both
            // always show the same tooltip.
            this.BtSetLabelGeometry.ToolTipText = AppModule.Translate("RELABEL_GEOMETRY", "Recreate labels automatically");
            this.BtEditGeometry.ToolTipText = AppModule.Translate("EDIT_CURRENT_GEOMETRY", "Edit current geometry");
            this.BtClearGeometry.ToolTipText = AppModule.Translate("CLEAR_ALL_GEOMETRY", "Clear all geometry to database");
            this.BtRemoveSelectedGeometry.ToolTipText = AppModule.Translate("REMOVE_SELECTED_GEOMETRY", "Remove selected geometries");
            this.BtDrawSelectedGeometry.ToolTipText = AppModule.Translate("DRAW_SELECTED_GEOMETRY", "Draw selected geometry");
            this.BtUndrawSelectedGeometry.ToolTipText = AppModule.Translate("UNDRAW_SELECTED_GEOMETRY", "Undraw selected geometry from current drawing");
            this.BtClearDrawedGeometry.ToolTipText = AppModule.Translate("CLEAR_DRAWED_GEOMETRY", "Clear all drawed geometry");
            this.BtToExcelGeometry.ToolTipText = AppModule.Translate("EXPORT_GEOMETRY_TO_EXCEL", "Export geometries to Microsoft Excel");
            this.BtImportFromExcel.ToolTipText = AppModule.Translate("IMPORT_GEOMETRY_FROM_EXCEL", "Import geometries from Microsoft Excel");
            this.BtStartProcess.ToolTipText = AppModule.Translate("START_PROCESS", "Start process");
            this.BtDrawSelectedResults.ToolTipText = AppModule.Translate("DRAW_SELECTED_RESULTS", "Draw selected results");
            this.BtClearDrawedResults.ToolTipText = AppModule.Translate("CLEAR_ALL_RESULTS", "Clear all results to current drawing");
            this.BtSetLabelResults.ToolTipText = AppModule.Translate("RELABEL_GEOMETRY", "Recreate labels automatically");
            this.BtToExcelResults.ToolTipText = AppModule.Translate("EXPORT_RESULTS_TO_EXCEL", "Export results to Microsoft Excel");

            //DATA GRID COLUMNS
            this.DtThemeGeometry.Columns["GEOM_ID"].HeaderText = AppModule.Translate("ID", "Identifier");
            this.DtThemeGeometry.Columns["THEME_ID"].HeaderText = AppModule.Translate("THEME_ID", "Theme Id");
            this.DtThemeGeometry.Columns["GEOM_TYPE"].HeaderText = AppModule.Translate("GEOM_TYPE", "Geometry type");
            this.DtThemeGeometry.Columns["LABEL_STRING"].HeaderText = AppModule.Translate("LABEL", "Label");
            // The coordinate headers are fixed letters and are not passed through Translate.
            this.DtThemeGeometry.Columns["LABEL_X"].HeaderText = "X";
            this.DtThemeGeometry.Columns["LABEL_Y"].HeaderText = "Y";
            this.DtThemeGeometry.Columns["LABEL_Z"].HeaderText = "Z";
            this.DtThemeGeometry.Columns["AREA"].HeaderText = AppModule.Translate("AREA", "Area");
            this.DtThemeGeometry.Columns["PERIMETER"].HeaderText = AppModule.Translate("PERIMETER", "Perimeter");
            this.DtThemeGeometry.Columns["LENGHT"].HeaderText = AppModule.Translate("LENGHT", "Lenght");

            // ExportResultsToExcel copies these header texts as the column titles of the exported
            // sheet, so a change to a key or default here also changes the exported headings.
            this.DtThemeResults.Columns["RESULT_ID"].HeaderText = AppModule.Translate("ID", "Identifier");
            this.DtThemeResults.Columns["RESULT_THEME_ID"].HeaderText = AppModule.Translate("THEME_ID", "Theme Id");
            this.DtThemeResults.Columns["RESULT_ORIGINAL_POLYGON_ID"].HeaderText = AppModule.Translate("RESULT_ORIGINAL_POLYGON_ID", "Original polygon Id");
            this.DtThemeResults.Columns["RESULT_ORIGINAL_LABEL_STRING"].HeaderText = AppModule.Translate("RESULT_LABEL_ORIG_POLYGON", "Label original polygon");
            this.DtThemeResults.Columns["RESULT_TH_GEOM_ID"].HeaderText = AppModule.Translate("TH_GEOM_ID", "Id Theme geometry");
            this.DtThemeResults.Columns["RESULT_TH_LABEL_STRING"].HeaderText = AppModule.Translate("RESULT_LABEL_THEME_GEOMETRY", "Label theme");
            this.DtThemeResults.Columns["RESULT_GEOM_TYPE"].HeaderText = AppModule.Translate("GEOM_TYPE", "Geometry type");
            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].HeaderText = AppModule.Translate("LABEL", "Label");
            this.DtThemeResults.Columns["RESULT_LABEL_X"].HeaderText = "X";
            this.DtThemeResults.Columns["RESULT_LABEL_Y"].HeaderText = "Y";
            this.DtThemeResults.Columns["RESULT_LABEL_Z"].HeaderText = "Z";
            this.DtThemeResults.Columns["RESULT_AREA"].HeaderText = AppModule.Translate("AREA", "Area");
            this.DtThemeResults.Columns["RESULT_PERIMETER"].HeaderText = AppModule.Translate("PERIMETER", "Perimeter");
            this.DtThemeResults.Columns["RESULT_LENGHT"].HeaderText = AppModule.Translate("LENGHT", "Lenght");

            //PANELS
            this.LblGeometry.Text = AppModule.Translate("GEOMETRY_THEME", "Geometry belonging to the theme");
            // The panel captions replace the designer texts "Geometry theme" and "Results list".
            this.LblPanelResults.Text = AppModule.Translate("RESULTS_LIST", "List results");

            this.btGroup.ToolTipText = AppModule.Translate("VIEW_GROUPED_RESULTS", "View results grouped by parcel");
        }

        /// <summary>
        /// Evaluate theme load and enable controls
        /// </summary>
        private void EnableButtons()
        {
            // The "<= 0" test covers two states: index 0, the "Select" placeholder that LoadThemes
            // always inserts first, and -1, which means nothing is selected, for example right
            // after Items.Clear. Both count as "no theme".
            if (CmbCurrentTheme.SelectedIndex <= 0)
            {
                // Both grids are emptied so that no rows from a previously selected theme stay
                // visible while every action button is disabled.
                this.DtThemeGeometry.Rows.Clear();
                this.DtThemeResults.Rows.Clear();
                this.DtThemeGeometry.ColumnHeadersVisible = false;
                this.DtThemeResults.ColumnHeadersVisible = false;
                this.BtZoomToSelection.Enabled = false;
                this.BtRemarkGeometry.Enabled = false;
                this.BtLoadGeometry.Enabled = false;
                this.BtSetLabelGeometry.Enabled = false;
                this.BtEditGeometry.Enabled = false;
                this.BtClearGeometry.Enabled = false;
                this.BtRemoveSelectedGeometry.Enabled = false;
                this.BtDrawSelectedGeometry.Enabled = false;
                this.BtUndrawSelectedGeometry.Enabled = false;
                this.BtClearDrawedGeometry.Enabled = false;
                this.BtToExcelGeometry.Enabled = false;
                this.BtImportFromExcel.Enabled = false;
                this.BtStartProcess.Enabled = false;
                this.BtDrawSelectedResults.Enabled = false;
                this.BtClearDrawedResults.Enabled = false;
                this.BtSetLabelResults.Enabled = false;
                this.BtToExcelResults.Enabled = false;
                this.btGroup.Enabled = false;
            }
            else
            {
                // If the selected item is not a Theme, the cast yields null and this branch
                // changes nothing, so the buttons keep whatever state they had before.
                var theme = CmbCurrentTheme.SelectedItem as Theme;

                if (theme != null)
                {
                    this.DtThemeGeometry.ColumnHeadersVisible = true;
                    this.DtThemeResults.ColumnHeadersVisible = true;
                    this.BtZoomToSelection.Enabled = true;
                    this.BtRemarkGeometry.Enabled = true;
                    this.BtLoadGeometry.Enabled = true;
                    // Buttons that act on the whole list need at least one row, and buttons that
                    // act on a selection need selected rows. The edit button needs exactly one
                    // selected row, which matches the guard in EditSelectedGeometry.
                    this.BtSetLabelGeometry.Enabled = DtThemeGeometry.Rows.Count > 0;
                    this.BtEditGeometry.Enabled = this.DtThemeGeometry.SelectedRows.Count == 1;
                    this.BtClearGeometry.Enabled = this.DtThemeGeometry.Rows.Count > 0;
                    this.BtRemoveSelectedGeometry.Enabled = this.DtThemeGeometry.SelectedRows.Count > 0;
                    this.BtDrawSelectedGeometry.Enabled = this.DtThemeGeometry.SelectedRows.Count > 0;
                    this.BtUndrawSelectedGeometry.Enabled = this.DtThemeGeometry.SelectedRows.Count > 0;
                    this.BtClearDrawedGeometry.Enabled = true;
                    this.BtToExcelGeometry.Enabled = this.DtThemeGeometry.Rows.Count > 0;
                    this.BtImportFromExcel.Enabled = true;
                    this.BtStartProcess.Enabled = this.DtThemeGeometry.Rows.Count > 0;
                    // The results buttons follow the same rule on DtThemeResults. Clearing drawn
                    // results stays enabled even with an empty grid, because it works on layers
                    // and not on rows.
                    this.BtDrawSelectedResults.Enabled = this.DtThemeResults.SelectedRows.Count > 0;
                    this.BtClearDrawedResults.Enabled = true;
                    this.BtSetLabelResults.Enabled = this.DtThemeResults.SelectedRows.Count > 0;
                    this.BtToExcelResults.Enabled = this.DtThemeResults.Rows.Count > 0;
                    this.btGroup.Enabled = this.DtThemeResults.Rows.Count > 0;

                    //Configure visibility of columns
                    switch (theme.GeomType)
                    {
                        // For linear themes only the length column is shown, and it fills the
                        // remaining width. PERIMETER is reset to NotSet first because a polygonal
                        // theme chosen earlier may have left it as the Fill column.
                        case 1: //Linear
                            this.DtThemeGeometry.Columns["PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeGeometry.Columns["AREA"].Visible = false;
                            this.DtThemeGeometry.Columns["PERIMETER"].Visible = false;
                            this.DtThemeGeometry.Columns["LENGHT"].Visible = true;
                            this.DtThemeGeometry.Columns["LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                            //Results
                            this.DtThemeResults.Columns["RESULT_PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            // The result label column is fixed at 100 pixels here, which undoes
                            // the Fill mode that a punctual theme gives it.
                            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].Width = 100;
                            this.DtThemeResults.Columns["RESULT_AREA"].Visible = false;
                            this.DtThemeResults.Columns["RESULT_PERIMETER"].Visible = false;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].Visible = true;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            break;

                        // For polygonal themes area and perimeter are shown, and perimeter fills
                        // the width. LENGHT is reset because a linear theme may have made it the
                        // Fill column.
                        case 2: //Polygonal
                            this.DtThemeGeometry.Columns["LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeGeometry.Columns["AREA"].Visible = true;
                            this.DtThemeGeometry.Columns["PERIMETER"].Visible = true;
                            this.DtThemeGeometry.Columns["PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            this.DtThemeGeometry.Columns["LENGHT"].Visible = false;

                            this.DtThemeResults.Columns["RESULT_LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_AREA"].Visible = true;
                            this.DtThemeResults.Columns["RESULT_PERIMETER"].Visible = true;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].Visible = false;

                            // In the results grid every metric column and the label column are set
                            // back to NotSet, so no column fills the width for polygonal themes.
                            this.DtThemeResults.Columns["RESULT_PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].Width = 100;

                            break;

                        // For punctual themes no metric column is shown, and the label column
                        // takes the Fill role in both grids.
                        case 3: //Punctual
                            this.DtThemeGeometry.Columns["PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeGeometry.Columns["LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeGeometry.Columns["LABEL_STRING"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            this.DtThemeGeometry.Columns["AREA"].Visible = false;
                            this.DtThemeGeometry.Columns["PERIMETER"].Visible = false;
                            this.DtThemeGeometry.Columns["LENGHT"].Visible = false;

                            this.DtThemeResults.Columns["RESULT_PERIMETER"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                            this.DtThemeResults.Columns["RESULT_LABEL_STRING"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            this.DtThemeResults.Columns["RESULT_AREA"].Visible = false;
                            this.DtThemeResults.Columns["RESULT_PERIMETER"].Visible = false;
                            this.DtThemeResults.Columns["RESULT_LENGHT"].Visible = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the results from the database
        /// </summary>
        /// <param name="theme">Theme</param>
        private void GetResultsGeometry(Theme theme)
        {
            // The method needs a theme with a ThemeId, because the id is written straight into the
            // WHERE clause. Without one the grid is left untouched.
            if (theme == null || !theme.ThemeId.HasValue)
                return;

            try
            {
                // Loading stays true while rows are added. Adding and clearing rows raises
                // SelectionChanged, and without the flag every added row would run
                // SelectionResultChanged, with its highlighting and zooming in the drawing.
                Loading = true;

                DtThemeResults.Rows.Clear();

                int opResult = 0;
                string msgError = string.Empty;
                // THEME_ID is concatenated into the query text, and the columns are listed in the
                // order the grid cells are filled below.
                string strQuery = "SELECT RESULT_ID, THEME_ID, ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING, TH_GEOM_ID, TH_LABEL_STRING, GEOM_TYPE, " +
                    " LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER, LENGHT FROM RESULTS_GEOMETRY WHERE THEME_ID = " + theme.ThemeId.ToString();

                // GetReader reports its outcome through opResult. This control treats -1 as an
                // error whose text is in msgError, and 0 as a query with no rows.
                DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                if (opResult == -1)
                {
                    AcFunctions.PrompMsg("Error: " + msgError, true, true);

                    // This return is inside the try block, so the finally block still runs, clears
                    // Loading and refreshes the buttons.
                    return;
                }

                while (dr.Read())
                {
                    // Rows.Add() with no arguments appends an empty row and returns its index. The
                    // cells are then filled by column name, mapping each database column to its
                    // RESULT_-prefixed grid column, for example THEME_ID to RESULT_THEME_ID.
                    int rowIndex = this.DtThemeResults.Rows.Add();

                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_ID"].Value = dr["RESULT_ID"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_THEME_ID"].Value = dr["THEME_ID"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_ORIGINAL_POLYGON_ID"].Value = dr["ORIGINAL_POLYGON_ID"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_ORIGINAL_LABEL_STRING"].Value = dr["ORIGINAL_LABEL_STRING"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_TH_GEOM_ID"].Value = dr["TH_GEOM_ID"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_TH_LABEL_STRING"].Value = dr["TH_LABEL_STRING"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_GEOM_TYPE"].Value = dr["GEOM_TYPE"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_LABEL_STRING"].Value = dr["LABEL_STRING"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_LABEL_X"].Value = dr["LABEL_X"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_LABEL_Y"].Value = dr["LABEL_Y"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_LABEL_Z"].Value = dr["LABEL_Z"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_AREA"].Value = dr["AREA"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_PERIMETER"].Value = dr["PERIMETER"];
                    this.DtThemeResults.Rows[rowIndex].Cells["RESULT_LENGHT"].Value = dr["LENGHT"];
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // When GetGeometryFromTheme calls this method, this line clears Loading before the
                // caller's own finally block does. Both then call EnableButtons.
                Loading = false;
                EnableButtons();
            }
        }

        /// <summary>
        /// Load themes
        /// </summary>
        private void LoadThemes()
        {
            try
            {
                // The list is rebuilt from scratch with the placeholder at index 0. Every other
                // method in the control treats index 0 as "no theme selected".
                CmbCurrentTheme.Items.Clear();
                CmbCurrentTheme.Items.Add(AppModule.Translate("SELECT", "Select"));

                int opResult = 0;
                string msgError = string.Empty;
                string strQuery = "SELECT THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, LAYER_RESULTS_NAME, " +
                    "LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR FROM THEMES ORDER BY THEME_NAME";

                DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                if (opResult == -1)
                {
                    AcFunctions.PrompMsg("Error: " + msgError, true, true);

                    return;
                }

                while (dr.Read())
                {
                    // Every item after the placeholder is a Theme built from the current record,
                    // in THEME_NAME order. The rest of the control gets it back with "as Theme".
                    Theme th = Theme.FromRecord(dr);

                    CmbCurrentTheme.Items.Add(th);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // The finally block always returns to the placeholder, even after an error. When
                // the index actually changes, this raises SelectedIndexChanged, which reloads the
                // grids through GetGeometryFromTheme.
                CmbCurrentTheme.SelectedIndex = 0;
                EnableButtons();
            }
        }

        /// <summary>
        /// Adds the geometries
        /// </summary>
        private void LoadGeometries()
        {
            // Only the placeholder index is checked here. An index of -1 gives a null Theme at the
            // cast below and nothing is done.
            if (CmbCurrentTheme.SelectedIndex == 0)
                return;

            try
            {
                Theme th = CmbCurrentTheme.SelectedItem as Theme;

                if (th != null)
                {
                    // The selection dialog is told which kind of geometry the theme holds. Theme
                    // GeomType 1, 2 and 3 map to linear, polygonal and punctual, and any other
                    // value leaves the dialog's default.
                    FrmSelectionParams f = new FrmSelectionParams();
                    switch (th.GeomType)
                    {
                        case 1: //Lineales
                            f.GeometryType = FrmSelectionParams.GType.Linear;
                            break;
                        case 2: //Poligonales
                            f.GeometryType = FrmSelectionParams.GType.Polygonal;
                            break;
                        case 3: //Puntuales
                            f.GeometryType = FrmSelectionParams.GType.PUntual;
                            break;
                    }

                    // If the dialog is cancelled nothing is inserted, but the finally block still
                    // prompts "Process ended" and reloads the grid.
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        List<AcEntity> geoms;

                        // Entities are gathered either by the type and layer filters from the
                        // dialog, or by letting the user pick them in the drawing.
                        if (!f.SelectParams.ManualSelection)
                            geoms = AcFunctions.SelectObjectsByTypeAndLayer(f.SelectParams);
                        else
                            geoms = AcFunctions.SelectObjectsManually("\n" + AppModule.Translate("SELECT_OBJECTS_TO_THEME", "Select objects to theme"), f.SelectParams);

                        // An empty selection also ends in the finally block, so the grid is
                        // reloaded even though nothing changed.
                        if (geoms == null || geoms.Count == 0)
                            return;

                        string strError = "";
                        //Up the max geom id
                        int geomMaxid = AppModule.db.GetMaxFromTable("THEMES_GEOMETRY", "GEOM_ID", true, ref strError);
                        // The value from GetMaxFromTable is used directly as the first new GEOM_ID
                        // and is raised by one after each entity. A result of 0 is treated as
                        // failure, and strError is shown.
                        if (geomMaxid == 0)
                        {
                            AcFunctions.PrompMsg(strError, true, true);

                            return;
                        }

                        //Prepare info for progress
                        progressBar1.Minimum = 0;
                        // The bar has one step per selected entity. The guard before each
                        // increment keeps Value from going past Maximum.
                        progressBar1.Maximum = geoms.Count;
                        progressBar1.Value = 0;
                        progressBar1.Visible = true;
                        lblMsg.Text = AppModule.Translate("PROCESSING_GEOMETRY", "Processing geometry");

                        //Execute process
                        foreach (AcEntity item in geoms)
                        {
                            // A new list is made for each entity, so one entity's THEMES_GEOMETRY
                            // row and its THEMES_POINTS rows go to ExecuteSQL together. If that
                            // batch fails, the error is shown and the loop moves on to the next
                            // entity.
                            List<string> sqlSentences = new List<string>();

                            //Advanced progress bar
                            if (progressBar1.Value < progressBar1.Maximum)
                                progressBar1.Value++;
                            // DoEvents lets the status strip and progress bar repaint during this
                            // loop, which runs on the UI thread.
                            Application.DoEvents();

                            // Entity names not listed below insert nothing, but they still use up
                            // an id when geomMaxid is raised at the end of the loop.
                            switch (item.EntityName)
                            {
                                case "POLYLINE":
                                    // Numbers are formatted with the current culture and then get
                                    // their commas replaced by points, so the SQL literal stays
                                    // one number. In a decimal-comma culture 12,5 becomes 12.5.
                                    // The polyline's Lenght is stored as both PERIMETER and
                                    // LENGHT.
                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, " +
                                        "AREA, PERIMETER, LENGHT) VALUES (" + geomMaxid.ToString() + ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() + ", 'LBL-" +
                                        geomMaxid.ToString() + "', " + item.LabelPoint.X.ToString().Replace(",", ".") + ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") + ", " +
                                        item.Area.ToString().Replace(",", ".") + ", " + item.Lenght.ToString().Replace(",", ".") + ", " + item.Lenght.ToString().Replace(",", ".") + ")");

                                    //Vertices
                                    for (int r = 0; r < item.Vertex.Count; r++)
                                    {
                                        // The same index r selects the vertex, its bulge and
                                        // ORDER_LIST, so Vertex and Bulges must have the same
                                        // length. ORDER_LIST is the order in which DrawRow reads
                                        // the points back.
                                        sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " +
                                            item.Vertex[r].X.ToString().Replace(",", ".") + ", " + item.Vertex[r].Y.ToString().Replace(",", ".") + ", " + item.Vertex[r].Z.ToString().Replace(",", ".") +
                                            ", " + item.Bulges[r].ToString().Replace(",", ".") + ", " + r.ToString() + ") ");
                                    }
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;

                                case "LINE":
                                    // A line stores only its length. Its two points get ORDER_LIST
                                    // 0 and 1 with bulge 0, which is a straight segment.
                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, LENGHT) VALUES (" + geomMaxid.ToString() + ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() +
                                        ", 'LBL-" + geomMaxid.ToString() + "', " + item.LabelPoint.X.ToString().Replace(",", ".") + ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") + ", " +
                                        item.Lenght.ToString().Replace(",", ".") + ") ");
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.StartPoint.X.ToString().Replace(",", ".") + ", " + item.StartPoint.Y.ToString().Replace(",", ".") + ", " + item.StartPoint.Z.ToString().Replace(",", ".") + ", 0, 0)");
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.EndPoint.X.ToString().Replace(",", ".") + ", " + item.EndPoint.Y.ToString().Replace(",", ".") + ", " + item.EndPoint.Z.ToString().Replace(",", ".") + ", 0, 1)");
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;

                                case "ARC":
                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, LENGHT) VALUES (" + geomMaxid.ToString() + ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() +
                                        ", 'LBL-" + geomMaxid.ToString() + "', " + item.LabelPoint.X.ToString().Replace(",", ".") + ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") + ", " +
                                        item.Lenght.ToString().Replace(",", ".") + ") ");
                                    // The start vertex carries ArcBulge and the end vertex 0. A
                                    // bulge describes the segment that leaves its vertex, so the
                                    // single start-to-end segment is drawn as the arc.
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.StartPoint.X.ToString().Replace(",", ".") + ", " + item.StartPoint.Y.ToString().Replace(",", ".") +
                                        ", " + item.StartPoint.Z.ToString().Replace(",", ".") + ", " + item.ArcBulge.ToString().Replace(",", ".") + ", 0)");
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.EndPoint.X.ToString().Replace(",", ".") + ", " + item.EndPoint.Y.ToString().Replace(",", ".") + ", " + item.EndPoint.Z.ToString().Replace(",", ".") + ", 0, 1)");
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;

                                case "CIRCLE":
                                    // For a circle the entity's Lenght goes into PERIMETER and
                                    // LENGHT is not set.
                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER) VALUES (" + geomMaxid.ToString() +
                                        ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() + ", 'LBL-" + geomMaxid.ToString() + "', " + item.LabelPoint.X.ToString().Replace(",", ".") + ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") +
                                        ", " + item.Area.ToString().Replace(",", ".") + ", " + item.Lenght.ToString().Replace(",", ".") + ") ");
                                    // Both points carry bulge 1, which is a half circle. Two
                                    // vertices with bulge 1, drawn as a closed polyline, trace the
                                    // full circle.
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.StartPoint.X.ToString().Replace(",", ".") + ", " + item.StartPoint.Y.ToString().Replace(",", ".") +
                                        ", " + item.StartPoint.Z.ToString().Replace(",", ".") + ", 1, 0)");
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.EndPoint.X.ToString().Replace(",", ".") + ", " + item.EndPoint.Y.ToString().Replace(",", ".") +
                                        ", " + item.EndPoint.Z.ToString().Replace(",", ".") + ", 1, 1)");
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;

                                case "POLYGON":
                                    // POLYGON is stored the same way as POLYLINE: one vertex row
                                    // per point, and Lenght written to both PERIMETER and LENGHT.
                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, " +
                                        "AREA, PERIMETER, LENGHT) VALUES (" + geomMaxid.ToString() + ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() + ", 'LBL-" +
                                        geomMaxid.ToString() + "', " + item.LabelPoint.X.ToString().Replace(",", ".") + ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") + ", " +
                                        item.Area.ToString().Replace(",", ".") + ", " + item.Lenght.ToString().Replace(",", ".") + ", " + item.Lenght.ToString().Replace(",", ".") + ")");

                                    //Vertices
                                    for (int r = 0; r < item.Vertex.Count; r++)
                                    {
                                        sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " +
                                            item.Vertex[r].X.ToString().Replace(",", ".") + ", " + item.Vertex[r].Y.ToString().Replace(",", ".") + ", " + item.Vertex[r].Z.ToString().Replace(",", ".") +
                                            ", " + item.Bulges[r].ToString().Replace(",", ".") + ", " + r.ToString() + ") ");
                                    }
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;
                                // Text, block references and points share one path. Each is stored
                                // as a single point with a label and no metrics.
                                case "MTEXT":
                                case "TEXT":
                                case "INSERT":
                                case "POINT":
                                    string labelGeom = "";
                                    // The entity's own text becomes the label when it has any,
                                    // otherwise "LBL-<id>". For example, id 57 gives "LBL-57".
                                    // Single quotes are doubled when the label is put into the
                                    // SQL.
                                    if (string.IsNullOrEmpty(item.TextString))
                                        labelGeom = "LBL-" + geomMaxid.ToString();
                                    else
                                        labelGeom = item.TextString;

                                    sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z) VALUES (" + geomMaxid.ToString() +
                                        ", " + th.ThemeId.ToString() + ", " + item.GeomType.ToString() + ", '" + labelGeom.Replace("'", "''") + "', " + item.LabelPoint.X.ToString().Replace(",", ".") +
                                        ", " + item.LabelPoint.Y.ToString().Replace(",", ".") + ", " + item.LabelPoint.Z.ToString().Replace(",", ".") + ") ");
                                    // The one stored point is the insertion point, with bulge 0
                                    // and ORDER_LIST 0.
                                    sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " + item.InsertionPoint.X.ToString().Replace(",", ".") +
                                        ", " + item.InsertionPoint.Y.ToString().Replace(",", ".") + ", " + item.InsertionPoint.Z.ToString().Replace(",", ".") + ", 0, 0)");
                                    if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                                    }
                                    break;
                            }
                            // The id is raised outside the switch, so every entity, including
                            // skipped ones, uses up one GEOM_ID.
                            geomMaxid++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // The finally block runs on every exit, including cancel and errors. It hides the
                // progress bar, prompts that the process ended and reloads both grids from the
                // database.
                lblMsg.Text = "";
                progressBar1.Visible = false;
                AcFunctions.PrompMsg(AppModule.Translate("PROCESS_ENDED", "Process ended"), true, true);
                GetGeometryFromTheme();
            }
        }

        /// <summary>
        /// Gets the geometry for current theme
        /// </summary>
        private void GetGeometryFromTheme()
        {
            // Loading is set before the grids are cleared, so the selection changes caused by
            // Rows.Clear do not reach SelectionGeometryChanged.
            Loading = true;

            DtThemeGeometry.Rows.Clear();
            // Results are cleared too, because they belong to the theme that was selected before.
            DtThemeResults.Rows.Clear();

            // With no real theme selected, only EnableButtons runs, which disables the actions on
            // the now empty grids.
            if (CmbCurrentTheme.SelectedIndex <= 0)
            {
                EnableButtons();
                return;
            }

            try
            {
                Theme th = CmbCurrentTheme.SelectedItem as Theme;

                if (th != null)
                {
                    lblMsg.Text = AppModule.Translate("LOADING_GEOMETRY", "Loading geometry") + "...";

                    int opResult = 0;
                    string msgError = string.Empty;
                    // Only rows of the selected theme are read, and the columns match the grid's
                    // column names one to one.
                    string strQuery = "SELECT GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, " +
                        "PERIMETER, LENGHT FROM THEMES_GEOMETRY WHERE THEME_ID = " + th.ThemeId.ToString();

                    DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                    if (opResult == -1)
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);
                        // Returning inside try still runs the finally block below, which resets
                        // the status text and Loading.
                        return;
                    }

                    while (dr.Read())
                    {
                        int rowIndex = this.DtThemeGeometry.Rows.Add();

                        this.DtThemeGeometry.Rows[rowIndex].Cells["GEOM_ID"].Value = dr["GEOM_ID"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["THEME_ID"].Value = dr["THEME_ID"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["GEOM_TYPE"].Value = dr["GEOM_TYPE"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["LABEL_STRING"].Value = dr["LABEL_STRING"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["LABEL_X"].Value = dr["LABEL_X"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["LABEL_Y"].Value = dr["LABEL_Y"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["LABEL_Z"].Value = dr["LABEL_Z"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["AREA"].Value = dr["AREA"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["PERIMETER"].Value = dr["PERIMETER"];
                        this.DtThemeGeometry.Rows[rowIndex].Cells["LENGHT"].Value = dr["LENGHT"];
                    }

                    // Results are loaded only after all geometry rows are in place.
                    // GetResultsGeometry manages Loading in its own finally block.
                    GetResultsGeometry(th);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                lblMsg.Text = string.Empty;
                Loading = false;
                EnableButtons();
            }
        }

        /// <summary>
        /// Prepare theme layers
        /// </summary>
        private void PrepareThemeLayers()
        {
            // Each of the theme's four layers, for geometry, geometry labels, results and result
            // labels, is created only when ExistLayer returns ObjectId.Null. Layers that already
            // exist keep their current color.
            if (CmbCurrentTheme.SelectedIndex <= 0)
                return;

            try
            {
                Theme th = CmbCurrentTheme.SelectedItem as Theme;
                if (th != null)
                {
                    //Geometry layer
                    if (AcFunctions.ExistLayer(th.GeomLayer) == ObjectId.Null)
                    {
                        // The color is built from the theme's stored value as an ACI color index.
                        AcFunctions.CreateLayer(th.GeomLayer, Color.FromColorIndex(ColorMethod.ByAci, th.GeomLayerColor));
                    }

                    //Geometry label
                    if (AcFunctions.ExistLayer(th.GeomLayerLabel) == ObjectId.Null)
                    {
                        AcFunctions.CreateLayer(th.GeomLayerLabel, Color.FromColorIndex(ColorMethod.ByAci, th.GeomLayerLabelColor));
                    }

                    //Results layer
                    if (AcFunctions.ExistLayer(th.ResultsLayer) == ObjectId.Null)
                    {
                        AcFunctions.CreateLayer(th.ResultsLayer, Color.FromColorIndex(ColorMethod.ByAci, th.ResultsLayerColor));
                    }

                    //Results label
                    if (AcFunctions.ExistLayer(th.ResultsLayerLabel) == ObjectId.Null)
                    {
                        AcFunctions.CreateLayer(th.ResultsLayerLabel, Color.FromColorIndex(ColorMethod.ByAci, th.ResultsLayerLabelColor));
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }

        /// <summary>
        /// Draws a geometry row for the table of theme geometries
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="theme">Theme</param>
        /// <param name="IsTemp">Indicate is temp layer</param>
        /// <returns></returns>
        private ObjectId DrawRow(DataGridViewRow row, Theme theme, bool IsTemp = false)
        {
            // DrawRow reads the row's points in ORDER_LIST order, draws them, adds the label text
            // and tags both entities with XData ID=, LABEL= and THEME=. It returns the polyline id
            // for linear and polygonal rows, the label text id for punctual rows, and
            // ObjectId.Null when there are no points or an error occurs.
            try
            {
                Point2dCollection points = new Point2dCollection();
                List<double> bulges = new List<double>();
                int opResult = 0;
                string msgError = string.Empty;
                // GEOM_ID is taken from the grid cell, so the row must come from DtThemeGeometry.
                string strQuery = "SELECT POINT_ID, GEOM_ID, X, Y, Z, BULGE, ORDER_LIST FROM THEMES_POINTS WHERE GEOM_ID = " +
                    row.Cells["GEOM_ID"].Value.ToString() + " ORDER BY ORDER_LIST";

                DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                // A query error is shown only on the status label, not as a prompt, because this
                // method runs once per row inside loops.
                if (opResult == -1)
                {
                    lblMsg.Text = msgError;
                    return ObjectId.Null;
                }

                // With no point rows nothing is drawn. The reader is closed before returning.
                if (opResult == 0)
                {
                    dr.Close();
                    return ObjectId.Null;
                }

                string currentLayer = theme.GeomLayer;
                string currentLayerLabel = theme.GeomLayerLabel;

                // With IsTemp, both the shape and its label go to the temporary layer. The process
                // methods use this, and they reset that layer when they finish.
                if (IsTemp)
                {
                    //Verifies the temporary layer
                    if (AcFunctions.ExistLayer(AppModule.AppSettings.TempLayer) == ObjectId.Null)
                    {
                        AcFunctions.CreateLayer(AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, AppModule.AppSettings.ACITempLayerColor));
                    }

                    currentLayer = AppModule.AppSettings.TempLayer;
                    currentLayerLabel = AppModule.AppSettings.TempLayer;
                }

                // The row's GEOM_TYPE is the per-entity code 1 to 9, not the theme's GeomType 1 to
                // 3.
                short geomType = Convert.ToInt16(row.Cells["GEOM_TYPE"].Value);
                ObjectIdCollection ids = new ObjectIdCollection();

                switch (geomType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5: //Linear and polygonal entities
                        points = new Point2dCollection();
                        bulges = new List<double>();
                        while (dr.Read())
                        {
                            points.Add(new Point2d(Convert.ToDouble(dr["X"]), Convert.ToDouble(dr["Y"])));
                            bulges.Add(Convert.ToDouble(dr["BULGE"]));
                        }
                        dr.Close();

                        // At least two points are needed for a segment. With fewer, the break
                        // falls through to the final return of ObjectId.Null.
                        if (points.Count > 1)
                        {
                            // Only codes 4 and 5 are drawn as closed polylines. Codes 1 to 3 stay
                            // open.
                            bool isPolygonal = geomType == 4 || geomType == 5;
                            ObjectId plId = AcFunctions.AddPolyline(points, bulges, isPolygonal, true, currentLayer);
                            ids.Add(plId);

                            //Adds the label
                            Point3d labPt = new Point3d(Convert.ToDouble(row.Cells["LABEL_X"].Value), Convert.ToDouble(row.Cells["LABEL_Y"].Value), Convert.ToDouble(row.Cells["LABEL_Z"].Value));

                            // The label is centered on the stored label point, with the project's
                            // label text height.
                            ObjectId dbId = AcFunctions.AddDbText(row.Cells["LABEL_STRING"].Value.ToString(), labPt, AppModule.CurrentPlgProject.HeightTextsLabels, 0, AttachmentPoint.MiddleCenter,
                                null, true, currentLayerLabel, null, null);
                            ids.Add(dbId);

                            string xdata = "ID=" + row.Cells["GEOM_ID"].Value.ToString();
                            string xdataLabel = "LABEL=" + row.Cells["LABEL_STRING"].Value.ToString();
                            string xdataType = "THEME=" + theme.ThemeId.ToString();

                            List<TypedValue> typefValues = new List<TypedValue>{ new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdata),
                                new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataLabel), new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataType)};

                            // The same three XData values go on the polyline and on its label.
                            // This lets DrawSelectedGeometry, UndrawSelectedGeometry and
                            // SelectionGeometryChanged find both through the row's id and the
                            // theme id.
                            AcFunctions.SetXData(AppModule.AppName, ids, typefValues);

                            return plId;
                        }
                        break;

                    case 6:
                    case 7:
                    case 8:
                    case 9: //Punctual entities
                        double r = AppModule.CurrentPlgProject.HeightTextsLabels;
                        // Punctual rows use only the first point. It is marked with a circle whose
                        // radius equals the label text height.
                        dr.Read();
                        Point3d pt = new Point3d(Convert.ToDouble(dr["X"]), Convert.ToDouble(dr["Y"]), Convert.ToDouble(dr["Z"]));
                        dr.Close();
                        //Add circle mark
                        ObjectId cirId = AcFunctions.AddCircle(pt, r, true, currentLayer);
                        ids.Add(cirId);
                        //Adds the label
                        Point3d labPt2 = new Point3d(Convert.ToDouble(row.Cells["LABEL_X"].Value), Convert.ToDouble(row.Cells["LABEL_Y"].Value), Convert.ToDouble(row.Cells["LABEL_Z"].Value));

                        ObjectId dbId2 = AcFunctions.AddDbText(row.Cells["LABEL_STRING"].Value.ToString(), labPt2, AppModule.CurrentPlgProject.HeightTextsLabels, 0, AttachmentPoint.MiddleCenter,
                            null, true, currentLayerLabel, null, null);
                        ids.Add(dbId2);

                        string xdata2 = "ID=" + row.Cells["GEOM_ID"].Value.ToString();
                        string xdataLabel2 = "LABEL=" + row.Cells["LABEL_STRING"].Value.ToString();
                        string xdataType2 = "THEME=" + theme.ThemeId.ToString();

                        List<TypedValue> typefValues2 = new List<TypedValue>{ new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdata2),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataLabel2), new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataType2)};

                        AcFunctions.SetXData(AppModule.AppName, ids, typefValues2);

                        // The label text id is returned, not the circle id. ProcessByPoints relies
                        // on this and reads the returned entity's InsertionPoint.
                        return dbId2;
                }

                return ObjectId.Null;
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);

                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Draws a geometry row for the table of results
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="theme">Theme</param>
        /// <returns></returns>
        private ObjectId DrawRowResult(DataGridViewRow row, Theme theme)
        {
            // DrawRowResult mirrors DrawRow for a row of DtThemeResults. Points come from
            // RESULTS_POINTS by RESULT_ID, and everything goes on the theme's results layers.
            // There is no temporary-layer option.
            try
            {
                Point2dCollection points = new Point2dCollection();
                List<double> bulges = new List<double>();
                int opResult = 0;
                string msgError = string.Empty;
                string strQuery = "SELECT POINT_ID, RESULT_ID, X, Y, Z, BULGE, ORDER_LIST FROM RESULTS_POINTS WHERE RESULT_ID = " +
                    row.Cells["RESULT_ID"].Value.ToString() + " ORDER BY ORDER_LIST";

                DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                if (opResult == -1)
                {
                    lblMsg.Text = msgError;
                    return ObjectId.Null;
                }

                if (opResult == 0)
                {
                    dr.Close();
                    return ObjectId.Null;
                }

                string currentLayer = theme.ResultsLayer;
                string currentLayerLabel = theme.ResultsLayerLabel;

                // RESULT_GEOM_TYPE holds the geometry type of the theme geometry the result came
                // from, so the same 1 to 9 codes choose the drawing path.
                short geomType = Convert.ToInt16(row.Cells["RESULT_GEOM_TYPE"].Value);
                ObjectIdCollection ids = new ObjectIdCollection();

                switch (geomType)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5: //Linear and polygonal entities
                        points = new Point2dCollection();
                        bulges = new List<double>();
                        while (dr.Read())
                        {
                            points.Add(new Point2d(Convert.ToDouble(dr["X"]), Convert.ToDouble(dr["Y"])));
                            bulges.Add(Convert.ToDouble(dr["BULGE"]));
                        }
                        dr.Close();

                        if (points.Count > 1)
                        {
                            bool isPolygonal = geomType == 4 || geomType == 5;
                            ObjectId plId = AcFunctions.AddPolyline(points, bulges, isPolygonal, true, currentLayer);
                            ids.Add(plId);

                            //Adds the label
                            Point3d labPt = new Point3d(Convert.ToDouble(row.Cells["RESULT_LABEL_X"].Value), Convert.ToDouble(row.Cells["RESULT_LABEL_Y"].Value), Convert.ToDouble(row.Cells["RESULT_LABEL_Z"].Value));

                            ObjectId dbId = AcFunctions.AddDbText(row.Cells["RESULT_LABEL_STRING"].Value.ToString(), labPt, AppModule.CurrentPlgProject.HeightTextsLabels, 0, AttachmentPoint.MiddleCenter,
                                null, true, currentLayerLabel, null, null);
                            ids.Add(dbId);

                            string xdata = "ID=" + row.Cells["RESULT_ID"].Value.ToString();
                            string xdataLabel = "LABEL=" + row.Cells["RESULT_LABEL_STRING"].Value.ToString();
                            // Results carry the theme id negated, so a RESULT_ID never matches the
                            // theme geometry drawn with the same GEOM_ID.
                            string xdataType = "THEME=" + (-theme.ThemeId).ToString();

                            List<TypedValue> typefValues = new List<TypedValue>{ new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdata),
                                new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataLabel), new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataType)};

                            AcFunctions.SetXData(AppModule.AppName, ids, typefValues);

                            return plId;
                        }
                        break;

                    case 6:
                    case 7:
                    case 8:
                    case 9: //Punctual entities
                        double r = AppModule.CurrentPlgProject.HeightTextsLabels;
                        dr.Read();
                        Point3d pt = new Point3d(Convert.ToDouble(dr["X"]), Convert.ToDouble(dr["Y"]), Convert.ToDouble(dr["Z"]));
                        dr.Close();
                        //Add circle mark
                        ObjectId cirId = AcFunctions.AddCircle(pt, r, true, currentLayer);
                        ids.Add(cirId);
                        //Adds the label
                        Point3d labPt2 = new Point3d(Convert.ToDouble(row.Cells["RESULT_LABEL_X"].Value), Convert.ToDouble(row.Cells["RESULT_LABEL_Y"].Value), Convert.ToDouble(row.Cells["RESULT_LABEL_Z"].Value));

                        ObjectId dbId2 = AcFunctions.AddDbText(row.Cells["RESULT_LABEL_STRING"].Value.ToString(), labPt2, AppModule.CurrentPlgProject.HeightTextsLabels, 0, AttachmentPoint.MiddleCenter,
                            null, true, currentLayerLabel, null, null);
                        ids.Add(dbId2);

                        string xdata2 = "ID=" + row.Cells["RESULT_ID"].Value.ToString();
                        string xdataLabel2 = "LABEL=" + row.Cells["RESULT_LABEL_STRING"].Value.ToString();
                        // The punctual path also writes the negated theme id, so both result paths
                        // can be found by DrawSelectedResults and SelectionResultChanged.
                        string xdataType2 = "THEME=" + (-theme.ThemeId).ToString();

                        List<TypedValue> typefValues2 = new List<TypedValue>{ new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdata2),
                            new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataLabel2), new TypedValue((int)DxfCode.ExtendedDataAsciiString, xdataType2)};

                        AcFunctions.SetXData(AppModule.AppName, ids, typefValues2);

                        return dbId2;
                }

                return ObjectId.Null;
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);

                return ObjectId.Null;
            }
        }

        /// <summary>
        /// Draw geometry
        /// </summary>
        private void DrawSelectedGeometry()
        {
            // Selected rows are redrawn by removing their drawn copies first and then drawing them
            // again, so pressing the button twice still leaves one copy of each.
            if (CmbCurrentTheme.SelectedIndex <= 0)
                return;

            if (DtThemeGeometry.SelectedRows.Count == 0)
                return;

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                try
                {
                    //Removes all if exists
                    List<int> lstGeomIds = new List<int>();
                    foreach (DataGridViewRow row in DtThemeGeometry.SelectedRows)
                    {
                        // The selected rows' GEOM_ID values are gathered so that any copies of
                        // them already drawn can be found.
                        lstGeomIds.Add(Convert.ToInt32(row.Cells["GEOM_ID"].Value));
                    }

                    if (lstGeomIds.Count > 0)
                    {
                        // The positive theme id is passed, so result entities, which carry the
                        // negated id, are not removed here.
                        ObjectIdCollection ids = AcFunctions.GetObjectsByXDataValue(lstGeomIds, curTheme.ThemeId.Value);
                        if (ids.Count > 0)
                        {
                            AcFunctions.RemoveEntities(ids);
                        }
                    }

                    // The theme layers are made sure to exist before DrawRow puts entities on
                    // them.
                    PrepareThemeLayers();

                    foreach (DataGridViewRow row in DtThemeGeometry.SelectedRows)
                    {
                        // The id returned by DrawRow is not needed here. Failures are reported
                        // inside DrawRow itself.
                        DrawRow(row, curTheme);
                    }
                }
                catch (Exception ex)
                {
                    AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
                }
                finally
                {
                    lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
                }
            }
        }

        /// <summary>
        /// Draw results
        /// </summary>
        private void DrawSelectedResults()
        {
            // Mirrors DrawSelectedGeometry for the results grid, using RESULT_ID and
            // DrawRowResult.
            if (CmbCurrentTheme.SelectedIndex <= 0)
                return;

            if (DtThemeResults.SelectedRows.Count == 0)
                return;

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                try
                {
                    //Removes all if exists
                    List<int> lstGeomIds = new List<int>();
                    foreach (DataGridViewRow row in DtThemeResults.SelectedRows)
                    {
                        lstGeomIds.Add(Convert.ToInt32(row.Cells["RESULT_ID"].Value));
                    }

                    if (lstGeomIds.Count > 0)
                    {
                        // Results are looked up by RESULT_ID and the negated theme id, matching
                        // the ID= and THEME= XData written by DrawRowResult.
                        ObjectIdCollection ids = AcFunctions.GetObjectsByXDataValue(lstGeomIds, -curTheme.ThemeId.Value);
                        if (ids.Count > 0)
                        {
                            AcFunctions.RemoveEntities(ids);
                        }
                    }

                    PrepareThemeLayers();

                    foreach (DataGridViewRow row in DtThemeResults.SelectedRows)
                    {
                        DrawRowResult(row, curTheme);
                    }
                }
                catch (Exception ex)
                {
                    AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
                }
                finally
                {
                    lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
                }
            }
        }

        /// <summary>
        /// Undraw selected geometries
        /// </summary>
        private void UndrawSelectedGeometry()
        {
            // Removes the selected rows' entities from the drawing only. The database rows and
            // grid rows stay.
            if (DtThemeGeometry.SelectedRows.Count == 0)
                return;

            try
            {
                Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;

                if (curTheme != null)
                {
                    // Highlights are cleared first, because the highlighted entities may be the
                    // ones about to be removed.
                    AcFunctions.ClearHighLights();

                    if (DtThemeGeometry.SelectedRows.Count > 0)
                    {
                        List<int> lstGeomIds = new List<int>();
                        foreach (DataGridViewRow row in DtThemeGeometry.SelectedRows)
                        {
                            lstGeomIds.Add(Convert.ToInt32(row.Cells["GEOM_ID"].Value));
                        }

                        if (lstGeomIds.Count > 0)
                        {
                            ObjectIdCollection gIds = AcFunctions.GetObjectsByXDataValue(lstGeomIds, curTheme.ThemeId.Value);
                            if (gIds.Count > 0)
                            {
                                AcFunctions.RemoveEntities(gIds);
                            }
                        }
                    }

                    // EnableButtons refreshes the button states after the drawing has changed.
                    EnableButtons();
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process ended");
            }
        }

        /// <summary>
        /// Select geometry in the drawing
        /// </summary>
        private void SelectionGeometryChanged()
        {
            // Runs on every selection change in the geometry grid while Loading is false. Without
            // a current project nothing in the drawing is touched.
            if (AppModule.CurrentPlgProject == null)
                return;

            // Layers are prepared before RemarkLayer is reset and hatches are added to it.
            AppModule.PrepareLayers();
            PrepareThemeLayers();
            AcFunctions.ClearHighLights();
            // Resetting RemarkLayer clears the hatches left by the previous selection before new
            // ones are made.
            AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                // With no rows selected, the drawing only loses its highlights and remark hatches.
                if (DtThemeGeometry.SelectedRows.Count > 0)
                {
                    List<int> lstGeomIds = new List<int>();
                    foreach (DataGridViewRow row in DtThemeGeometry.SelectedRows)
                    {
                        lstGeomIds.Add(Convert.ToInt32(row.Cells["GEOM_ID"].Value));
                    }

                    if (lstGeomIds.Count > 0)
                    {
                        ObjectIdCollection ids = AcFunctions.GetObjectsByXDataValue(lstGeomIds, curTheme.ThemeId.Value);
                        if (ids.Count > 0)
                        {
                            // Highlighting is always applied. Zooming and remark hatching each
                            // depend on their toolbar toggle, and both toggles start checked.
                            AcFunctions.HighLightEntities(true, ids);
                            if (BtZoomToSelection.Checked)
                            {
                                AcFunctions.ZoomToObjects(ids);
                            }

                            if (BtRemarkGeometry.Checked)
                            {
                                // Marcar fondo de relleno según el tipo de geometría.
                                if(curTheme.GeomType == 2)
                                {
                                    // Only polygonal themes are hatched, because only closed
                                    // shapes can take a solid fill. The hatch goes on RemarkLayer,
                                    // so the next selection change clears it.
                                    AcFunctions.AddHatch(ids, HatchStyle.Normal, HatchPatternType.PreDefined, "SOLID", false, HatchLoopTypes.Outermost, 5, true,
                                0, 1, 1, null, true, true, AppModule.AppSettings.RemarkLayer);
                                }
                            }
                        }
                    }
                }
            }

            // This runs even when nothing was found, so buttons that depend on the selection
            // follow the current selection.
            EnableButtons();
        }

        /// <summary>
        /// Select results in the drawing
        /// </summary>
        private void SelectionResultChanged()
        {
            // Mirrors SelectionGeometryChanged for the results grid. Entities are found by
            // RESULT_ID and the negated theme id.
            if (AppModule.CurrentPlgProject == null)
                return;

            AppModule.PrepareLayers();
            PrepareThemeLayers();
            AcFunctions.ClearHighLights();
            AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                if (DtThemeResults.SelectedRows.Count > 0)
                {
                    List<int> lstGeomIds = new List<int>();
                    foreach (DataGridViewRow row in DtThemeResults.SelectedRows)
                    {
                        lstGeomIds.Add(Convert.ToInt32(row.Cells["RESULT_ID"].Value));
                    }

                    if (lstGeomIds.Count > 0)
                    {
                        ObjectIdCollection ids = AcFunctions.GetObjectsByXDataValue(lstGeomIds, -curTheme.ThemeId.Value);
                        if (ids.Count > 0)
                        {
                            AcFunctions.HighLightEntities(true, ids);
                            if (BtZoomToSelection.Checked)
                            {
                                AcFunctions.ZoomToObjects(ids);
                            }

                            if (BtRemarkGeometry.Checked)
                            {
                                // Marcar fondo de relleno según el tipo de geometría.
                                if (curTheme.GeomType == 2)
                                {
                                    AcFunctions.AddHatch(ids, HatchStyle.Normal, HatchPatternType.PreDefined, "SOLID", false, HatchLoopTypes.Outermost, 5, true,
                                0, 1, 1, null, true, true, AppModule.AppSettings.RemarkLayer);
                                }
                            }
                        }
                    }
                }
            }

            EnableButtons();
        }

        /// <summary>
        /// Edit the selected row geometry
        /// </summary>
        private void EditSelectedGeometry()
        {
            // Edits one theme geometry. For linear or polygonal themes the user picks a
            // replacement entity. For every theme a new label text and a new label position are
            // asked for. The row's data and points are rewritten in one batch, and the row is
            // redrawn.
            if (AppModule.CurrentPlgProject == null)
                return;

            // Exactly one row must be selected. The same rule enables the edit button in
            // EnableButtons.
            if (this.DtThemeGeometry.SelectedRows.Count != 1)
                return;

            try
            {
                // Highlights and remark hatches are cleared so they do not get in the way of the
                // picks that follow.
                AcFunctions.ClearHighLights();
                AcFunctions.ResetLayer(AppModule.AppSettings.RemarkLayer);

                Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;

                if (curTheme != null)
                {
                    DataGridViewRow row = this.DtThemeGeometry.SelectedRows[0];
                    // The list holds the single GEOM_ID. lstGeomIds[0] later becomes the key in
                    // the UPDATE, DELETE and INSERT statements.
                    List<int> lstGeomIds = new List<int>() { Convert.ToInt32(row.Cells["GEOM_ID"].Value) };
                    ObjectIdCollection ids = AcFunctions.GetObjectsByXDataValue(lstGeomIds, curTheme.ThemeId.Value);
                    // The stored label point is the zoom target when nothing is drawn, and the
                    // default offered when a new label position is asked for.
                    Point3d curLabelPoint = new Point3d(Convert.ToDouble(row.Cells["LABEL_X"].Value), Convert.ToDouble(row.Cells["LABEL_Y"].Value), Convert.ToDouble(row.Cells["LABEL_Z"].Value));

                    if (ids != null && ids.Count > 0)
                    {
                        //Zoom to the entity
                        AcFunctions.ZoomToObjects(ids);
                    }
                    else
                    {
                        // If the row is not drawn, the view is centered on its label point with a
                        // radius of 50 drawing units.
                        AcFunctions.ZoomToCenterAndRadius(curLabelPoint, 50);
                    }

                    //Edit geometry
                    string curText = row.Cells["LABEL_STRING"].Value.ToString();
                    // Metrics default to zero and stay zero for punctual themes, where no entity
                    // is picked.
                    ObjectId newObjId = ObjectId.Null;
                    double newArea = 0;
                    double newPerimeter = 0;
                    double newLenght = 0;
                    List<Point3d> newVertices = new List<Point3d>();
                    List<double> newBulges = new List<double>();

                    // Only linear (1) and polygonal (2) themes ask for replacement geometry.
                    // Punctual themes keep ids empty and use the label point further down.
                    if (curTheme.GeomType == 1 || curTheme.GeomType == 2)
                    {
                        //Select for new geometry
                        newObjId = AcFunctions.GetEntity(AppModule.Translate("SELECT_NEW_GEOMETRY", "Select new geometry for the element"), "");
                        // A Null id means the pick was cancelled. The return still runs the
                        // finally block's prompt.
                        if (newObjId != ObjectId.Null)
                        {
                            AcEntity obj = AcFunctions.GetEntityFromObjectId(newObjId);
                            if (obj == null)
                                return;

                            if (curTheme.GeomType == 1)
                            {
                                // A linear theme accepts only polylines, lines and arcs. Any other
                                // entity ends the edit with a message, and nothing is written.
                                if (obj.EntityName != "POLYLINE" && obj.EntityName != "LINE" && obj.EntityName != "ARC")
                                {
                                    AcFunctions.PrompMsg(AppModule.Translate("NOT_IS_LINEAR_OBJECT", "The selected object not is a linear object"), true, true);
                                    return;
                                }
                            }
                            else if (curTheme.GeomType == 2)
                            {
                                // A polygonal theme accepts only polygons and circles.
                                if (obj.EntityName != "POLYGON" && obj.EntityName != "CIRCLE")
                                {
                                    AcFunctions.PrompMsg(AppModule.Translate("NOT_IS_POLYGONAL_OBJECT", "The selected object is not a polygon feature"), true, true);
                                    return;
                                }
                            }
                            // The picked entity's Lenght becomes both the perimeter and the
                            // length, as in LoadGeometries.
                            newArea = obj.Area;
                            newPerimeter = obj.Lenght;
                            newLenght = obj.Lenght;
                            foreach (Point3d item in obj.Vertex)
                            {
                                newVertices.Add(item);
                            }
                            foreach (double item in obj.Bulges)
                            {
                                newBulges.Add(item);
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    //Select a string for label
                    string nText = AcFunctions.GetStringFromUser(AppModule.Translate("SET_TEXT_FOR_LABEL", "Set text for label"), false, true, curText);
                    // A null result means the user cancelled the prompt. An entry of spaces only
                    // is rejected separately below.
                    if (nText == null)
                        return;

                    if (string.IsNullOrWhiteSpace(nText))
                    {
                        AcFunctions.PrompMsg(AppModule.Translate("INVALID_STRING", "The entered text is invalid"), true, true);

                        return;
                    }

                    //Ask for new label point
                    var labelPoint = AcFunctions.GetPointObj(AppModule.Translate("SET_POSITION_LABEL_PUNTUAL", "Set position for label"), false, true, curLabelPoint);
                    // A null point keeps the stored label position.
                    if (labelPoint != null)
                    {
                        curLabelPoint = (Point3d)labelPoint;
                    }

                    // For punctual themes the single stored point is set to the new label point,
                    // so the mark moves with the label.
                    if (curTheme.GeomType == 3)
                    {
                        //If is punctual a new object need to be create and the points added
                        newVertices = new List<Point3d>();
                        newBulges = new List<double>();
                        newVertices.Add(curLabelPoint);
                        newBulges.Add(0);
                    }

                    List<string> sqlSentences = new List<string>();

                    // The batch updates the geometry row, deletes all its points and inserts the
                    // new ones. The delete runs before the inserts, so the new points fully
                    // replace the old set.
                    sqlSentences.Add("UPDATE THEMES_GEOMETRY SET LABEL_STRING = '" + nText.Replace("'", "''") + "', LABEL_X = " + curLabelPoint.X.ToString().Replace(",", ".") +
                        ", LABEL_Y = " + curLabelPoint.Y.ToString().Replace(",", ".") + ", LABEL_Z = " + curLabelPoint.Z.ToString().Replace(",", ".") + ", AREA = " + newArea.ToString().Replace(",", ".") +
                        ", PERIMETER = " + newPerimeter.ToString().Replace(",", ".") + ", LENGHT = " + newLenght.ToString().Replace(",", ".") + " WHERE GEOM_ID = " + lstGeomIds[0].ToString());

                    sqlSentences.Add("DELETE FROM THEMES_POINTS WHERE GEOM_ID = " + lstGeomIds[0].ToString());
                    for (int ip = 0; ip < newVertices.Count; ip++)
                    {
                        // ORDER_LIST restarts at 0 and follows the vertex order of the picked
                        // entity.
                        sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + lstGeomIds[0].ToString() + ", " +
                                            newVertices[ip].X.ToString().Replace(",", ".") + ", " + newVertices[ip].Y.ToString().Replace(",", ".") + ", " + newVertices[ip].Z.ToString().Replace(",", ".") +
                                            ", " + newBulges[ip].ToString().Replace(",", ".") + ", " + ip.ToString() + ") ");
                    }

                    string strError = string.Empty;
                    bool opResult = AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref strError);

                    // The grid row is updated in place only after the database accepted the whole
                    // batch. On failure the grid keeps its old values.
                    if (opResult)
                    {
                        //Update grid
                        row.Cells["LABEL_STRING"].Value = nText;
                        row.Cells["LABEL_X"].Value = curLabelPoint.X;
                        row.Cells["LABEL_Y"].Value = curLabelPoint.Y;
                        row.Cells["LABEL_Z"].Value = curLabelPoint.Z;
                        row.Cells["AREA"].Value = newArea;
                        row.Cells["PERIMETER"].Value = newPerimeter;
                        row.Cells["LENGHT"].Value = newLenght;

                        bool pickedIsDrawn = false;
                        // Without a picked entity, for punctual themes, only the previously drawn
                        // copies are removed before redrawing.
                        if (newObjId == ObjectId.Null)
                        {
                            AcFunctions.RemoveEntities(ids);
                        }
                        else
                        {
                            // The picked entity may itself be one of the row's drawn copies. In
                            // that case removing ids already deletes it. Otherwise the picked
                            // entity is deleted separately, because the redraw replaces it with a
                            // tagged copy built from the stored points.
                            foreach (ObjectId item in ids)
                            {
                                if (item.Equals(newObjId))
                                {
                                    pickedIsDrawn = true;
                                    break;
                                }
                            }
                            AcFunctions.RemoveEntities(ids);
                            if (!pickedIsDrawn)
                                AcFunctions.RemoveEntity(newObjId);
                        }

                        // DrawSelectedGeometry redraws the still-selected row from the database,
                        // so the drawing shows the values just saved.
                        DrawSelectedGeometry();

                        lblMsg.Text = AppModule.Translate("GEOMETRY_DATA_UPDATED", "Entity data updated");
                    }
                    else
                    {
                        lblMsg.Text = AppModule.Translate("ERRORS_UPDATING", "Errors occurred updating polygon data");
                        AcFunctions.PrompMsg("Error: " + strError, true, true);
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // Every exit path, including early returns and cancels, ends with this prompt.
                AcFunctions.PrompMsg(AppModule.Translate("PROCESS_ENDED", "Process endend"), true, true);
            }
        }

        /// <summary>
        /// Clear geometric values
        /// </summary>
        private void ClearGeometries()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                string strError = string.Empty;
                // Points are deleted before their parent rows because each points DELETE finds its
                // ids through a subquery on the parent table. If THEMES_GEOMETRY were emptied
                // first, the subquery would match nothing and the points would stay. The same
                // order holds for results.
                string[] strSQL = {
                    "DELETE FROM THEMES_POINTS WHERE GEOM_ID IN (SELECT GEOM_ID FROM THEMES_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString() + ")",
                    "DELETE FROM THEMES_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString(),
                    "DELETE FROM RESULTS_POINTS WHERE RESULT_ID IN (SELECT RESULT_ID FROM RESULTS_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString() + ")",
                    "DELETE FROM RESULTS_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString()
                };
                //Execute
                if (AppModule.db.ExecuteSQL(strSQL, ref strError))
                {
                    lblMsg.Text = AppModule.Translate("ALL_ROWS_REMOVED", "All rows removed.");
                    // GetGeometryFromTheme reloads the now empty geometry list and clears the
                    // results grid itself. The explicit clear after it keeps the grid empty as
                    // well.
                    GetGeometryFromTheme();
                    DtThemeResults.Rows.Clear();
                }
                else
                {
                    lblMsg.Text = strError;
                }
            }
        }

        /// <summary>
        /// Removes the selected geometries
        /// </summary>
        private void RemoveSelectedGeometries()
        {
            if (AppModule.CurrentPlgProject == null)
                return;

            if (DtThemeGeometry.SelectedRows.Count == 0)
                return;

            // The selected ids are joined into a list for the IN clauses. For example, rows 12, 15
            // and 20 give "12, 15, 20".
            string geomRows = string.Empty;
            //Defines the condition for remove
            foreach (DataGridViewRow dr in DtThemeGeometry.SelectedRows)
            {
                if (string.IsNullOrEmpty(geomRows))
                    geomRows = dr.Cells["GEOM_ID"].Value.ToString();
                else
                    geomRows += ", " + dr.Cells["GEOM_ID"].Value.ToString();
            }

            if (!string.IsNullOrEmpty(geomRows))
            {
                string strError = string.Empty;
                // After the selected geometries go, the last two statements delete every result,
                // in any theme, whose TH_GEOM_ID no longer exists in THEMES_GEOMETRY. Points are
                // again deleted before their parent rows.
                string[] strSQL = {
                    "DELETE FROM THEMES_POINTS WHERE GEOM_ID IN (" + geomRows + ")",
                    "DELETE FROM THEMES_GEOMETRY WHERE GEOM_ID IN (" + geomRows + ")",
                    "DELETE FROM RESULTS_POINTS WHERE RESULT_ID IN (SELECT RESULT_ID FROM RESULTS_GEOMETRY WHERE TH_GEOM_ID NOT IN (SELECT GEOM_ID FROM THEMES_GEOMETRY))",
                    "DELETE FROM RESULTS_GEOMETRY WHERE TH_GEOM_ID NOT IN (SELECT GEOM_ID FROM THEMES_GEOMETRY)"
                };

                // The results of the removed geometries go with them; the grid is emptied.
                DtThemeResults.Rows.Clear();

                //Execute
                if (AppModule.db.ExecuteSQL(strSQL, ref strError))
                {
                    // Grid rows are removed only after the database accepted all four statements.
                    // On failure the geometry grid is left as it was.
                    foreach (DataGridViewRow dr in DtThemeGeometry.SelectedRows)
                    {
                        DtThemeGeometry.Rows.Remove(dr);
                    }
                }
                else
                {
                    lblMsg.Text = strError;
                }
            }
        }

        /// <summary>
        /// Export geometry to excel
        /// </summary>
        private void ExportGeometryToExcel()
        {
            // Exports every row of the geometry grid, not only the selected ones, into a workbook
            // with one sheet for geometries and one for their vertices.
            if (AppModule.CurrentPlgProject == null || DtThemeGeometry.Rows.Count == 0)
                return;

            try
            {
                Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;

                if (curTheme != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog()
                    {
                        Title = AppModule.Translate("EXPORT_GEOMETRY_TO_EXCEL", "Export current geometries to Mirosoft Excel"),
                        Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx"),
                        FileName = ""
                    };

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        XlsWorkBook workBook = new XlsWorkBook();

                        //Define sheet name by default
                        string mainSheet = "";
                        string vertexSheet = "";
                        // The main sheet name depends on the theme type, and all three types share
                        // the vertex sheet name.
                        switch (curTheme.GeomType)
                        {
                            case 1://Linear
                                mainSheet = AppModule.SheetLinearName;
                                vertexSheet = AppModule.SheetVertexName;
                                break;
                            case 2://Polygonal
                                mainSheet = AppModule.SheetPolygName;
                                vertexSheet = AppModule.SheetVertexName;
                                break;
                            case 3://Punctual
                                mainSheet = AppModule.SheetPointsName;
                                vertexSheet = AppModule.SheetVertexName;
                                break;
                        }

                        //Main sheet
                        if (!string.IsNullOrWhiteSpace(mainSheet))
                        {
                            // Theme types other than 1 to 3 leave mainSheet empty. Then nothing is
                            // written, and no file is saved.
                            workBook.AddWorkSheet(mainSheet);

                            //Vertex sheet
                            workBook.AddWorkSheet(vertexSheet);

                            //Set columns in main sheet
                            workBook.SetCellValue(mainSheet, 1, 1, "GEOM_ID");
                            // Row 1 of each sheet holds the column names. The importer skips that
                            // row and reads its data by column position.
                            workBook.SetColumnType(mainSheet, 1, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 2, "THEME_ID");
                            workBook.SetColumnType(mainSheet, 2, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 3, "GEOM_TYPE");
                            workBook.SetColumnType(mainSheet, 3, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 4, "LABEL_STRING");
                            workBook.SetColumnType(mainSheet, 4, XLDataType.Text);
                            workBook.SetCellValue(mainSheet, 1, 5, "LABEL_X"); workBook.SetColumnType(mainSheet, 5, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 6, "LABEL_Y"); workBook.SetColumnType(mainSheet, 6, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 7, "LABEL_Z"); workBook.SetColumnType(mainSheet, 7, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 8, "AREA"); workBook.SetColumnType(mainSheet, 8, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 9, "PERIMETER"); workBook.SetColumnType(mainSheet, 9, XLDataType.Number);
                            workBook.SetCellValue(mainSheet, 1, 10, "LENGHT"); workBook.SetColumnType(mainSheet, 10, XLDataType.Number);

                            //Set columns in sub sheet
                            workBook.SetCellValue(vertexSheet, 1, 1, "POINT_ID"); workBook.SetColumnType(vertexSheet, 1, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 2, "GEOM_ID"); workBook.SetColumnType(vertexSheet, 2, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 3, "X"); workBook.SetColumnType(vertexSheet, 3, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 4, "Y"); workBook.SetColumnType(vertexSheet, 4, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 5, "Z"); workBook.SetColumnType(vertexSheet, 5, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 6, "BULGE"); workBook.SetColumnType(vertexSheet, 6, XLDataType.Number);
                            workBook.SetCellValue(vertexSheet, 1, 7, "ORDER_LIST"); workBook.SetColumnType(vertexSheet, 7, XLDataType.Number);

                            //Configures autofilter in both sheets
                            workBook.GetWorkSheet(mainSheet).SetAutoFilter(true);
                            // Autofilter is switched on for both sheets.
                            workBook.GetWorkSheet(vertexSheet).SetAutoFilter(true);

                            int opResult = 0;
                            string msgError = string.Empty;

                            lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + " " + DtThemeGeometry.Rows.Count.ToString() + " " + AppModule.Translate("ROWS", "Rows");

                            //Process
                            progressBar1.Minimum = 0;
                            progressBar1.Maximum = DtThemeGeometry.Rows.Count;
                            progressBar1.Value = 0;
                            progressBar1.Visible = true;
                            // Both sheet row counters start at the header row and are raised
                            // before each write, so data starts on row 2.
                            int rowM = 1;
                            int rowV = 1;
                            foreach (DataGridViewRow row in DtThemeGeometry.Rows)
                            {
                                if (progressBar1.Value < progressBar1.Maximum)
                                    progressBar1.Value++;
                                Application.DoEvents();

                                string strQuery = "SELECT POINT_ID, GEOM_ID, X, Y, Z, BULGE, ORDER_LIST FROM THEMES_POINTS WHERE GEOM_ID = " +
                                    row.Cells["GEOM_ID"].Value.ToString() + " ORDER BY ORDER_LIST";

                                DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                                // On a query error the method returns before XlsSave, so no file
                                // is written. The finally block still hides the progress bar.
                                if (opResult == -1)
                                {
                                    lblMsg.Text = msgError;
                                    return;
                                }

                                // A geometry with no point rows is skipped completely and gets no
                                // line in the main sheet.
                                if (opResult == 0)
                                {
                                    continue;
                                }

                                rowM++;

                                //Set row in main sheet
                                workBook.SetCellValue(mainSheet, rowM, 1, row.Cells["GEOM_ID"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 2, row.Cells["THEME_ID"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 3, row.Cells["GEOM_TYPE"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 4, row.Cells["LABEL_STRING"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 5, row.Cells["LABEL_X"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 6, row.Cells["LABEL_Y"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 7, row.Cells["LABEL_Z"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 8, row.Cells["AREA"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 9, row.Cells["PERIMETER"].Value);
                                workBook.SetCellValue(mainSheet, rowM, 10, row.Cells["LENGHT"].Value);

                                // Vertex rows are appended one after another across all
                                // geometries. Their GEOM_ID column is the only link to the main
                                // sheet, and ImportGeometriesFromExcel matches on it.
                                while (dr.Read())
                                {
                                    rowV++;

                                    //Set row in vertex sheet
                                    workBook.SetCellValue(vertexSheet, rowV, 1, Convert.ToInt32(dr["POINT_ID"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 2, Convert.ToInt32(dr["GEOM_ID"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 3, Convert.ToDouble(dr["X"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 4, Convert.ToDouble(dr["Y"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 5, Convert.ToDouble(dr["Z"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 6, Convert.ToDouble(dr["BULGE"]));
                                    workBook.SetCellValue(vertexSheet, rowV, 7, Convert.ToInt32(dr["ORDER_LIST"]));
                                }
                            }

                            // The workbook is saved once, after all rows are written.
                            workBook.XlsSave(dlg.FileName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Import geometries from excel
        /// </summary>
        private void ImportGeometriesFromExcel()
        {
            // Reads a workbook laid out like ExportGeometryToExcel's output. The first sheet holds
            // geometries and the second holds vertices. The sheets are found by position, not by
            // name.
            if (AppModule.CurrentPlgProject == null)
                return;

            try
            {
                OpenFileDialog dlg = new OpenFileDialog()
                {
                    Title = AppModule.Translate("LOAD_POLYGONS_FROM_EXCEL", "Load polygons from Microsoft Excel"),
                    Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx"),
                    FileName = ""
                };
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    XlsWorkBook workBook = new XlsWorkBook(dlg.FileName);

                    IXLWorksheet geomSheet = workBook.GetWorkSheet(1);
                    if (geomSheet == null)
                        return;

                    IXLWorksheet vertexSheet = workBook.GetWorkSheet(2);
                    if (vertexSheet == null)
                        return;

                    int numRows = 0;
                    // row starts at the header row and is raised before each read, so data rows
                    // start at 2. numRows counts the rows for the status text.
                    int row = 1;
                    while (true)
                    {
                        List<string> sqlSentences = new List<string>();
                        string msgError = string.Empty;
                        row++;
                        numRows++;

                        // The scan stops at the first row whose first cell is missing or empty.
                        // Geometry rows must therefore be contiguous.
                        if (workBook.GetCellValue(geomSheet, row, 1) == null)
                            break;

                        if (string.IsNullOrEmpty(workBook.GetCellValue(geomSheet, row, 1).ToString()))
                            break;

                        lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + " " + AppModule.Translate("ROW", "Row") + " " + numRows.ToString();

                        // Each imported row gets a new GEOM_ID from the database. The GEOM_ID in
                        // the sheet is used only to find its vertex rows.
                        int geomMaxid = AppModule.db.GetMaxFromTable("THEMES_GEOMETRY", "GEOM_ID", true, ref msgError);

                        // If no id can be got, this row is reported and skipped, and the loop goes
                        // on to the next row.
                        if (geomMaxid <= 0)
                        {
                            AcFunctions.PrompMsg("Error: " + msgError, true, true);
                            continue;
                        }

                        int geomId = Convert.ToInt32(workBook.GetCellValue(geomSheet, row, 1));
                        // THEME_ID is taken from the sheet, not from the selected theme, so rows
                        // can land in another theme than the one shown.
                        int themeId = Convert.ToInt32(workBook.GetCellValue(geomSheet, row, 2));
                        int geomType = Convert.ToInt32(workBook.GetCellValue(geomSheet, row, 3));
                        string labelString = Convert.ToString(workBook.GetCellValue(geomSheet, row, 4));
                        double labelX = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 5));
                        double labelY = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 6));
                        double labelZ = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 7));
                        double area = 0, perimeter = 0, lenght = 0;
                        // Area, perimeter and length stay 0 when their cells do not hold numbers,
                        // for example the blank length cell of a polygon row.
                        if (AcFunctions.IsNumeric(workBook.GetCellValue(geomSheet, row, 8).ToString()))
                            area = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 8));
                        if (AcFunctions.IsNumeric(workBook.GetCellValue(geomSheet, row, 9).ToString()))
                            perimeter = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 9));
                        if (AcFunctions.IsNumeric(workBook.GetCellValue(geomSheet, row, 10).ToString()))
                            lenght = Convert.ToDouble(workBook.GetCellValue(geomSheet, row, 10));

                        sqlSentences.Add("INSERT INTO THEMES_GEOMETRY (GEOM_ID, THEME_ID, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, " +
                            "PERIMETER, LENGHT) VALUES (" + geomMaxid.ToString() + ", " + themeId.ToString() + ", " + geomType.ToString() + ", '" + labelString.Replace("'", "''") + "', " +
                            labelX.ToString().Replace(",", ".") + ", " + labelY.ToString().Replace(",", ".") + ", " + labelZ.ToString().Replace(",", ".") + ", " +
                            area.ToString().Replace(",", ".") + ", " + perimeter.ToString().Replace(",", ".") + ", " + lenght.ToString().Replace(",", ".") + ")");

                        //Checks if rows in vertex row are of current geom_id
                        int rowVertex = 1;
                        // The vertex sheet is scanned from row 2 for each geometry. Example:
                        // vertex rows 2 to 4 have GEOM_ID 7 and rows 5 to 6 have GEOM_ID 9. For
                        // geometry 9, rows 2 to 4 do not match, the scan reaches row 5, reads rows
                        // 5 and 6, and then runs the batch.
                        while (true)
                        {
                            rowVertex++;

                            if (workBook.GetCellValue(vertexSheet, rowVertex, 1) == null)
                                break;

                            if (string.IsNullOrEmpty(workBook.GetCellValue(vertexSheet, rowVertex, 1).ToString()))
                                break;

                            // Only one run of consecutive matching rows is read. The run ends at
                            // the first row with a different GEOM_ID or an empty first cell.
                            while (workBook.GetCellValue(vertexSheet, rowVertex, 2) != null && !string.IsNullOrEmpty(workBook.GetCellValue(vertexSheet, rowVertex, 1).ToString()) &&
                                Convert.ToInt32(workBook.GetCellValue(vertexSheet, rowVertex, 2)) == geomId)
                            {
                                //Add vertex
                                double x = Convert.ToDouble(workBook.GetCellValue(vertexSheet, rowVertex, 3));
                                double y = Convert.ToDouble(workBook.GetCellValue(vertexSheet, rowVertex, 4));
                                double z = Convert.ToDouble(workBook.GetCellValue(vertexSheet, rowVertex, 5));
                                double bulge = Convert.ToDouble(workBook.GetCellValue(vertexSheet, rowVertex, 6));
                                int orderL = Convert.ToInt32(workBook.GetCellValue(vertexSheet, rowVertex, 7));

                                // Vertices are stored under the newly assigned geomMaxid, and keep
                                // the ORDER_LIST from the sheet.
                                sqlSentences.Add("INSERT INTO THEMES_POINTS (GEOM_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + geomMaxid.ToString() + ", " +
                                    x.ToString().Replace(",", ".") + ", " + y.ToString().Replace(",", ".") + ", " + z.ToString().Replace(",", ".") + ", " + bulge.ToString().Replace(",", ".") +
                                    ", " + orderL.ToString() + ")");

                                rowVertex++;
                            }

                            // More than one sentence means at least one vertex was found, so the
                            // geometry and its points run as one batch and the scan ends. A
                            // geometry with no matching vertex rows never reaches this point, so
                            // it is not inserted.
                            if (sqlSentences.Count > 1)
                            {
                                if (!AppModule.db.ExecuteSQL(sqlSentences.ToArray(), ref msgError))
                                {
                                    AcFunctions.PrompMsg("Error: " + msgError, true, true);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                // The finally block clears the command prompt and the status, then reloads the
                // grids whatever happened.
                AcFunctions.PrompMsg(string.Empty, true, true);
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;

                GetGeometryFromTheme();
            }
        }

        /// <summary>
        /// Calculate all intersections
        /// </summary>
        private void CalculateIntersections()
        {
            // Runs the whole process. It deletes the theme's old results, draws every original
            // parcel on the temporary layer, passes the parcel ids to the processor for the
            // theme's type and reloads the results grid.
            try
            {
                Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
                if (curTheme != null)
                {
                    //Clear the last results for this segmentation
                    lblMsg.Text = AppModule.Translate("CLEAR_CURRENT_RESULTS", "Clearing current results") + "...";
                    Application.DoEvents();

                    int opResult = 0;
                    string msgError = string.Empty;
                    // Old results of this theme go first, points before their parent rows, so a
                    // rerun does not add to earlier results.
                    List<string> sentences = new List<string>()
                    {
                        "DELETE FROM RESULTS_POINTS WHERE RESULT_ID IN (SELECT RESULT_ID FROM RESULTS_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString() + ") ",
                        "DELETE FROM RESULTS_GEOMETRY WHERE THEME_ID = " + curTheme.ThemeId.ToString()
                    };

                    //Process
                    if (!AppModule.db.ExecuteSQL(sentences.ToArray(), ref msgError))
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);
                        return;
                    }

                    //Clear grid
                    DtThemeResults.Rows.Clear();

                    //Clear temporals
                    if (AcFunctions.ExistLayer(AppModule.AppSettings.TempLayer) == ObjectId.Null)
                    {
                        // The temporary layer is created if missing, otherwise reset, so that only
                        // the parcels drawn below are on it.
                        AcFunctions.CreateLayer(AppModule.AppSettings.TempLayer, Color.FromColorIndex(ColorMethod.ByAci, AppModule.AppSettings.ACITempLayerColor));
                    }
                    else
                    {
                        AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);
                    }

                    //Get original polygons
                    ObjectIdCollection parcelsIds = new ObjectIdCollection();
                    opResult = 0;
                    msgError = string.Empty;
                    // All original polygons are read, with no theme filter. Every theme is
                    // intersected with the same set of parcels.
                    string strQuery = "SELECT ORIGINAL_POLYGON_ID, LABEL_STRING, LABEL_X, LABEL_Y, LABEL_Z, AREA, PERIMETER " +
                        "FROM ORIGINAL_POLYGONS";

                    DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                    // A null reader is treated like an empty result and ends the process with the
                    // same message.
                    if (dr != null)
                    {
                        if (opResult == -1)
                        {
                            AcFunctions.PrompMsg("Error: " + msgError, true, true);
                            return;
                        }
                        if (opResult == 0)
                        {
                            AcFunctions.PrompMsg("Error: " + AppModule.Translate("ORIGINAL_GEOMETRY_NOT_FOUND", "Original geometry not found"), false, false);
                            return;
                        }
                    }
                    else
                    {
                        AcFunctions.PrompMsg("Error: " + AppModule.Translate("ORIGINAL_GEOMETRY_NOT_FOUND", "Original geometry not found"), false, false);
                        return;
                    }

                    while (dr.Read())
                    {
                        msgError = string.Empty;
                        opResult = 0;
                        strQuery = "SELECT VERTEX_ID, ORIGINAL_POLYGON_ID, X, Y, Z, BULGE, ORDER_LIST FROM ORIGINAL_POLYGONS_VERTEX " +
                            "WHERE ORIGINAL_POLYGON_ID = " + dr["ORIGINAL_POLYGON_ID"].ToString() + " ORDER BY ORDER_LIST";

                        // A second reader is opened for each parcel's vertices while the outer
                        // reader is still open.
                        DbDataReader draux = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                        if (draux != null)
                        {
                            if (opResult == -1)
                            {
                                AcFunctions.PrompMsg("Error: " + msgError, true, true);
                                // A parcel whose vertices cannot be read is reported and skipped,
                                // and the rest are still processed.
                                continue;
                            }
                            if (opResult == 0)
                            {
                                AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_VERTEX_FOR_PARCEL", "No vertices found for parcel") + " " + dr["LABEL_STRING"].ToString(), true, true);
                                draux.Close();
                                continue;
                            }
                        }
                        else
                        {
                            AcFunctions.PrompMsg("Error: " + AppModule.Translate("NO_VERTEX_FOR_PARCEL", "No vertices found for parcel") + " " + dr["LABEL_STRING"].ToString(), true, true);
                            continue;
                        }

                        //Create temporal
                        Point3dCollection puntos = new Point3dCollection();
                        List<double> bulges = new List<double>();
                        while (draux.Read())
                        {
                            puntos.Add(new Point3d(Convert.ToDouble(draux["X"]), Convert.ToDouble(draux["Y"]), Convert.ToDouble(draux["Z"])));
                            bulges.Add(Convert.ToDouble(draux["BULGE"]));
                        }
                        draux.Close();

                        // Fewer than three vertices cannot enclose an area, so such parcels are
                        // not drawn or processed.
                        if (puntos.Count > 2)
                        {
                            // Each parcel is drawn as a closed polyline on the temporary layer.
                            ObjectId plId = AcFunctions.AddPolyline(puntos, bulges, true, true, AppModule.AppSettings.TempLayer);
                            if (plId != ObjectId.Null)
                            {
                                //Append the temporal parcel for process
                                ObjectIdCollection tmpIds = new ObjectIdCollection();
                                tmpIds.Add(plId);
                                // The parcel polyline is tagged with the parcel id, its label and
                                // TEMP=YES. The processors read the parcel's id and label back
                                // from this entity.
                                List<TypedValue> typefValues = new List<TypedValue>{ new TypedValue((int)DxfCode.ExtendedDataAsciiString, "ID=" + dr["ORIGINAL_POLYGON_ID"].ToString()),
                                new TypedValue((int)DxfCode.ExtendedDataAsciiString, "LABEL=" + dr["LABEL_STRING"].ToString()), new TypedValue((int)DxfCode.ExtendedDataAsciiString, "TEMP=YES")};
                                AcFunctions.SetXData(AppModule.AppName, tmpIds, typefValues);

                                parcelsIds.Add(plId);

                                //Draw original labels
                                Point3d labPt = new Point3d(Convert.ToDouble(dr["LABEL_X"]), Convert.ToDouble(dr["LABEL_Y"]), Convert.ToDouble(dr["LABEL_Z"]));

                                ObjectId dbId = AcFunctions.AddDbText(dr["LABEL_STRING"].ToString(), labPt, AppModule.CurrentPlgProject.HeightTextsLabels, 0, AttachmentPoint.MiddleCenter,
                                    null, true, AppModule.AppSettings.TempLayer, null, null);

                                ObjectIdCollection tmpIdLabel = new ObjectIdCollection();
                                tmpIdLabel.Add(dbId);

                                // The parcel label text gets the same XData as the polyline.
                                AcFunctions.SetXData(AppModule.AppName, tmpIdLabel, typefValues);
                            }
                        }
                    }

                    //Report the parcels obtained
                    AcFunctions.PrompMsg(parcelsIds.Count.ToString() + " " + AppModule.Translate("PARCELS_OBTAINED", "Parcels obtained"), true, true);

                    // Theme types other than 1 to 3 run no processor, but the results grid is
                    // still reloaded below.
                    switch (curTheme.GeomType)
                    {
                        case 1: //Linear
                            ProcessByLines(parcelsIds, curTheme);
                            break;
                        case 2: //Polygonal
                            ProcessByPolygons(parcelsIds, curTheme);
                            break;
                        case 3: //Punctual
                            ProcessByPoints(parcelsIds, curTheme);
                            break;
                    }

                    GetResultsGeometry(curTheme);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                AcFunctions.PrompMsg("", true, true);
                lblMsg.Text = AppModule.Translate("PROCESS_ENDED", "Process endend");
                progressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Process linear theme
        /// </summary>
        /// <param name="plIds">Parcel Ids</param>
        /// <param name="theme">Theme</param>
        private void ProcessByLines(ObjectIdCollection plIds, Theme theme)
        {
            // For each theme geometry, a temporary copy is drawn. Its pieces inside each parcel
            // come from SegmentsInPolygon, and each piece is stored as one result with its own
            // vertices.
            try
            {
                int p = 0;

                //Progress bar
                progressBar1.Minimum = 0;
                // Progress is counted in theme geometries, not parcels.
                progressBar1.Maximum = DtThemeGeometry.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                //Draw all geometry in the drawing and explode by parcels
                foreach (DataGridViewRow row in DtThemeGeometry.Rows)
                {
                    p++;
                    lblMsg.Text = AppModule.Translate("PROCESSING_GEOMETRY", "Processing geometries") + "(" + p.ToString() + "/" + DtThemeGeometry.Rows.Count.ToString() + ") ";

                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value++;
                    Application.DoEvents();

                    // The theme geometry is drawn once, on the temporary layer, and then tested
                    // against every parcel.
                    ObjectId plId = DrawRow(row, theme, true);

                    foreach (ObjectId plIdTemp in plIds)
                    {
                        AcEntity plTemp = AcFunctions.GetEntityFromObjectId(plIdTemp);
                        // The parcel entity's DatabaseId and TextString become the result's
                        // ORIGINAL_POLYGON_ID and ORIGINAL_LABEL_STRING.
                        int idParcel = plTemp.DatabaseId;
                        string labelParcel = plTemp.TextString;
                        int lnId = Convert.ToInt32(row.Cells["GEOM_ID"].Value);
                        string lnLabel = row.Cells["LABEL_STRING"].Value.ToString();
                        int lnType = Convert.ToInt16(row.Cells["GEOM_TYPE"].Value);

                        // A parcel that the line does not cross gives null or an empty list and
                        // adds no results.
                        List<AcEntity> transLns = AcFunctions.SegmentsInPolygon(plId, plIdTemp);

                        if (transLns != null && transLns.Count > 0)
                        {
                            //Insert intersections in results table
                            foreach (AcEntity translns in transLns)
                            {
                                //Add segment in results
                                string msgError = "";
                                // A new RESULT_ID is asked for each piece, after the previous
                                // piece's insert has run. The label "RST-<id>" follows from it,
                                // for example RST-31.
                                int maxResult = AppModule.db.GetMaxFromTable("RESULTS_GEOMETRY", "RESULT_ID", true, ref msgError);
                                if (maxResult > 0)
                                {
                                    string resultLabel = "RST-" + maxResult.ToString();

                                    double labelX = translns.LabelPoint.X;
                                    double labelY = translns.LabelPoint.Y;
                                    double labelZ = translns.LabelPoint.Z;
                                    double labelArea = translns.Area;
                                    double labelLenght = translns.Lenght;
                                    // For linear results the piece's length is stored as both
                                    // perimeter and length.
                                    double labelPerimeter = translns.Lenght;

                                    List<string> sentences = new List<string>();
                                    sentences.Add("INSERT INTO RESULTS_GEOMETRY (RESULT_ID, THEME_ID, ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING, TH_GEOM_ID, TH_LABEL_STRING, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, " +
                                        "LABEL_Z, AREA, PERIMETER, LENGHT) VALUES (" + maxResult.ToString() + ", " + theme.ThemeId.ToString() + ", " + idParcel.ToString() + ", '" + labelParcel.Replace("'", "''") +
                                        "', " + lnId.ToString() + ", '" + lnLabel.Replace("'", "''") + "', " + lnType.ToString() + ", '" + resultLabel.Replace("'", "''") +
                                        "', " + labelX.ToString().Replace(",", ".") + ", " + labelY.ToString().Replace(",", ".") + ", " + labelZ.ToString().Replace(",", ".") + ", " + labelArea.ToString().Replace(",", ".") + ", " +
                                        labelPerimeter.ToString().Replace(",", ".") + ", " + labelLenght.ToString().Replace(",", ".") + ") ");

                                    // Each vertex of the piece is stored with its bulge, and
                                    // ORDER_LIST counts from 0.
                                    for (int s = 0; s < translns.Vertex.Count; s++)
                                    {
                                        sentences.Add("INSERT INTO RESULTS_POINTS (RESULT_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + maxResult.ToString() + ", " +
                                            translns.Vertex[s].X.ToString().Replace(",", ".") + ", " + translns.Vertex[s].Y.ToString().Replace(",", ".") + ", " + translns.Vertex[s].Z.ToString().Replace(",", ".") + ", " + "" +
                                            translns.Bulges[s].ToString().Replace(",", ".") + ", " + s.ToString() + ") ");
                                    }

                                    if (!AppModule.db.ExecuteSQL(sentences.ToArray(), ref msgError))
                                    {
                                        AcFunctions.PrompMsg("Error: " + msgError, true, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                progressBar1.Visible = false;
                // Resetting the temporary layer at the end clears the parcels and geometry copies
                // that CalculateIntersections and this loop put there.
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);
            }
        }

        /// <summary>
        /// Process polygonal theme
        /// </summary>
        /// <param name="plIds">Parcel Ids</param>
        /// <param name="theme">Theme</param>
        private void ProcessByPolygons(ObjectIdCollection plIds, Theme theme)
        {
            // For each theme polygon, a region is made from it and from each parcel, and the two
            // regions are intersected. Each outline of the intersection becomes one result with
            // its area and perimeter.
            try
            {
                int p = 0;

                //Progress bar
                progressBar1.Minimum = 0;
                progressBar1.Maximum = DtThemeGeometry.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                string strErrorDraw = string.Empty;

                //Draw all geometry in the drawing and explode by parcels
                foreach (DataGridViewRow row in DtThemeGeometry.Rows)
                {
                    p++;
                    lblMsg.Text = AppModule.Translate("PROCESSING_GEOMETRY", "Processing geometries") + "(" + p.ToString() + "/" + DtThemeGeometry.Rows.Count.ToString() + ") ";

                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value++;
                    Application.DoEvents();

                    ObjectId plId = DrawRow(row, theme, true);

                    foreach (ObjectId plIdTemp in plIds)
                    {
                        AcEntity plTemp = AcFunctions.GetEntityFromObjectId(plIdTemp);
                        int idParcel = plTemp.DatabaseId;
                        string labelParcel = plTemp.TextString;

                        // Hace una copia de la polilinea y la crea como región para verificar colisión entre los polígonos y los 
                        // segmentos de línea o punto en el área efectiva de los polígonos
                        ObjectId plIdRegion = AcFunctions.PolylineToRegion(plId);
                        // Both regions are moved to the temporary layer, so the final layer reset
                        // clears them even when they are not removed one by one.
                        ObjectId tmpPlId;
                        AcFunctions.SetObjLayer(AppModule.AppSettings.TempLayer, plIdRegion, out strErrorDraw);
                        tmpPlId = AcFunctions.PolylineToRegion(plIdTemp);
                        AcFunctions.SetObjLayer(AppModule.AppSettings.TempLayer, tmpPlId, out strErrorDraw);

                        // Intersecar los áreas de los polígonos
                        ObjectId idIntersect = AcFunctions.RegionIntersect(plIdRegion, tmpPlId);

                        // With no overlap the loop goes to the next parcel. That skips the two
                        // RemoveEntity calls below, so these regions stay until the temporary
                        // layer is reset in the finally block.
                        if (idIntersect == ObjectId.Null)
                            continue;

                        // The intersection may split into several pieces. Each extracted polyline
                        // becomes a separate result.
                        ObjectIdCollection tmpLnIds = AcFunctions.GetPlinesFromRegion(idIntersect);

                        if (tmpLnIds != null && tmpLnIds.Count > 0)
                        {
                            //Insert intesections in results table
                            foreach (ObjectId tmpId in tmpLnIds)
                            {
                                // Extracted outlines are moved to the temporary layer too, so the
                                // final reset clears them.
                                AcFunctions.SetObjLayer(AppModule.AppSettings.TempLayer, tmpId, out strErrorDraw);
                                AcEntity noTemp = AcFunctions.GetEntityFromObjectId(tmpId);

                                if (noTemp != null)
                                {
                                    //Add segment in results
                                    string msgError = "";
                                    int maxResult = AppModule.db.GetMaxFromTable("RESULTS_GEOMETRY", "RESULT_ID", true, ref msgError);
                                    if (maxResult > 0)
                                    {
                                        string resultLabel = "RST-" + maxResult.ToString();

                                        double labelX = noTemp.LabelPoint.X;
                                        double labelY = noTemp.LabelPoint.Y;
                                        double labelZ = noTemp.LabelPoint.Z;
                                        double labelArea = noTemp.Area;
                                        // Polygonal results store their outline length as the
                                        // perimeter and 0 as the length.
                                        double labelLenght = 0;
                                        double labelPerimeter = noTemp.Lenght;

                                        List<string> sentences = new List<string>();
                                        // The theme geometry's id, label and type come straight
                                        // from the grid row and are stored with the result.
                                        sentences.Add("INSERT INTO RESULTS_GEOMETRY (RESULT_ID, THEME_ID, ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING, TH_GEOM_ID, TH_LABEL_STRING, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, " +
                                            "LABEL_Z, AREA, PERIMETER, LENGHT) VALUES (" + maxResult.ToString() + ", " + theme.ThemeId.ToString() + ", " + idParcel.ToString() + ", '" + labelParcel.Replace("'", "''") +
                                            "', " + row.Cells["GEOM_ID"].Value.ToString() + ", '" + row.Cells["LABEL_STRING"].Value.ToString().Replace("'", "''") + "', " + Convert.ToInt16(row.Cells["GEOM_TYPE"].Value).ToString() + ", '" + resultLabel.Replace("'", "''") +
                                            "', " + labelX.ToString().Replace(",", ".") + ", " + labelY.ToString().Replace(",", ".") + ", " + labelZ.ToString().Replace(",", ".") + ", " + labelArea.ToString().Replace(",", ".") + ", " +
                                            labelPerimeter.ToString().Replace(",", ".") + ", " + labelLenght.ToString().Replace(",", ".") + ") ");

                                        for (int s = 0; s < noTemp.Vertex.Count; s++)
                                        {
                                            sentences.Add("INSERT INTO RESULTS_POINTS (RESULT_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + maxResult.ToString() + ", " +
                                                noTemp.Vertex[s].X.ToString().Replace(",", ".") + ", " + noTemp.Vertex[s].Y.ToString().Replace(",", ".") + ", " + noTemp.Vertex[s].Z.ToString().Replace(",", ".") + ", " + "" +
                                                noTemp.Bulges[s].ToString().Replace(",", ".") + ", " + s.ToString() + ") ");
                                        }

                                        if (!AppModule.db.ExecuteSQL(sentences.ToArray(), ref msgError))
                                        {
                                            AcFunctions.PrompMsg("Error: " + msgError, true, true);
                                        }
                                    }
                                }
                            }
                        }
                        // The two regions are removed after each parcel, so region copies do not
                        // build up while the loop runs.
                        AcFunctions.RemoveEntity(tmpPlId);
                        AcFunctions.RemoveEntity(plIdRegion);
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                progressBar1.Visible = false;
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);
            }
        }

        /// <summary>
        /// Process punctual theme
        /// </summary>
        /// <param name="plIds">Parcel Ids</param>
        /// <param name="theme">Theme</param>
        private void ProcessByPoints(ObjectIdCollection plIds, Theme theme)
        {
            // For each theme point, the first parcel that contains it is found and one point
            // result is stored for that pair.
            try
            {
                int p = 0;

                //Progress bar
                progressBar1.Minimum = 0;
                progressBar1.Maximum = DtThemeGeometry.Rows.Count;
                progressBar1.Value = 0;
                progressBar1.Visible = true;

                //Draw all geometry in the drawing and explode by parcels
                foreach (DataGridViewRow row in DtThemeGeometry.Rows)
                {
                    p++;
                    lblMsg.Text = AppModule.Translate("PROCESSING_GEOMETRY", "Processing geometries") + "(" + p.ToString() + "/" + DtThemeGeometry.Rows.Count.ToString() + ") ";

                    if (progressBar1.Value < progressBar1.Maximum)
                        progressBar1.Value++;
                    Application.DoEvents();

                    // For punctual rows DrawRow returns the label text id, so the point tested is
                    // that text's insertion point.
                    ObjectId plId = DrawRow(row, theme, true);
                    AcEntity tmpGeom = AcFunctions.GetEntityFromObjectId(plId);
                    Point3d insPoint = tmpGeom.InsertionPoint;
                    // The entity's vertices are replaced by that single point with bulge 0, which
                    // is exactly what is stored in RESULTS_POINTS.
                    tmpGeom.Vertex = new List<Point3d> { insPoint };
                    tmpGeom.Bulges = new List<double> { 0 };
                    int lnId = Convert.ToInt32(row.Cells["GEOM_ID"].Value);
                    string lnLabel = row.Cells["LABEL_STRING"].Value.ToString();
                    int lnType = Convert.ToInt16(row.Cells["GEOM_TYPE"].Value);

                    foreach (ObjectId plIdTemp in plIds)
                    {
                        AcEntity plTemp = AcFunctions.GetEntityFromObjectId(plIdTemp);
                        int idParcel = plTemp.DatabaseId;
                        string labelParcel = plTemp.TextString;

                        //Check if the point is into perimeter
                        if(AcFunctions.IsPointInside(plIdTemp, insPoint, false))
                        {
                            //Add segment in results
                            string msgError = "";
                            // A new RESULT_ID is asked for each point inside a parcel, and it also
                            // gives the "RST-<id>" label.
                            int maxResult = AppModule.db.GetMaxFromTable("RESULTS_GEOMETRY", "RESULT_ID", true, ref msgError);
                            if (maxResult > 0)
                            {
                                string resultLabel = "RST-" + maxResult.ToString();

                                double labelX = tmpGeom.LabelPoint.X;
                                double labelY = tmpGeom.LabelPoint.Y;
                                double labelZ = tmpGeom.LabelPoint.Z;
                                // A point result has no area, perimeter or length, so zeros are
                                // stored. The point is copied below as the result's only vertex.
                                double labelArea = 0;
                                double labelPerimeter = 0;
                                double labelLenght = 0;

                                List<string> sentences = new List<string>();
                                sentences.Add("INSERT INTO RESULTS_GEOMETRY (RESULT_ID, THEME_ID, ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING, TH_GEOM_ID, TH_LABEL_STRING, GEOM_TYPE, LABEL_STRING, LABEL_X, LABEL_Y, " +
                                    "LABEL_Z, AREA, PERIMETER, LENGHT) VALUES (" + maxResult.ToString() + ", " + theme.ThemeId.ToString() + ", " + idParcel.ToString() + ", '" + labelParcel.Replace("'", "''") +
                                    "', " + lnId.ToString() + ", '" + lnLabel.Replace("'", "''") + "', " + lnType.ToString() + ", '" + resultLabel.Replace("'", "''") +
                                    "', " + labelX.ToString().Replace(",", ".") + ", " + labelY.ToString().Replace(",", ".") + ", " + labelZ.ToString().Replace(",", ".") + ", " + labelArea.ToString().Replace(",", ".") + ", " +
                                    labelPerimeter.ToString().Replace(",", ".") + ", " + labelLenght.ToString().Replace(",", ".") + ") ");

                                for (int s = 0; s < tmpGeom.Vertex.Count; s++)
                                {
                                    sentences.Add("INSERT INTO RESULTS_POINTS (RESULT_ID, X, Y, Z, BULGE, ORDER_LIST) VALUES (" + maxResult.ToString() + ", " +
                                        tmpGeom.Vertex[s].X.ToString().Replace(",", ".") + ", " + tmpGeom.Vertex[s].Y.ToString().Replace(",", ".") + ", " + tmpGeom.Vertex[s].Z.ToString().Replace(",", ".") + ", " + "" +
                                        tmpGeom.Bulges[s].ToString().Replace(",", ".") + ", " + s.ToString() + ") ");
                                }

                                if (!AppModule.db.ExecuteSQL(sentences.ToArray(), ref msgError))
                                {
                                    AcFunctions.PrompMsg("Error: " + msgError, true, true);
                                }
                            }
                            // The break assigns each point to at most one parcel, the first one in
                            // plIds that contains it.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                progressBar1.Visible = false;
                AcFunctions.ResetLayer(AppModule.AppSettings.TempLayer);
            }
        }

        /// <summary>
        /// Remove all drawed results
        /// </summary>
        private void RemoveAllDrawedResults()
        {
            // Resets both layers that DrawRowResult draws on. The results stay in the database and
            // in the grid.
            if (AppModule.CurrentPlgProject == null)
                return;

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                AcFunctions.ResetLayer(curTheme.ResultsLayer);
                AcFunctions.ResetLayer(curTheme.ResultsLayerLabel);
            }
        }

        /// <summary>
        /// Export results to excel
        /// </summary>
        private void ExportResultsToExcel()
        {
            // Writes the visible results to one sheet. The theme name is in row 1, the description
            // in row 2, the column headers in row 3, and data starts at row 4.
            if (this.DtThemeResults.Rows.Count == 0)
                return;

            // The current status text is saved here and put back in the finally block.
            string curMsg = lblMsg.Text;

            try
            {
                Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;

                if (curTheme != null)
                {
                    SaveFileDialog dlg = new SaveFileDialog()
                    {
                        Title = AppModule.Translate("EXPORT_RESULTS_TO_EXCEL", "Export results to Mirosoft Excel"),
                        Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx"),
                        FileName = ""
                    };

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The wait cursor covers the export and is set back to the default in the
                        // finally block.
                        this.Cursor = Cursors.WaitCursor;

                        lblMsg.Text = AppModule.Translate("PROCESSING", "Processing") + "...";
                        Application.DoEvents();

                        XlsWorkBook workBook = new XlsWorkBook();
                        workBook.AddWorkSheet(AppModule.SheetResults);

                        int rowIndex = 1;
                        int colIndex = 1;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, 1, curTheme.Name);
                        rowIndex = 2;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, 1, curTheme.Description);
                        rowIndex = 3;
                        // The headers are the grid's own header texts, so they follow the
                        // translations from LoadTranslations.
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_ID"].HeaderText); colIndex++;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_ORIGINAL_POLYGON_ID"].HeaderText); colIndex++;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_ORIGINAL_LABEL_STRING"].HeaderText); colIndex++;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_TH_LABEL_STRING"].HeaderText); colIndex++;
                        workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_LABEL_STRING"].HeaderText); colIndex++;

                        // Metric columns are exported only when visible, and EnableButtons decides
                        // that by theme type. A polygonal theme gives seven columns: id, original
                        // polygon id, original label, theme label, label, area and perimeter. A
                        // linear theme gives six, ending in length.
                        if (this.DtThemeResults.Columns["RESULT_AREA"].Visible)
                        {
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_AREA"].HeaderText); colIndex++;
                        }

                        if (this.DtThemeResults.Columns["RESULT_PERIMETER"].Visible)
                        {
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_PERIMETER"].HeaderText); colIndex++;
                        }
                        if (this.DtThemeResults.Columns["RESULT_LENGHT"].Visible)
                        {
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, this.DtThemeResults.Columns["RESULT_LENGHT"].HeaderText); colIndex++;
                        }

                        // Data starts on row 4, and colIndex goes back to 1 at the start of each
                        // row.
                        rowIndex++;
                        colIndex = 1;

                        foreach (DataGridViewRow item in this.DtThemeResults.Rows)
                        {
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_ID"].Value);
                            colIndex++;
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_ORIGINAL_POLYGON_ID"].Value);
                            colIndex++;
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_ORIGINAL_LABEL_STRING"].Value);
                            colIndex++;
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_TH_LABEL_STRING"].Value);
                            colIndex++;
                            workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_LABEL_STRING"].Value);
                            colIndex++;
                            if (this.DtThemeResults.Columns["RESULT_AREA"].Visible)
                            {
                                workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_AREA"].Value);
                                colIndex++;
                            }

                            if (this.DtThemeResults.Columns["RESULT_PERIMETER"].Visible)
                            {
                                workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_PERIMETER"].Value);
                                colIndex++;
                            }
                            if (this.DtThemeResults.Columns["RESULT_LENGHT"].Visible)
                            {
                                workBook.SetCellValue(AppModule.SheetResults, rowIndex, colIndex, item.Cells["RESULT_LENGHT"].Value);
                                colIndex++;
                            }
                            
                            colIndex = 1;
                            rowIndex++;
                        }

                        //SAVE FINAL
                        workBook.XlsSave(dlg.FileName);
                        // A message box confirms the export only after the file has been saved.
                        MessageBox.Show(AppModule.Translate("PROCESS_ENDED", "Process endend"), "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
            finally
            {
                lblMsg.Text = curMsg;
                this.Cursor = Cursors.Default;
            }
        }
        #region CONTROL EVENTS

        /// <summary>
        /// Edit current geometry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtEditGeometry_Click(object sender, EventArgs e)
        {
            EditSelectedGeometry();
        }

        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CtrlThemes_Load(object sender, EventArgs e)
        {
            // Translations load before the themes, so the placeholder text and headers are already
            // translated when the grids first fill.
            LoadTranslations();
            LoadThemes();
        }

        /// <summary>
        /// Reload themes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtReloadData_Click(object sender, EventArgs e)
        {
            // Reloading rebuilds the theme list and returns to the placeholder, which empties both
            // grids.
            LoadThemes();
        }

        /// <summary>
        /// Load geometry from drawing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtLoadGeometry_Click(object sender, EventArgs e)
        {
            LoadGeometries();
        }

        /// <summary>
        /// Draw selected geometry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtDrawSelectedGeometry_Click(object sender, EventArgs e)
        {
            DrawSelectedGeometry();
        }

        /// <summary>
        /// Geometry selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtThemeGeometry_SelectionChanged(object sender, EventArgs e)
        {
            // While grids are being filled, selection changes are ignored so that the drawing is
            // not highlighted or zoomed for each added row.
            if (Loading)
                return;

            SelectionGeometryChanged();
        }

        /// <summary>
        /// Edit cell values for polygons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtThemeGeometry_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // In the designer LABEL_STRING is the only column that is not ReadOnly, so the edited
            // cell is always the label. Its value is saved straight to THEMES_GEOMETRY.
            if (Loading)
                return;

            string strError = string.Empty;
            string txt = DtThemeGeometry.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            string plyId = DtThemeGeometry.Rows[e.RowIndex].Cells["GEOM_ID"].Value.ToString();
            // Single quotes in the new label are doubled so the SQL string literal stays well
            // formed.
            string strSql = "UPDATE THEMES_GEOMETRY SET LABEL_STRING = '" + txt.Replace("'", "''") + "' WHERE GEOM_ID = " + plyId;

            bool opResult = AppModule.db.ExecuteSQL(strSql, ref strError);

            if (!opResult)
                AcFunctions.PrompMsg("Error: " + strError, true, true);
            else
                this.lblMsg.Text = AppModule.Translate("GEOMETRY_DATA_UPDATED", "Entity data updated.");
        }

        /// <summary>
        /// Delete all geometry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtClearGeometry_Click(object sender, EventArgs e)
        {
            ClearGeometries();
        }

        /// <summary>
        /// Remove selected rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtRemoveSelectedGeometry_Click(object sender, EventArgs e)
        {
            RemoveSelectedGeometries();
        }

        /// <summary>
        /// Undraw selected polygons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtUndrawSelectedGeometry_Click(object sender, EventArgs e)
        {
            UndrawSelectedGeometry();
        }

        /// <summary>
        /// Clear drawings in this theme
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtClearDrawedGeometry_Click(object sender, EventArgs e)
        {
            // Resets the theme's geometry and geometry label layers. The rows stay in the grid and
            // in the database.
            if (AppModule.CurrentPlgProject == null)
                return;

            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;
            if (curTheme != null)
            {
                AcFunctions.ResetLayer(curTheme.GeomLayer);
                AcFunctions.ResetLayer(curTheme.GeomLayerLabel);
            }
        }

        /// <summary>
        /// Export list to excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtToExcelGeometry_Click(object sender, EventArgs e)
        {
            ExportGeometryToExcel();
        }

        /// <summary>
        /// Import geometries from Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtImportFromExcel_Click(object sender, EventArgs e)
        {
            ImportGeometriesFromExcel();
        }

        /// <summary>
        /// Start process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtStartProcess_Click(object sender, EventArgs e)
        {
            CalculateIntersections();
        }

        /// <summary>
        /// Draw results
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtDrawSelectedResults_Click(object sender, EventArgs e)
        {
            DrawSelectedResults();
        }

        /// <summary>
        /// Clear all drawed results
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtClearDrawedResults_Click(object sender, EventArgs e)
        {
            RemoveAllDrawedResults();
        }

        /// <summary>
        /// Editing label results
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtThemeResults_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // RESULT_LABEL_STRING is the only editable column of the results grid, so the edited
            // value is the result's label.
            if (Loading)
                return;

            string strError = string.Empty;
            string txt = DtThemeResults.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            // The row is matched by RESULT_ID for the UPDATE below.
            string plyId = DtThemeResults.Rows[e.RowIndex].Cells["RESULT_ID"].Value.ToString();
            string strSql = "UPDATE RESULTS_GEOMETRY SET LABEL_STRING = '" + txt.Replace("'", "''") + "' WHERE RESULT_ID = " + plyId;

            bool opResult = AppModule.db.ExecuteSQL(strSql, ref strError);

            if (!opResult)
                AcFunctions.PrompMsg("Error: " + strError, true, true);
            else
                this.lblMsg.Text = AppModule.Translate("GEOMETRY_DATA_UPDATED", "Entity data updated.");
        }

        /// <summary>
        /// Relabel geometries
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="suffix"></param>
        /// <param name="digits"></param>
        /// <param name="InitialValue"></param>
        private void RelabelThemeGeometry(string prefix, string suffix, int digits, int InitialValue)
        {
            // Gives every geometry of the theme a new label made of prefix, a zero-padded counter
            // and suffix. It also copies that label into TH_LABEL_STRING of every result that
            // refers to the geometry.
            try
            {
                //Get the theme
                Theme th = CmbCurrentTheme.SelectedItem as Theme;

                if (th != null)
                {
                    //Select the geometries within the theme
                    int opResult = 0;
                    string msgError = string.Empty;
                    // There is no ORDER BY, so the counter follows whatever order the database
                    // returns the rows in.
                    string strQuery = "SELECT GEOM_ID FROM THEMES_GEOMETRY WHERE THEME_ID = " + th.ThemeId.ToString();

                    DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                    if (opResult == -1)
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);

                        return;
                    }

                    //Update consecutive
                    int geomid = InitialValue;
                    List<string> SQLSentence = new List<string>();

                    while (dr.Read())
                    {
                        // The "D" format pads the counter with zeros. Prefix "P-", 3 digits and
                        // counter 7 give "P-007", then "P-008". A counter longer than the digit
                        // count is not cut: D2 of 123 gives "123".
                        string newLabField = prefix.Trim().Replace("'", "''") + geomid.ToString(string.Format("D{0}", digits)) + suffix.Trim().Replace("'", "''");

                        SQLSentence.Add("UPDATE THEMES_GEOMETRY SET LABEL_STRING = '" + newLabField + "' WHERE GEOM_ID = " + dr["GEOM_ID"].ToString());
                        // Results keep a copy of their theme geometry's label, so that copy is
                        // updated along with the label itself.
                        SQLSentence.Add("UPDATE RESULTS_GEOMETRY SET TH_LABEL_STRING = '" + newLabField + "' WHERE TH_GEOM_ID = " + dr["GEOM_ID"].ToString());

                        geomid++;
                    }

                    // All updates run as one call after the reader loop, and one error message
                    // covers the whole set.
                    if (!AppModule.db.ExecuteSQL(SQLSentence.ToArray(), ref msgError))
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);
                    }

                    // Both grids are reloaded so they show the new labels.
                    GetGeometryFromTheme();
                    GetResultsGeometry(th);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }

        /// <summary>
        /// Relabel results
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="suffix"></param>
        /// <param name="digits"></param>
        /// <param name="InitialValue"></param>
        private void RelabelResultsGeometry(string prefix, string suffix, int digits, int InitialValue)
        {
            // Renumbers the LABEL_STRING of every result of the theme, in the same way as
            // RelabelThemeGeometry.
            try
            {
                //Get the theme
                Theme th = CmbCurrentTheme.SelectedItem as Theme;

                if (th != null)
                {
                    //Select the geometries within the theme
                    int opResult = 0;
                    string msgError = string.Empty;
                    string strQuery = "SELECT RESULT_ID FROM RESULTS_GEOMETRY WHERE THEME_ID = " + th.ThemeId.ToString();

                    DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

                    if (opResult == -1)
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);

                        return;
                    }

                    //Update consecutive
                    int geomid = InitialValue;
                    List<string> SQLSentence = new List<string>();

                    while (dr.Read())
                    {
                        // The label format is the same as in RelabelThemeGeometry, and single
                        // quotes are doubled inside prefix and suffix.
                        string newLabField = prefix.Trim().Replace("'", "''") + geomid.ToString(string.Format("D{0}", digits)) + suffix.Trim().Replace("'", "''");

                        SQLSentence.Add("UPDATE RESULTS_GEOMETRY SET LABEL_STRING = '" + newLabField + "' WHERE RESULT_ID = " + dr["RESULT_ID"].ToString());

                        geomid++;
                    }

                    if (!AppModule.db.ExecuteSQL(SQLSentence.ToArray(), ref msgError))
                    {
                        AcFunctions.PrompMsg("Error: " + msgError, true, true);
                    }

                    GetResultsGeometry(th);
                }
            }
            catch (Exception ex)
            {
                AcFunctions.PrompMsg("Error: " + ex.Message, true, true);
            }
        }

        /// <summary>
        /// Set label geometries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtSetLabelGeometry_Click(object sender, EventArgs e)
        {
            // FrmRelabel collects the prefix, suffix, digit count and starting value. Nothing
            // changes unless it is confirmed with OK.
            FrmRelabel f = new FrmRelabel();

            if (f.ShowDialog() == DialogResult.OK)
            {
                //Re create the labels
                RelabelThemeGeometry(f.Preffix, f.Sufix, f.Digits, f.InitialValue);
            }
        }

        /// <summary>
        /// Set labels results
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtSetLabelResults_Click(object sender, EventArgs e)
        {
            FrmRelabel f = new FrmRelabel();

            if (f.ShowDialog() == DialogResult.OK)
            {
                //Re create the labels
                RelabelResultsGeometry(f.Preffix, f.Sufix, f.Digits, f.InitialValue);
            }
        }

        /// <summary>
        /// Selection changed in results rows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtThemeResults_SelectionChanged(object sender, EventArgs e)
        {
            // The same Loading guard as for the geometry grid keeps result highlighting from
            // running while rows are loaded.
            if (Loading)
                return;

            SelectionResultChanged();
        }

        /// <summary>
        /// Changed theme
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbCurrentTheme_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of theme, including going back to the placeholder, reloads both grids
            // from the database.
            GetGeometryFromTheme();
        }

        /// <summary>
        /// View grouped results
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtGroup_Click(object sender, EventArgs e)
        {
            // Grouping needs a real theme, so with the placeholder selected nothing opens.
            Theme curTheme = CmbCurrentTheme.SelectedItem as Theme;

            if (curTheme != null)
            {
                FrmGroupResults f = new FrmGroupResults()
                {
                    CurrentTheme = curTheme
                };

                // The dialog is shown modally and disposed as soon as it closes.
                f.ShowDialog();
                f.Dispose();
            }
        }

        /// <summary>
        /// Export results to Microsoft Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtToExcelResults_Click(object sender, EventArgs e)
        {
            ExportResultsToExcel();
        }
        #endregion
    }
}
