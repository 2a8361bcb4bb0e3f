/*
 * Runs the delivery challan report and downloads the last loaded result as an Excel file. The
 * first request binds both grids to an empty table and fills the DC type dropdown. A load passes
 * the filters to clsDeliveryChallan and keeps the result in ViewState "rptData". It then shows
 * either the return grid or the details grid, depending on the DC type. The export reads that same
 * ViewState entry, so it always writes the last loaded report. Two static web methods supply
 * autocomplete lists for the dispatch number and asset code boxes.
 */
using DBAccess;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Reflection;
using DataAccess.BAL;
using ClosedXML.Excel;
using System.IO;
using AssetMobileApplication.BAL;
namespace AssetMobileApplication.DeliveryChallan
{
    public partial class frmDCReport : System.Web.UI.Page
    {
        #region GlobalDeclaration
        /// <summary>
        /// Form name written into every error log entry from the instance methods. The static web
        /// methods pass the same text as a literal instead.
        /// </summary>
        public static string sFormName = "frmDCReport";
        bool bStatus = false;
        /// <summary>
        /// Text of the placeholder item that LoadInitialData inserts at index 0 with the value "0".
        /// </summary>
        string sSelect = "--Select--";
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                LoadInitialData();
            }
        }
        /// <summary>
        /// Binds both grids to an empty table and stores that table as "rptData", so an export
        /// before any load finds no rows and shows "No Records to Export".
        /// </summary>
        public void LoadInitialData()
        {

            DataSet dsTransactionTable = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                gvDCDetails.DataSource = dt;
                gvDCDetails.DataBind();

                gvDCReturnDetails.DataSource = dt;
                gvDCReturnDetails.DataBind();
                ViewState["rptData"] = dt;

                dt = clsDeliveryChallan.fncLoadDataforDCReport("Load");

                // When no DC types come back, the dropdown is left unbound and gets no placeholder
                // item.
                if (dt != null && dt.Rows.Count > 0)
                {
                    ddlDCType.DataSource = dt;
                    ddlDCType.DataValueField = "DCType";
                    ddlDCType.DataTextField = "DCType";
                    ddlDCType.DataBind();
                    ddlDCType.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Exports whatever table "rptData" holds, which is the full result of the last
        /// lnkLoad_Click. The grids play no part in it.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = (DataTable)ViewState["rptData"];

                if (dt == null || dt.Rows.Count <= 0)
                {
                    JSAlert.Show("No Records to Export");
                    return;
                }
                string filename = "AssetDCReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                using (XLWorkbook wb = new XLWorkbook())
                {
                    // ClosedXML writes the table, column names included, into a new worksheet of
                    // the workbook.
                    wb.Worksheets.Add(dt);

                    // Clearing drops any page output already buffered, so the response body
                    // carries only the workbook bytes.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

                    Response.AddHeader("content-disposition", "attachment;filename=" + "AssetDCReport_" + ".xlsx");
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        // The workbook is saved into memory first and then copied into the
                        // response stream in one write.
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.Close();
                        Response.End();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #region Clicks
        /// <summary>
        /// Builds the report filters. A blank dispatch number or asset code becomes null, while the
        /// DC type and both dates are passed as typed, even when empty.
        /// </summary>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string sDispatchNo = null;
            string sDCType = "";
            string sAssetCode = null;
            try
            {
                // With the placeholder selected, the value is "0". That is not "Returnable", so
                // the details grid is shown.
                sDCType = ddlDCType.SelectedValue.Trim();

                if (txtDispatchNo.Text.Trim() != "")
                {
                    sDispatchNo = txtDispatchNo.Text.Trim();
                }

                if (txtAssetCode.Text.Trim() != "")
                {
                    sAssetCode = txtAssetCode.Text.Trim();
                }

                // The result is stored for export before either grid is chosen, so the export and
                // the visible grid always come from the same table.
                dt = clsDeliveryChallan.fncLoadDCReport("LoadReport", sDispatchNo, sDCType, sAssetCode, txtFromDate.Text.Trim(), txtToDate.Text.Trim());
                ViewState["rptData"] = dt;

                // Only the exact, case-sensitive value "Returnable" shows the return grid, and
                // every other value, "0" included, shows the details grid. The unused grid is
                // hidden with display none and is not rebound, so it keeps its earlier rows.
                if (sDCType == "Returnable")
                {
                    divgvDCDetails.Style.Add("display", "none");
                    divgvDCReturnDetails.Style.Add("display", "block");
                    gvDCReturnDetails.DataSource = dt;
                    gvDCReturnDetails.DataBind();
                    ViewState["rptData"] = dt;
                }
                else
                {
                    divgvDCDetails.Style.Add("display", "block");
                    divgvDCReturnDetails.Style.Add("display", "none");
                    gvDCDetails.DataSource = dt;
                    gvDCDetails.DataBind();
                    ViewState["rptData"] = dt;
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region GetDispatchNoDetails
        /// <summary>
        /// Autocomplete source that returns "text|value" pairs with the dispatch number on both
        /// sides, for example "DC001|DC001". If the lookup fails partway, the entries gathered so
        /// far are still returned.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] SearchDispatchNoForDCReport(string prefix)
        {
            DataTable dt = new DataTable();
            List<string> Search = new List<string>();
            try
            {
                dt = clsDeliveryChallan.fncSearchDispatchNoForDCReport("SearchDispatchNo", prefix);

                // With an empty table the loop runs zero times and an empty array is returned.
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    Search.Add(string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()));
                }

                return Search.ToArray();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmDCReport", MethodBase.GetCurrentMethod().Name, ex);
                return Search.ToArray();
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        /// <summary>
        /// Same pattern as SearchDispatchNoForDCReport, but for asset codes, using the
        /// "SearchAsset" mode.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] SearchAssetCodeForDCReport(string prefix)
        {
            DataTable dt = new DataTable();
            List<string> Search = new List<string>();
            try
            {
                dt = clsDeliveryChallan.fncSearchAssetForDCReport("SearchAsset", prefix);

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    Search.Add(string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()));
                }

                return Search.ToArray();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmDCReport", MethodBase.GetCurrentMethod().Name, ex);
                return Search.ToArray();
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        #endregion
    }
}
