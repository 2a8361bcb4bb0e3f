/*
 * Lists asset assignments filtered by asset code, employee, assigning user and a single date, and
 * exports the current result to Excel. On the first GET, three dropdowns are filled from one
 * business-layer dataset. The Load click works out which filters are set, and BindAssetDetails
 * maps that combination to one of seven stored procedures, binds the result to the grid and keeps
 * it in ViewState["rptData"]. The Excel export reads that ViewState table instead of querying
 * again, so it always exports the last bound result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using ClosedXML.Excel;
using DataAccess.DAL;
using DataAccess.BAL;
using DBAccess;


namespace AssetMobileApplication.Reports
{
    public partial class AssetAssingReport : System.Web.UI.Page
    {
        /// <summary>
        /// Form name passed to the error log with each caught exception.
        /// </summary>
        private string sFormName = "AssetAssingReport";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
               
                LoadInitialData();

            }
        }
        public void LoadInitialData()
        {
            try
            {

                // Tables 19, 5 and 9 of this result hold asset codes, employees and users; the
                // checks below only ensure the set is not empty, so those indices must exist.
                DataSet ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");

                if (ds.Tables.Count > 0)
                {
                    ddlAssetCode.DataSource = ds.Tables[19];
                    ddlAssetCode.DataValueField = "AssetCode";
                    ddlAssetCode.DataTextField = "AssetCode";
                    ddlAssetCode.DataBind();
                    // Each placeholder has an empty value, so string.IsNullOrEmpty in the Load
                    // handler treats "nothing selected" as "no filter".
                    ddlAssetCode.Items.Insert(0, new ListItem("Select AssetCode", ""));
                }
                if(ds.Tables.Count > 0)
                {
                    ddlEmployees.DataSource = ds.Tables[5];
                    ddlEmployees.DataValueField = "Id";
                    ddlEmployees.DataTextField = "EmpName";
                    ddlEmployees.DataBind();
                    ddlEmployees.Items.Insert(0, new ListItem("Selectm Employee",""));
                }
                if(ds.Tables.Count > 0)
                {
                    ddlAssignedBy.DataSource = ds.Tables[9];
                    ddlAssignedBy.DataValueField = "Id";
                    ddlAssignedBy.DataTextField = "UserName";
                    ddlAssignedBy.DataBind();
                    ddlAssignedBy.Items.Insert(0, new ListItem("Select users", ""));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A date wins over the dropdowns. With a date, all three dropdowns set gives the combined
        /// query, and any partial choice is dropped; for example, a date plus only an asset code
        /// runs the date-only query. Without a date, the first match in the order all three, code
        /// plus employee, code, employee, then assigned-by is used; for example, employee plus
        /// assigned-by without a code filters by employee only. With nothing set, no query runs and
        /// the grid is left as it is.
        /// </summary>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            string assetCode = ddlAssetCode.SelectedValue;
            string employeeId = ddlEmployees.SelectedValue;
            string assignedById = ddlAssignedBy.SelectedValue;
            // Only this single date box is used; BindAssetDetails expects it as dd/MM/yyyy.
            string selectedDate = txtFromDate.Text;

            if (!string.IsNullOrEmpty(selectedDate))
            {
                // Check if date is provided along with other selections
                if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId) && !string.IsNullOrEmpty(assignedById))
                {
                    BindAssetDetails(assetCode, employeeId, assignedById, selectedDate);  // Call with all parameters including the date
                }
                else 
                {
                    // Passing nulls makes BindAssetDetails choose the date-only procedure.
                    BindAssetDetails(null, null, null, selectedDate);  // Only the date is used
                }
            }
            else
            {
                // Call the method without the date if no date is provided
                if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId) && !string.IsNullOrEmpty(assignedById))
                {
                    BindAssetDetails(assetCode, employeeId, assignedById);
                }
                else if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId))
                {
                    BindAssetDetails(assetCode, employeeId, null);
                }
                else if (!string.IsNullOrEmpty(assetCode))
                {
                    BindAssetDetails(assetCode, null, null);
                }
                else if (!string.IsNullOrEmpty(employeeId))
                {
                    BindAssetDetails(null, employeeId, null);
                }
                else if (!string.IsNullOrEmpty(assignedById))
                {
                    BindAssetDetails(null, null, assignedById);
                }
            }
        }
        protected void imgbtnExcel_Click(object sender, ImageClickEventArgs e)
        {
            DataTable tbl = new DataTable();
            string Excelname = "";
            try
            {
                // Uses the table stored by the last BindAssetDetails; a missing or empty table
                // raises the "No Records to Export" alert through the general catch.
                tbl = (DataTable)ViewState["rptData"];
                if (tbl == null || tbl.Rows.Count <= 0)
                {
                    throw new Exception("No Records to Export");
                }
                // The file name carries the server's current date as day-month-year.
                Excelname = "AssetAssigingReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                using (XLWorkbook wb = new XLWorkbook())
                {
                    // The whole DataTable, header row included, becomes one worksheet.
                    wb.Worksheets.Add(tbl, "AssetAssigingReport");
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + Excelname);
                    // The workbook is saved to memory first, then copied to the response output.
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Response.End ends the request by throwing ThreadAbortException, which
                        // the first catch absorbs so a successful download is not logged as an
                        // error.
                        Response.End();
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Response.End ends the request this way once the workbook is sent.
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Maps the filter combination to one stored procedure and its parameters. Storing an empty
        /// table before anything else means an early return, an invalid date or no filter, leaves
        /// the export empty, while the grid keeps its previous rows.
        /// </summary>
        private void BindAssetDetails(string assetCode, string employeeId, string assignedById, string selectedDate = null)
        {
            try
            {
                DataTable dt = new DataTable();
                ViewState["rptData"] = dt;

                // Create SQL parameters
                SqlParameter[] sqlParams;
                string spName;

                // Check if the date is provided
                if (!string.IsNullOrEmpty(selectedDate))
                {
                    DateTime dateToFilter;
                    // The format is exact: two-digit day, two-digit month, then a four-digit year,
                    // so a single-digit day fails and the method returns without querying. A null
                    // provider means the current culture's date separator must match '/'.
                    if (DateTime.TryParseExact(selectedDate, "dd/MM/yyyy", null, System.Globalization.DateTimeStyles.None, out dateToFilter))
                    {
                        // Handle combinations of the date with other parameters
                        if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId) && !string.IsNullOrEmpty(assignedById))
                        {
                            sqlParams = new SqlParameter[]
                            {
                        new SqlParameter("@AssetCode", assetCode),
                        new SqlParameter("@EmployeeId", employeeId),
                        new SqlParameter("@AssignedById", assignedById),
                        new SqlParameter("@SelectedDate", dateToFilter.ToString("yyyy-MM-dd"))
                            };
                            // The date is passed as a yyyy-MM-dd string, not as a DateTime
                            // parameter.
                            spName = "spGetAssetAssignmentDetailsByCodeEmployeeAssignedByAndDate";
                        }
                        else
                        {
                            // Reached when a date is valid but not all three dropdowns are set,
                            // matching the Load handler's date-only branch.
                            sqlParams = new SqlParameter[]
                            {
                        new SqlParameter("@SelectedDate", dateToFilter.ToString("yyyy-MM-dd"))
                            };
                            spName = "spGetAssetAssignmentDetailsByDate";
                        }
                    }
                    else
                    {
                        // Invalid date format handling
                        return;
                    }
                }
                else
                {
                    // Handle combinations without the date
                    if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId) && !string.IsNullOrEmpty(assignedById))
                    {
                        // Uses the same precedence order as the Load handler, so the two methods
                        // pick the same procedure for a given set of inputs.
                        sqlParams = new SqlParameter[]
                        {
                    new SqlParameter("@AssetCode", assetCode),
                    new SqlParameter("@EmployeeId", employeeId),
                    new SqlParameter("@AssignedById", assignedById)
                        };
                        spName = "spGetAssetAssignmentDetailsByCodeEmployeeAndAssignedBy";
                    }
                    else if (!string.IsNullOrEmpty(assetCode) && !string.IsNullOrEmpty(employeeId))
                    {
                        sqlParams = new SqlParameter[]
                        {
                    new SqlParameter("@AssetCode", assetCode),
                    new SqlParameter("@EmployeeId", employeeId)
                        };
                        spName = "spGetAssetAssignmentDetailsByCodeAndEmployeeName";
                    }
                    else if (!string.IsNullOrEmpty(assetCode))
                    {
                        sqlParams = new SqlParameter[]
                        {
                    new SqlParameter("@AssetCode", assetCode)
                        };
                        spName = "spGetAssetAssignmentDetailsByCode";
                    }
                    else if (!string.IsNullOrEmpty(employeeId))
                    {
                        sqlParams = new SqlParameter[]
                        {
                    new SqlParameter("@EmployeeId", employeeId)
                        };
                        spName = "spGetAssetAssignmentDetailsByEmployeeName";
                    }
                    else if (!string.IsNullOrEmpty(assignedById))
                    {
                        sqlParams = new SqlParameter[]
                        {
                    new SqlParameter("@AssignedById", assignedById)
                        };
                        spName = "spGetAssetAssignmentDetailsByAssignedById";
                    }
                    else
                    {
                        // If no valid parameters are provided, exit the method
                        return;
                    }
                }

                // Execute the SQL procedure
                dt = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(sqlParams, spName);

                // Bind the data to the GridView if records are found
                if (dt != null && dt.Rows.Count > 0)
                {
                    // ViewState keeps the rows so the Excel export and later postbacks can reuse
                    // them without querying again.
                    gvAssetDetails.DataSource = dt;
                    gvAssetDetails.DataBind();
                    ViewState["rptData"] = dt;
                }
                else
                {
                    // Clear the GridView if no records are found
                    gvAssetDetails.DataSource = null;
                    gvAssetDetails.DataBind();
                    ViewState["rptData"] = dt;
                }
            }
            catch (Exception ex)
            {
                // On failure the grid is emptied, while ViewState still holds the empty table
                // stored at the start.
                gvAssetDetails.DataSource = null;
                gvAssetDetails.DataBind();
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Redirecting to this page gives a fresh GET, which reloads the dropdowns and
                // resets every filter.
                Response.Redirect("~/Reports/AssetAssingReport.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
        }
    }
}
