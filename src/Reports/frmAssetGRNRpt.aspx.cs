/*
 * Shows an asset GRN report that has no filters and exports it to Excel. Page_Load runs the query
 * on every request, postbacks included, binds the grid and stores the rows in view state under
 * "rptData". The export button then reads that copy, which the same request has just refreshed,
 * and streams it as an .xlsx download.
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
using DataAccess.BAL;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Font = iTextSharp.text.Font;
using ClosedXML.Excel;

namespace AssetMobileApplication.Reports
{
    public partial class frmAssetGRNRpt : System.Web.UI.Page
    {
        #region Page level Member
        private string sSelect = "--Select--";
        private string sFormName = "frmAssetGRNRpt";
        private bool bStatus = false;
        #endregion

        #region Page Event Method
        /// <summary>
        /// With no IsPostBack check, an export click first reloads the data and, when none is
        /// found, raises the empty-result alert again before the click handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            fncGetDataforAssetGRN();
        }
        #endregion

        #region User Defined Method

        /// <summary>
        /// This method only clears the grid by binding an empty table; it loads no lookup data.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet objDataSet = new DataSet();
            DataTable objTable = new DataTable();
            try
            {
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }         
        #endregion       

        #region GridView Event Method       

        /// <summary>
        /// Exports the rows that fncGetDataforAssetGRN stored during this request's Page_Load.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable objTable = new DataTable();
            string strFileName = "";

            try
            {
                objTable = (DataTable)this.ViewState["rptData"];

                // An empty result leaves the empty placeholder table in view state, so this check
                // raises the no-records message.
                if (objTable is null || objTable.Rows.Count <= 0)
                {
                    throw new Exception("No Records to Export");
                }

                // Today's date in day-month-year form becomes part of the file name.
                strFileName = "AssetGRNReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (XLWorkbook wb = new XLWorkbook())
                {
                    // The sheet takes the table's columns as its own columns.
                    wb.Worksheets.Add(objTable, "AssetGRNReportDetail");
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
                        // This Response.End also throws ThreadAbortException, which the first
                        // catch block below lets pass.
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
                // Display error message
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        /// <summary>
        /// This method has no catch of its own, so an exception from the query propagates out of
        /// Page_Load.
        /// </summary>
        private void fncGetDataforAssetGRN()
        {
            DataTable objTable = new DataTable();
            // The empty table is stored first so that an empty or null result still leaves a table
            // in view state for the export check.
            this.ViewState["rptData"] = objTable;
            // Retrieve the data
            objTable = clsReports.fncLoadDataforAssetGRN("Load");
            // Check if data is not null and has records
            if (objTable != null && objTable.Rows.Count > 0)
            {
                // Bind the DataTable to the GridView
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();
                // The rows are stored after binding so the export button can resend exactly these
                // rows.
                this.ViewState["rptData"] = objTable;
            }
            else
            {
                JSAlert.Show("There is no Asset in this location for GRN Report");             
                // Binding the empty or null result clears the grid.
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();
                
            }
        }
    }
}
