/*
 * Runs the asset AMC report. The first request binds an empty grid and fills the asset list. Load
 * passes the chosen asset and the raw from/to date text to
 * clsReports.fncLoadDataforAssetAMCReport. The returned rows go to the grid and to ViewState
 * rptData, which the export handler writes to an .xlsx download, refusing when it is missing or
 * empty. Errors from the data call propagate to lnkLoad_Click, which clears the grid, alerts and
 * logs.
 */
using ClosedXML.Excel;
using DataAccess.BAL;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AssetMobileApplication.Reports
{
    public partial class frmAssetAMCRpt : System.Web.UI.Page
    {
        /// <summary>
        /// Text of the placeholder item put at the top of the asset list.
        /// </summary>
        private string sSelect = "--Select--";
        private string sFormName = "frmAssetAMCRpt";
        private bool bStatus;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        public void LoadInitialData()
        {
            DataSet dsResult = new DataSet();
            DataTable dt = new DataTable();

            try
            {
                // Binding an empty table first leaves the grid empty even if filling the list
                // below fails.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();

                dsResult = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                if (dsResult.Tables.Count > 0)
                {
                    // The asset list comes from table 14 of the LoadData set. Its value is the
                    // AssetCode column, but the shown text is the Asset column.
                    ddlAssetCode.DataSource = dsResult.Tables[14];
                    ddlAssetCode.DataValueField = "AssetCode";
                    ddlAssetCode.DataTextField = "Asset";
                    ddlAssetCode.DataBind();
                    // The placeholder value is an empty string, so a Load with nothing chosen
                    // sends an empty asset code.
                    ddlAssetCode.Items.Insert(0, new ListItem(sSelect, string.Empty));
                }

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetAMC();
            }
            catch (Exception ex)
            {
                // Also resets the grid. rptData is already an empty table here, because
                // fncGetDataforAssetAMC replaces it before the call that threw.
                gvAssetDetails.DataSource = null;
                gvAssetDetails.DataBind();
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Reports/frmAssetAMCRpt.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            string fileName = "";
            try
            {
                // Holds the last loaded rows. It is an empty table after a Load that found nothing
                // or failed.
                dt = (DataTable)ViewState["rptData"];

                if (dt == null || dt.Rows.Count <= 0)
                {
                    throw new Exception("No Records to Export");
                }

                fileName = "AssetAmcReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (XLWorkbook wb = new XLWorkbook())
                {
                    wb.Worksheets.Add(dt, "AssetAMCReportDetail");

                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Response.End stops the request with a ThreadAbortException, which the
                        // first catch below absorbs without a message.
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
        private void fncGetDataforAssetAMC()
        {
            DataTable dt = new DataTable();
            // Replacing rptData with an empty table before querying means a failed or empty Load
            // leaves nothing for export to send, instead of an earlier result.
            ViewState["rptData"] = dt;

            // Dates are passed as the trimmed text from the boxes, with no parsing on this page.
            dt = DataAccess.BAL.clsReports.fncLoadDataforAssetAMCReport("Load", ddlAssetCode.SelectedValue.Trim(), txtFromDate.Text.Trim(), txtToDate.Text.Trim());

            if (dt != null && dt.Rows.Count > 0)
            {
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = dt;
            }
            else
            {
                // Binding the same dt clears the grid whether the call returned null or an empty
                // table. rptData keeps the empty table stored above, so export then refuses.
                JSAlert.Show("There is no Asset in this location for AMC Report");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

    }
}
