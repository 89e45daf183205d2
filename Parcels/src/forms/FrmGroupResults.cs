/*
 * Shows one theme's results grouped by parcel and exports them to an Excel workbook. The caller
 * must set CurrentTheme before the form is shown; the Load handler translates the labels, checks
 * that the theme and its ThemeId are present, and then runs LoadGroups once. LoadGroups decides
 * from GeomType whether the measure column is shown and filled, and ExportGroupsToExcel copies
 * only the visible grid columns, so the grid's layout also sets the sheet's layout. Errors from
 * loading or exporting are written to LblMsg rather than thrown to the caller.
 */
using Parcels.classes;
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Results of CurrentTheme grouped by parcel (ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING),
    /// with the number of results and the total of the measure that fits the theme type: length
    /// for linear themes, area for polygonal themes; punctual themes only count.
    /// </summary>
    public partial class FrmGroupResults : Form
    {
        public FrmGroupResults()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read by the Load handler, LoadGroups and ExportGroupsToExcel, so it has to be assigned
        /// before the form is shown; the form never changes it.
        /// </summary>
        public Theme CurrentTheme { get; set; } = null;

        private void LoadTranslations()
        {
            Text = AppModule.Translate("GROUPED_RESULTS", "Results grouped by parcel");
            BtToExcel.ToolTipText = AppModule.Translate("EXPORT_GROUPS_TO_EXCEL", "Export grouped results to Microsoft Excel");

            DtGroupResults.Columns["GROUP_ORIGINAL_POLYGON_ID"].HeaderText = AppModule.Translate("RESULT_ORIGINAL_POLYGON_ID", "Original polygon Id");
            DtGroupResults.Columns["GROUP_ORIGINAL_LABEL_STRING"].HeaderText = AppModule.Translate("RESULT_LABEL_ORIG_POLYGON", "Label original polygon");
            DtGroupResults.Columns["GROUP_NUM_RESULTS"].HeaderText = AppModule.Translate("NUM_RESULTS", "Number of results");
        }

        /// <summary>
        /// Fills the grid; the measure column shows SUM(LENGHT) for linear themes and SUM(AREA) for
        /// polygonal ones, and is hidden for punctual themes.
        /// </summary>
        private void LoadGroups()
        {
            DtGroupResults.Rows.Clear();

            // Names which aliased column of the query goes into GROUP_TOTAL. Any GeomType other
            // than 1 or 2 leaves it null, so the column is hidden and its cells are never set.
            string totalField = null;
            switch (CurrentTheme.GeomType)
            {
                case 1: //Linear
                    totalField = "TOTAL_LENGHT";
                    DtGroupResults.Columns["GROUP_TOTAL"].HeaderText = AppModule.Translate("TOTAL_LENGHT", "Total lenght");
                    break;
                case 2: //Polygonal
                    totalField = "TOTAL_AREA";
                    DtGroupResults.Columns["GROUP_TOTAL"].HeaderText = AppModule.Translate("TOTAL_AREA", "Total area");
                    break;
            }
            // Hidden columns are also skipped by ExportGroupsToExcel, so a theme without a measure
            // gets no total column in the sheet either.
            DtGroupResults.Columns["GROUP_TOTAL"].Visible = totalField != null;

            // Both sums are always computed and only the one named by totalField is read. Because
            // the grouping uses both the polygon id and the label, one polygon id with two
            // different labels gives two rows.
            string strQuery = "SELECT ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING, COUNT(RESULT_ID) AS NUM_RESULTS, SUM(LENGHT) AS TOTAL_LENGHT, SUM(AREA) AS TOTAL_AREA " +
                "FROM RESULTS_GEOMETRY WHERE THEME_ID = @THEME_ID GROUP BY ORIGINAL_POLYGON_ID, ORIGINAL_LABEL_STRING ORDER BY ORIGINAL_LABEL_STRING";

            using (SQLiteCommand cmd = new SQLiteCommand(strQuery, AppModule.db.SQLiteConn))
            {
                // THEME_ID is passed as a parameter, not joined into the SQL text.
                cmd.Parameters.AddWithValue("@THEME_ID", CurrentTheme.ThemeId);

                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Rows.Add() returns the index of the new empty row, and the cells of that
                        // row are then set by column name.
                        int rowIndex = DtGroupResults.Rows.Add();

                        DtGroupResults.Rows[rowIndex].Cells["GROUP_ORIGINAL_POLYGON_ID"].Value = dr["ORIGINAL_POLYGON_ID"];
                        DtGroupResults.Rows[rowIndex].Cells["GROUP_ORIGINAL_LABEL_STRING"].Value = dr["ORIGINAL_LABEL_STRING"];
                        DtGroupResults.Rows[rowIndex].Cells["GROUP_NUM_RESULTS"].Value = dr["NUM_RESULTS"];
                        if (totalField != null)
                            DtGroupResults.Rows[rowIndex].Cells["GROUP_TOTAL"].Value = dr[totalField];
                    }
                }
            }

            // When the theme has no results the count is 0, and the next line then disables
            // export.
            LblMsg.Text = AppModule.Translate("ROWS", "Rows") + ": " + DtGroupResults.Rows.Count.ToString();
            BtToExcel.Enabled = DtGroupResults.Rows.Count > 0;
        }

        /// <summary>
        /// Same layout as the results export: theme name in row 1, description in row 2, headers in
        /// row 3 and data from row 4, in the sheet AppModule.SheetGroups.
        /// </summary>
        private void ExportGroupsToExcel()
        {
            SaveFileDialog dlg = new SaveFileDialog()
            {
                Title = AppModule.Translate("EXPORT_GROUPS_TO_EXCEL", "Export grouped results to Microsoft Excel"),
                Filter = AppModule.Translate("EXCEL_FILTER", "Excel files (*.xlsx)|*.xlsx"),
                FileName = ""
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    XlsWorkBook workBook = new XlsWorkBook();
                    workBook.AddWorkSheet(AppModule.SheetGroups);

                    workBook.SetCellValue(AppModule.SheetGroups, 1, 1, CurrentTheme.Name);
                    workBook.SetCellValue(AppModule.SheetGroups, 2, 1, CurrentTheme.Description);

                    // Row 3 holds the headers. rowIndex is incremented before each data row is
                    // written, so with two groups the data goes into rows 4 and 5.
                    int rowIndex = 3;
                    int colIndex = 1;
                    // colIndex advances only for visible columns, so the cells stay side by side.
                    // With the total column hidden, the three remaining columns fill columns 1 to
                    // 3.
                    foreach (DataGridViewColumn col in DtGroupResults.Columns)
                    {
                        if (!col.Visible) continue;
                        workBook.SetCellValue(AppModule.SheetGroups, rowIndex, colIndex, col.HeaderText);
                        colIndex++;
                    }

                    foreach (DataGridViewRow item in DtGroupResults.Rows)
                    {
                        rowIndex++;
                        colIndex = 1;
                        foreach (DataGridViewColumn col in DtGroupResults.Columns)
                        {
                            if (!col.Visible) continue;
                            workBook.SetCellValue(AppModule.SheetGroups, rowIndex, colIndex, item.Cells[col.Name].Value);
                            colIndex++;
                        }
                    }

                    workBook.XlsSave(dlg.FileName);
                    LblMsg.Text = AppModule.Translate("FILE_SAVED", "File saved") + ": " + dlg.FileName;
                }
                catch (Exception ex)
                {
                    // A failure while building or saving the workbook appears here, and the
                    // finally block still restores the cursor.
                    LblMsg.Text = "Error: " + ex.Message;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            }
            // The dialog is disposed whether or not the user confirmed.
            dlg.Dispose();
        }

        private void FrmGroupResults_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            // Without a theme id there is nothing to query, so the grid stays empty and export is
            // switched off.
            if (CurrentTheme == null || !CurrentTheme.ThemeId.HasValue)
            {
                BtToExcel.Enabled = false;
                return;
            }

            // This runs after LoadTranslations because that method overwrites Text; the theme name
            // is appended to the translated title.
            Text = Text + ": " + CurrentTheme.Name;
            try
            {
                // A database error shows in LblMsg instead of closing the form. Any rows added
                // before the error stay in the grid.
                LoadGroups();
            }
            catch (Exception ex)
            {
                LblMsg.Text = "Error: " + ex.Message;
            }
        }

        private void BtToExcel_Click(object sender, EventArgs e)
        {
            ExportGroupsToExcel();
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
