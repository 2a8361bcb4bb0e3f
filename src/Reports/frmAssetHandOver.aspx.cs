/*
 * Shows an asset handover report filtered by asset, employee and a date range, and exports the
 * loaded rows to Excel. The asset and employee lists are filled on the first request from the
 * lookup data set. Each list is headed by a placeholder whose value is an empty string, so the
 * selected values go to the query unchanged. The load link runs fncGetDataforAssetHandover, which
 * binds the grid and keeps the rows in view state for the export button; the cancel link reloads
 * the page, which resets the filters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using ClosedXML.Excel;
using DataAccess.BAL;
using Font = iTextSharp.text.Font;

namespace AssetMobileApplication.Reports
{
    public partial class frmAssetHandOver : System.Web.UI.Page
    {
        #region Page level Member
        private string sSelect = "--Select--";
        private string sFormName = "frmAssetHandOver";
        private bool bStatus = false;
        #endregion

        #region Page Event Method
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first GET; the cancel link's redirect is a new GET,
            // so it lands here and resets them.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        #endregion

        #region User Defined Method

        public void LoadInitialData()
        {
            DataSet objDataSet = new DataSet();
            DataTable objTable = new DataTable();
            try
            {
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();

                // Table 14 holds assets, with their text in the Asset column, and table 5 holds
                // employees, with their text in EmpName.
                objDataSet = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                if (objDataSet.Tables.Count > 0)
                {                    

                    ddlAssetCode.DataSource = objDataSet.Tables[14];
                    ddlAssetCode.DataValueField = "Id";
                    ddlAssetCode.DataTextField = "Asset";
                    ddlAssetCode.DataBind();
                    // The placeholder is inserted after DataBind so that binding does not remove
                    // it.
                    ddlAssetCode.Items.Insert(0, new ListItem("Select AssetCode", ""));


                    ddlEmployee.DataSource = objDataSet.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem("Select Employee", ""));
                }

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region Link Method       
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // fncGetDataforAssetHandover catches query errors itself, so this catch only sees
                // exceptions raised outside that method's own try block.
                fncGetDataforAssetHandover();
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the current request finish instead of aborting it with
                // ThreadAbortException; the browser then requests the page afresh.
                Response.Redirect("~/Reports/frmAssetHandOver.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region GridView Event Method      

        /// <summary>
        /// Sends the rows stored by the last load as an Excel file; a load that found nothing
        /// leaves an empty table, and this handler then throws the no-records message.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable objTable = new DataTable();

            try
            {
                objTable = (DataTable)this.ViewState["rptData"];

                if (objTable is null || objTable.Rows.Count <= 0)
                {
                    throw new Exception("No Records to Export");
                }

                // The file name carries today's date in day-month-year form.
                string strFileName = $"AssetHandoverReport_{DateTime.Now:dd-MM-yyyy}.xlsx";

                using (XLWorkbook wb = new XLWorkbook())
                {
                    wb.Worksheets.Add(objTable);
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + strFileName);

                    using (MemoryStream ms = new MemoryStream())
                    {
                        wb.SaveAs(ms);
                        ms.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.Close();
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
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region User Defined Method   

        /// <summary>
        /// Reads the filters, runs the handover query and binds the result; the rows are kept in
        /// view state only when some are found.
        /// </summary>
        private void fncGetDataforAssetHandover()
        {
            DataTable objTable = new DataTable();
            // An empty table is stored before the query so that an empty or failed load leaves it
            // in place for the export check.
            this.ViewState["rptData"] = objTable;


            // The asset filter is the asset's Id; the placeholder has value "", so no asset
            // selected is sent as an empty string.
            string assetCode = ddlAssetCode.SelectedValue != null ? ddlAssetCode.SelectedValue.Trim() : string.Empty;
            // The same rule applies to the employee filter: "Select Employee" carries "", so no
            // chosen employee is sent as an empty string.
            string employee = ddlEmployee.SelectedValue != null ? ddlEmployee.SelectedValue.Trim() : string.Empty;
            // The dates are passed as the trimmed text the user typed; nothing here parses or
            // checks them.
            string fromDate = !string.IsNullOrEmpty(txtFromDate.Text) ? txtFromDate.Text.Trim() : string.Empty;
            string toDate = !string.IsNullOrEmpty(txtToDate.Text) ? txtToDate.Text.Trim() : string.Empty;

            try
            {
                // Retrieve the data
                objTable = clsReports.fncLoadDataforAssetHandOverReport("Load", assetCode, employee, fromDate, toDate);

                // Check if data is not null and has records
                if (objTable != null && objTable.Rows.Count > 0)
                {
                    gvAssetDetails.DataSource = objTable;
                    gvAssetDetails.DataBind();
                    this.ViewState["rptData"] = objTable;
                }
                else
                {
                    // This alert is shown both when the query returns no rows and when it returns
                    // null, and the grid is then cleared.
                    JSAlert.Show("There is no Asset in this location for HandOver Report");
                    gvAssetDetails.DataSource = objTable;
                    gvAssetDetails.DataBind();
                }
            }
            catch (Exception ex)
            {
                // Query errors show this fixed text and are neither logged nor rethrown, so
                // lnkLoad_Click's log never sees them.
                JSAlert.Show("An error occurred while loading data. Please try again.");

            }
        }
        #endregion
    }
}
