/*
 * Lets a user load an .xlsx-family workbook of assets, preview its rows in a paged grid, and then
 * send each row to the business layer. butload_Click saves the file to the folder given by the
 * Path connection string. ImportExcel parses the first sheet with the Open XML SDK, takes column
 * names from row 1 and stores the resulting table in view state under Importdata. Paging and
 * lnkUpload_Click both read that view-state table, so the preview and the upload use the same data
 * across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess.BAL;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SpreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument;

namespace AssetMobileApplication.Asset
{
    public partial class frmUploadAssets : System.Web.UI.Page
    {
        System.Data.OleDb.OleDbConnection Econ;
        string constr, Query;
        /// <summary>
        /// Read each time a page instance is created. It is a folder prefix joined to the file name
        /// by plain concatenation, so it must end with a separator.
        /// </summary>
        string configFilePath = ConfigurationManager.ConnectionStrings["Path"].ConnectionString;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindGrid();
            }
        }
        /// <summary>
        /// Shows an empty grid and clears the Product view-state entry.
        /// </summary>
        private void BindGrid()
        {
            DataTable dtProduct = new DataTable();
            try
            {
                gvItemupload.DataSource = dtProduct;
                gvItemupload.DataBind();
                ViewState["Product"] = null;
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                dtProduct.Dispose();
            }
        }
        /// <summary>
        /// Errors from saving the file are shown in an alert and logged; ImportExcel catches and
        /// logs its own parsing errors without an alert.
        /// </summary>
        protected void butload_Click(object sender, EventArgs e)
        {
            DataTable DtItem = new DataTable();
            DataSet ds = new DataSet();
            try
            {
                if (FileUpload1.HasFile)
                {
                    // Path.GetFileName drops any client path the browser sends, leaving just the
                    // name to append to the folder.
                    string Filename = Path.GetFileName(FileUpload1.PostedFile.FileName);
                    string Extension = Path.GetExtension(FileUpload1.PostedFile.FileName);
                    if (!IsWorkbookExtension(Extension))
                    {
                        JSAlert.Show("Please Select Excel File");
                        return;
                    }
                    string FilePath = Server.MapPath(Filename);
                    FilePath = configFilePath + Filename;
                    FileUpload1.SaveAs(FilePath);
                    Label1.Text = FileUpload1.FileName + "'s Data showing into the GridView";

                    // Load data from excel to grid
                    ImportExcel(FilePath);
                }
                else
                {
                    JSAlert.Show("Please Select Excel File");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                DtItem.Dispose();
                ds.Dispose();
            }
        }
        protected void ImportExcel(string filePath)
        {
            try
            {
                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(filePath, false))
                {
                    // Only the first sheet element in workbook order is read; any other sheets are
                    // ignored.
                    Sheet sheet = doc.WorkbookPart.Workbook.Sheets.GetFirstChild<Sheet>();
                    IEnumerable<Row> rows = (doc.WorkbookPart.GetPartById(sheet.Id.Value) as WorksheetPart)
                        .Worksheet.GetFirstChild<SheetData>().Descendants<Row>();
                    DataTable dt = new DataTable();

                    foreach (Row row in rows)
                    {
                        // Row 1 supplies the column names in the order its cells appear. Header
                        // cells are not placed by reference, so the mapping below assumes the
                        // header starts in column A with no blank cells. Repeated header text
                        // makes Columns.Add throw, which ends in the catch with the grid unbound.
                        if (row.RowIndex == 1)
                        {
                            foreach (Cell cell in row.Descendants<Cell>())
                            {
                                dt.Columns.Add(GetValueColumn(doc, cell));
                            }
                            continue;
                        }

                        // Every row after the header becomes a data row, even one whose cells are
                        // all empty or all beyond the header.
                        DataRow dataRow = dt.NewRow();
                        int i = 0;
                        foreach (Cell cell in row.Descendants<Cell>())
                        {
                            // The sheet leaves blank cells out, so a cell's column is read from
                            // its reference; cells right of the header row are not imported.
                            if (cell.CellReference != null) i = ColumnIndex(cell.CellReference.Value);
                            if (i >= dt.Columns.Count) break;
                            string cellValue = GetValueColumn(doc, cell);

                            // Check if it's a date column and the cell type is a number or empty
                            if (cell.DataType == null)
                            {
                                // Attempt to parse OA date if it's a date column
                                double dateVal;
                                // A null DataType marks a plain number. Dates are stored as OLE
                                // Automation serial days, so a number in one of the named date
                                // columns is converted and written as day/month/year text, with
                                // '/' becoming the current culture's date separator. Values of 1
                                // or less, and numbers in any other column, stay as raw text.
                                if (double.TryParse(cellValue, out dateVal) && dateVal > 1 &&
                                    (IsDateColumn(dt.Columns[i].ColumnName)))
                                {
                                    DateTime realDate = DateTime.FromOADate(dateVal);
                                    dataRow[i] = realDate.ToString("dd/MM/yyyy"); // Format as needed
                                }
                                else
                                {
                                    dataRow[i] = cellValue; // Default if not date
                                }
                            }
                            else if (cell.DataType.Value == CellValues.Date)
                            {
                                DateTime realDate;
                                // Cells typed as Date hold ISO 8601 text, which is parsed here
                                // under the current culture; text that cannot be parsed is kept as
                                // it is.
                                if (DateTime.TryParse(cellValue, out realDate))
                                {
                                    dataRow[i] = realDate.ToString("dd/MM/yyyy"); // Format as needed
                                }
                                else
                                {
                                    dataRow[i] = cellValue; // Default if not date
                                }
                            }
                            else
                            {
                                dataRow[i] = cellValue;
                            }

                            // Covers a following cell with no reference, which then takes the next
                            // column; with a reference, i is recomputed anyway.
                            i++;
                        }
                        dt.Rows.Add(dataRow);
                    }

                    // A table wider than 35 columns is rejected: nothing is stored and the grid
                    // keeps what it showed before. A narrower table goes to view state so paging
                    // and upload can use it on later postbacks.
                    if (dt.Columns.Count <= 35)
                    {
                        ViewState["Importdata"] = dt;
                        gvItemupload.DataSource = dt;
                        gvItemupload.DataBind();
                    }
                    else
                    {
                        JSAlert.Show("Please Choose Correct Excel Format!");
                        return;
                    }

                }
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Only Open XML package extensions pass, because SpreadsheetDocument cannot open the older
        /// binary .xls format; case is ignored.
        /// </summary>
        private static bool IsWorkbookExtension(string extension)
        {
            string[] workbookExtensions = { ".xlsx", ".xlsm", ".xltx", ".xltm" };
            return workbookExtensions.Any(x => string.Equals(x, extension, StringComparison.OrdinalIgnoreCase));
        }
        // The zero-based column of a cell reference such as "AC7".
        static int ColumnIndex(string reference)
        {
            // Letters are read as a base-26 number with A as 1. For AC7, A gives 1, then C gives
            // 1*26+3=29, and subtracting 1 gives 28. The first digit ends the scan, and a
            // reference with no letters returns -1.
            int column = 0;
            foreach (char c in reference.TakeWhile(char.IsLetter))
                column = column * 26 + char.ToUpperInvariant(c) - 'A' + 1;
            return column - 1;
        }
        bool IsDateColumn(string columnName)
        {
            // Names must match exactly, case included, because the set uses the default ordinal
            // comparer; otherwise a number in that column is not turned into a date.
            HashSet<string> dateColumns = new HashSet<string>
            {
                "DateAcquired", "WarrantyStartDate", "WarrantyEndDate", "AMCStartDate", "AMCEndDate"
            };
            return dateColumns.Contains(columnName);
        }
        /// <summary>
        /// For shared-string cells the stored value is an index into the workbook's shared string
        /// table, and the string at that index is returned. Other types, such as numbers, booleans
        /// and formula results, come back as the raw stored value. A cell with no CellValue
        /// element, like an inline-string or empty cell, gives an empty string.
        /// </summary>
        string GetValueColumn(SpreadsheetDocument doc, Cell cell)
        {
            SharedStringTablePart sstp = doc.WorkbookPart.SharedStringTablePart;
            if (cell.CellValue == null)
            {
                return ""; // Return an empty string if there is no value in the cell
            }
            string value = cell.CellValue.InnerXml;
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                return sstp.SharedStringTable.ChildElements[Int32.Parse(value)].InnerText;
            }
            else
            {
                return value;
            }
        }
        /// <summary>
        /// Sends every row of the stored table, not just the visible page, to the business layer,
        /// one call per row, reading 30 columns by exact header name. A missing column throws
        /// ArgumentException, which is shown in an alert and logged, and the loop stops at that
        /// row.
        /// </summary>
        protected void lnkUpload_Click(object sender, EventArgs e)
        {
            DataTable dtCustomer = new DataTable(); 
            DataTable dtCondt = new DataTable(); 
            bool save = false;
            try
            {
                // Rows.Count covers only the grid's current page, so this checks that anything is
                // bound; after lnkClear_Click it blocks uploading the table still held in view
                // state.
                if (gvItemupload.Rows.Count == 0)
                {
                    JSAlert.Show(" Please load data to upload !");
                    return;
                }

                // The table built by the last ImportExcel call that passed the column limit.
                DataTable dtData = (DataTable)ViewState["Importdata"];
                dtData.TableName = "Importdata";
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    string sAssetName = dtData.Rows[i]["AssetName"].ToString().Trim();
                    string sClass = dtData.Rows[i]["Class"].ToString().Trim();
                    string sCategory = dtData.Rows[i]["Category"].ToString().Trim();
                    string sSubCategory = dtData.Rows[i]["SubCategory"].ToString().Trim();
                    string sDepartment = dtData.Rows[i]["Department"].ToString().Trim();
                    string sLocation = dtData.Rows[i]["Location"].ToString().Trim();
                    string sBrand = dtData.Rows[i]["Brand"].ToString().Trim();
                    string sModel = dtData.Rows[i]["Model"].ToString().Trim();
                    string sSerialNo = dtData.Rows[i]["SerialNo"].ToString().Trim();
                    string sVendor = dtData.Rows[i]["Vendor"].ToString().Trim();
                    string sDateAcquired = dtData.Rows[i]["DateAcquired"].ToString().Trim();
                    string sStatus = dtData.Rows[i]["Status"].ToString().Trim();
                    string sWarranty = dtData.Rows[i]["Warranty"].ToString().Trim();
                    string sWarrantyStartDate = dtData.Rows[i]["WarrantyStartDate"].ToString().Trim();
                    string sWarrantyEndDate = dtData.Rows[i]["WarrantyEndDate"].ToString().Trim();
                    string sWarrantyCaution = dtData.Rows[i]["WarrantyCaution"].ToString().Trim();
                    string sAMC = dtData.Rows[i]["AMC"].ToString().Trim();
                    string sAMCVendor = dtData.Rows[i]["AMCVendor"].ToString().Trim();
                    string sAMCStartDate = dtData.Rows[i]["AMCStartDate"].ToString().Trim();
                    string sAMCEndDate = dtData.Rows[i]["AMCEndDate"].ToString().Trim();
                    string sAMCAmount = dtData.Rows[i]["AMCAmount"].ToString().Trim();
                    string sComprehensiveAMC = dtData.Rows[i]["ComprehensiveAMC"].ToString().Trim();
                    string sDepreciationMethod = dtData.Rows[i]["DepreciationMethod"].ToString().Trim();
                    string sTotalCost = dtData.Rows[i]["TotalCost"].ToString().Trim();
                    string sUsefulLife = dtData.Rows[i]["UsefulLife"].ToString().Trim();
                    string sSalvageValue = dtData.Rows[i]["SalvageValue"].ToString().Trim();
                    string sUserId = dtData.Rows[i]["UserId"].ToString().Trim();
                    string sUnit = dtData.Rows[i]["Unit"].ToString().Trim();
                    string sUnitPrice = dtData.Rows[i]["UnitPrice"].ToString().Trim();
                    string sPurchasePrice = dtData.Rows[i]["PurchasePrice"].ToString().Trim();

                    
                    save= BLL.Master.clsAssetDetails.fncSaveAssetImportDetails(sAssetName, sClass, sCategory, sSubCategory, sDepartment, sLocation, sBrand, sModel, sSerialNo, sVendor, sDateAcquired, sStatus, sWarranty, sWarrantyStartDate, sWarrantyEndDate, sWarrantyCaution, sAMC, sAMCVendor, sAMCStartDate, sAMCEndDate, sAMCAmount, sComprehensiveAMC, sDepreciationMethod, sTotalCost, sUsefulLife, sSalvageValue, sUserId , sUnit , sUnitPrice , sPurchasePrice);

                }
                // save is overwritten on each pass, so the alert and the cleared grid depend only
                // on the last row's result; view state still holds the imported table.
                if (save)
                {
                    JSAlert.Show("Data Uploaded Successfully");
                    gvItemupload.DataSource = dtCondt;
                    gvItemupload.DataBind();
                }
                return;

            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                dtCustomer.Dispose();
            }

        }
        /// <summary>
        /// The grid keeps no data source across postbacks, so each page change rebinds it from the
        /// view-state table.
        /// </summary>
        protected void gvItemupload_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvItemupload.PageIndex = e.NewPageIndex;
            gvItemupload.DataSource = (DataTable)ViewState["Importdata"];
            gvItemupload.DataBind();
        }


        /// <summary>
        /// Empties the grid only; the Importdata table remains in view state.
        /// </summary>
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                BindGrid();
            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
