using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Parcels.classes
{
    /// <summary>
    /// Thin wrapper over a ClosedXML workbook for building and reading export tables. Name-based
    /// helpers find sheets by trimmed, case-insensitive name. ClosedXML rows and columns are
    /// 1-based.
    /// </summary>
    public class XlsWorkBook
    {
        #region Properties

        /// <summary>   Gets the workbook. </summary>
        ///
        /// <value> The workbook. </value>
        public XLWorkbook Workbook { get; set; } = null;

        #endregion

        #region Constructors...
        /// <summary>   Default Constructor. </summary>
        public XlsWorkBook()
        {
            this.Workbook = new XLWorkbook();
        }

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="workbook"> The workbook from manipulate. </param>
        public XlsWorkBook(XLWorkbook workbook)
        {
            // The given workbook is kept, not copied, so changes made here show in the caller's
            // instance. Passing null leaves Workbook null; the save methods tolerate that, but
            // most sheet helpers do not.
            this.Workbook = workbook;
        }

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="file"> The file name for load. </param>
        public XlsWorkBook(string file)
        {
            // Opening a missing or unreadable file throws out of the constructor; nothing here
            // catches it.
            this.Workbook = new XLWorkbook(file);
        }

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="file">         The file name for load. </param>
        /// <param name="loadOptions">  Options for controlling the load. </param>
        public XlsWorkBook(string file, LoadOptions loadOptions)
        {
            this.Workbook = new XLWorkbook(file, loadOptions);
        }

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="stream">   The stream to read. </param>
        public XlsWorkBook(Stream stream)
        {
            this.Workbook = new XLWorkbook(stream);
        }

        /// <summary>   Constructor. </summary>
        ///
        /// <param name="stream">       The stream to read. </param>
        /// <param name="loadOptions">  Options for controlling the load. </param>
        public XlsWorkBook(Stream stream, LoadOptions loadOptions)
        {
            this.Workbook = new XLWorkbook(stream, loadOptions);
        }
        #endregion
        #region WorkBook
        /// <summary>   Saves an XLS book. </summary>
        ///
        /// <param name="fileName"> The file name. </param>
        public void XlsSave(string fileName)
        {
            // With no workbook, the call does nothing and reports nothing.
            if (this.Workbook != null) this.Workbook.SaveAs(fileName);
        }

        /// <summary>   Saves an XLS book. </summary>
        ///
        /// <param name="fileName"> The file name. </param>
        /// <param name="options">  Options for controlling the operation. </param>
        public void XlsSave(string fileName, SaveOptions options)
        {
            if (this.Workbook != null) this.Workbook.SaveAs(fileName, options);
        }

        /// <summary>   Saves an XLS book. </summary>
        public void XlsSave()
        {
            // Without a file name this writes back to the file the workbook was loaded from. A
            // workbook created empty has no such path.
            if (this.Workbook != null) this.Workbook.Save();
        }

        /// <summary>   Saves an XLS book. </summary>
        ///
        /// <param name="options">  Options for controlling the operation. </param>
        public void XlsSave(SaveOptions options)
        {
            if (this.Workbook != null) this.Workbook.Save(options);
        }

        #endregion
        /// <summary>   List Worksheets from the current Excel WorkBook. </summary>
        ///
        /// <returns>   All worksheets. </returns>
        public List<IXLWorksheet> GetWorksheets()
        {
            // Returns a separate list, so adding or removing sheets later does not change it.
            // Returns null, not an empty list, when Workbook is null.
            var ws = new List<IXLWorksheet>();

            var worksheets = this.Workbook?.Worksheets;
            if (worksheets != null)
            {
                foreach (var worksheet in worksheets)
                    ws.Add(worksheet);

                return ws;
            }

            return null;
        }

        /// <summary>   Adds a work sheet. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        ///
        /// <returns>   The work sheet added. </returns>
        public IXLWorksheet AddWorkSheet(string SheetName)
        {
            // Returns null in three cases: an empty name, a name already in use, or any exception.
            // Names are compared trimmed and case-insensitively, so " Data" matches "DATA". An
            // exception is shown in a message box first. Callers must check for null.
            try
            {
                if (string.IsNullOrEmpty(SheetName))
                    return null;

                foreach (var xw in this.Workbook.Worksheets)
                {
                    if (xw.Name.Trim().ToUpper() == SheetName.Trim().ToUpper())
                        return null;
                }

                // The name is passed untrimmed, so the new sheet keeps any surrounding spaces.
                return this.Workbook.Worksheets.Add(SheetName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>   Adds a work sheet from data table. </summary>
        ///
        /// <param name="dtable">   The data table from add. </param>
        ///
        /// <returns>   The work sheet added. </returns>
        public IXLWorksheet AddWSFromDataTable(DataTable dtable)
        {
            try
            {
                // There is no name check here; ClosedXML picks the sheet name. A clash or any
                // other failure ends in the message box and returns null.
                return this.Workbook.Worksheets.Add(dtable);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>   Adds a work sheet from data table. </summary>
        ///
        /// <param name="dtable">       The data table from add. </param>
        /// <param name="SheetName">    Name of the sheet. </param>
        ///
        /// <returns>   The work sheet added. </returns>
        public IXLWorksheet AddWSFromDataTable(DataTable dtable, string SheetName)
        {
            try
            {
                // Unlike AddWorkSheet, an existing name is not looked up beforehand. A duplicate
                // surfaces as an exception in the message box.
                if (string.IsNullOrEmpty(SheetName))
                    return null;

                return this.Workbook.Worksheets.Add(dtable, SheetName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        public IXLWorksheet AddWSFromDataset(DataSet dataSet)
        {
            try
            {
                // Only the first table is exported, always to a sheet named "Hoja1", so a second
                // call on the same workbook clashes with that name. A null or empty data set also
                // ends in the message box, and null comes back as from AddWSFromDataTable.
                return this.Workbook.Worksheets.Add(dataSet.Tables[0], "Hoja1");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>   Removes the worksheet described by SheetName. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        public void RemoveWorksheet(string SheetName)
        {
            // No error handling here: whatever ClosedXML raises for an unknown name reaches the
            // caller.
            this.Workbook.Worksheets.Delete(SheetName);
        }

        /// <summary>   Gets a work sheet. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        ///
        /// <returns>   The work sheet. </returns>
        public IXLWorksheet GetWorkSheet(string SheetName)
        {
            // Returns the first sheet whose trimmed name matches case-insensitively, or null if
            // none does. A null SheetName throws.
            foreach (var worksheet in this.Workbook.Worksheets)
            {
                if (worksheet.Name.Trim().ToUpper() == SheetName.Trim().ToUpper())
                    return worksheet;
            }
            return null;
        }

        /// <summary>   Gets a work sheet. </summary>
        ///
        /// <param name="index">    The index of the sheet. </param>
        ///
        /// <returns>   The work sheet. </returns>
        public IXLWorksheet GetWorkSheet(int index)
        {
            // Treats index as one-based: it keeps the sheet whose zero-based position is index - 1.
            // With three sheets, 2 gives the second sheet, and 0 or less, or 4 and more, give null.
            try
            {
                IXLWorksheet workSheet = null;

                int i = 0;
                foreach (var xw in this.Workbook.Worksheets)
                {
                    if (i == index - 1)
                        workSheet = xw;

                    ++i;
                }
                return workSheet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>   Sets the type of the column. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="column">       The column. </param>
        /// <param name="DType">        Type of the data. </param>
        public void SetColumnType(string SheetName, int column, XLDataType DType)
        {
            // Unlike the other name-based helpers, this does not check for an unknown sheet name,
            // so the last line then throws NullReferenceException.
            var sheet = this.GetWorkSheet(SheetName);
            // Row 1 holds the header text, which refuses Number, so only the cells below it are
            // typed.
            sheet.Column(column).CellsUsed(c => c.Address.RowNumber > 1).DataType = DType;
        }

        /// <summary>   Sets the type of the column. </summary>
        ///
        /// <param name="sheet">    The sheet. </param>
        /// <param name="column">   The column. </param>
        /// <param name="DType">    Type of the data. </param>
        public void SetColumnType(IXLWorksheet sheet, int column, XLDataType DType)
        {
            sheet.Column(column).DataType = DType;
        }

        /// <summary>   Gets a cell. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        ///
        /// <returns>   The cell. </returns>
        public IXLCell GetCell(string SheetName, int Row, int Column)
        {
            // Returns null when no sheet has that name, so callers can tell a missing sheet from
            // an empty cell.
            var ws = GetWorkSheet(SheetName);

            if (ws == null)
                return null;

            return ws.Cell(Row, Column);
        }

        /// <summary>   Gets cell value. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        ///
        /// <returns>   The cell value. </returns>
        public object GetCellValue(string SheetName, int Row, int Column)
        {
            IXLCell cell = GetCell(SheetName, Row, Column);

            if (cell == null)
                return null;

            return cell.Value;
        }

        /// <summary>   Gets cell value. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="Row">          The row to read. </param>
        /// <param name="Column">       The column to read. </param>
        ///
        /// <returns>   The cell value. </returns>
        public object GetCellValue(IXLWorksheet worksheet, int Row, int Column)
        {
            IXLCell cell = worksheet.Cell(Row, Column);

            if (cell == null)
                return null;

            return cell.Value;
        }

        /// <summary>   Puts a cell value. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="value">        The value. </param>
        ///
        /// <returns>   The cell. </returns>
        public IXLCell SetCellValue(string SheetName, int Row, int Column, object value)
        {
            // Returns null without writing anything when the sheet does not exist.
            IXLCell cell = GetCell(SheetName, Row, Column);

            if (cell == null) return null;

            return SetCellValue(cell.Worksheet, Row, Column, value);
        }

        /// <summary>   Puts a cell value. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="Row">          The row where write. </param>
        /// <param name="Column">       The column where write. </param>
        /// <param name="value">        The value. </param>
        ///
        /// <returns>   The cell. </returns>
        public IXLCell SetCellValue(IXLWorksheet worksheet, int Row, int Column, object value)
        {
            IXLCell cell = worksheet.Cell(Row, Column);

            if (cell == null) return null;

            // A string is written as text, so a label such as "007" or "12-3" is not turned into a
            // number or a date.
            if (value is string text) cell.SetValue(text); else cell.Value = value;
            return cell;
        }

        /// <summary>   Sets column width. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="FirstColumn">  The first column. </param>
        /// <param name="LastColumn">   The last column. </param>
        /// <param name="width">        The width. </param>
        public void SetColumnWidth(string SheetName, int FirstColumn, int LastColumn, int width)
        {
            IXLWorksheet ws = GetWorkSheet(SheetName);
            if (ws == null) return;

            // Both column numbers are 1-based and inclusive, so 2 and 4 set columns B to D. Width
            // is in spreadsheet column-width units.
            ws.Columns(FirstColumn, LastColumn).Width = width;
        }

        /// <summary>   Sets column width. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="FirstColumn">  The first column. </param>
        /// <param name="LastColumn">   The last column. </param>
        /// <param name="width">        The width. </param>
        public void SetColumnWidth(IXLWorksheet worksheet, int FirstColumn, int LastColumn, int width)
        {
            // Same as the name-based overload but without the sheet lookup, so a null worksheet
            // throws.
            worksheet.Columns(FirstColumn, LastColumn).Width = width;
        }

        /// <summary>   Sets background color. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="BackColor">    The background color. </param>
        public void SetBackGroundColor(string SheetName, int Row, int Column, XLColor BackColor)
        {
            // Does nothing when the sheet does not exist. The name-based SetFontColor and
            // SetBorderStyles behave the same way.
            IXLWorksheet ws = GetWorkSheet(SheetName);
            if (ws == null) return;

            ws.Cell(Row, Column).Style.Fill.SetBackgroundColor(BackColor);
        }

        /// <summary>   Sets background color. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="Row">          The row where write. </param>
        /// <param name="Column">       The column where write. </param>
        /// <param name="BackColor">    The back color. </param>
        public void SetBackGroundColor(IXLWorksheet worksheet, int Row, int Column, XLColor BackColor)
        {
            worksheet.Cell(Row, Column).Style.Fill.SetBackgroundColor(BackColor);
        }

        /// <summary>   Sets font color. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="FontColor">    The font color. </param>
        public void SetFontColor(string SheetName, int Row, int Column, XLColor FontColor)
        {
            IXLWorksheet ws = GetWorkSheet(SheetName);
            if (ws == null) return;

            ws.Cell(Row, Column).Style.Font.SetFontColor(FontColor);
        }

        /// <summary>   Sets font color. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="FontColor">    The font color. </param>
        public void SetFontColor(IXLWorksheet worksheet, int Row, int Column, XLColor FontColor)
        {
            worksheet.Cell(Row, Column).Style.Font.SetFontColor(FontColor);
        }

        /// <summary>   Sets border styles. </summary>
        ///
        /// <param name="SheetName">    Name of the sheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="topBorder">    The top border. </param>
        /// <param name="leftBorder">   The left border. </param>
        /// <param name="bottomBorder"> The bottom border. </param>
        /// <param name="rightBorder">  The right border. </param>
        public void SetBorderStyles(string SheetName, int Row, int Column, XLBorderStyleValues topBorder,
            XLBorderStyleValues leftBorder, XLBorderStyleValues bottomBorder, XLBorderStyleValues rightBorder)
        {
            IXLWorksheet ws = GetWorkSheet(SheetName);
            if (ws == null) return;

            // Each side is set separately, so one cell can mix styles, e.g. a thick bottom border
            // and no other borders.
            ws.Cell(Row, Column).Style.Border.TopBorder = topBorder;
            ws.Cell(Row, Column).Style.Border.LeftBorder = leftBorder;
            ws.Cell(Row, Column).Style.Border.BottomBorder = bottomBorder;
            ws.Cell(Row, Column).Style.Border.RightBorder = rightBorder;
        }

        /// <summary>   Sets border styles. </summary>
        ///
        /// <param name="worksheet">    The worksheet. </param>
        /// <param name="Row">          The row. </param>
        /// <param name="Column">       The column. </param>
        /// <param name="topBorder">    The top border. </param>
        /// <param name="leftBorder">   The left border. </param>
        /// <param name="bottomBorder"> The bottom border. </param>
        /// <param name="rightBorder">  The right border. </param>
        public void SetBorderStyles(IXLWorksheet worksheet, int Row, int Column, XLBorderStyleValues topBorder,
            XLBorderStyleValues leftBorder, XLBorderStyleValues bottomBorder, XLBorderStyleValues rightBorder)
        {
            worksheet.Cell(Row, Column).Style.Border.TopBorder = topBorder;
            worksheet.Cell(Row, Column).Style.Border.LeftBorder = leftBorder;
            worksheet.Cell(Row, Column).Style.Border.BottomBorder = bottomBorder;
            worksheet.Cell(Row, Column).Style.Border.RightBorder = rightBorder;
        }
    }
}
