/*
 * Shows an asset history report. On the first request it fills the asset-code list, and picking a
 * code fills the asset-name list. Load runs the stored procedure spGetAssetDetailsByCode with the
 * chosen code and an optional date, then binds the rows to the grid. The bound table is kept in
 * ViewState under rptData, and the Excel export handler reads it back on a later postback, so
 * export works only after a Load that returned rows. Failures in the two list loaders are
 * swallowed without a message, while grid and export failures are shown through JSAlert and logged
 * under sFormName.
 */
using ClosedXML.Excel;
using DataAccess.BAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace AssetMobileApplication.Reports
{
    public partial class Assethistory : System.Web.UI.Page
    {
        /// <summary>
        /// Form name written to the error log with each logged failure.
        /// </summary>
        private string sFormName = "Assethistory";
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
                DataSet ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                if (ds.Tables.Count > 0)
                {
                    // Asset codes come from table 19 of the shared LoadData set. The code is used
                    // as both value and text, so SelectedValue and SelectedItem.Text hold the same
                    // string.
                    ddlAssetCode.DataSource = ds.Tables[19];
                    ddlAssetCode.DataValueField = "AssetCode";
                    ddlAssetCode.DataTextField = "AssetCode";
                    ddlAssetCode.DataBind();
                    // The placeholder has an empty value, which BindAssetDetails turns into a
                    // database null for @AssetCode.
                    ddlAssetCode.Items.Insert(0, new ListItem("Select AssetCode", ""));

                }
            }
            catch (Exception)
            {
            }
        }

        protected void ddlAssetCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Looks up the asset by the chosen code. If no row comes back, the name list keeps
                // whatever it held before.
                DataSet dsAsset = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadAsset", ddlAssetCode.SelectedItem.Text.Trim());
                if (dsAsset.Tables[0].Rows.Count > 0)
                {
                    ddlAssetName.DataSource = dsAsset.Tables[0];
                    ddlAssetName.DataValueField = "Id";
                    ddlAssetName.DataTextField = "Name";
                    ddlAssetName.DataBind();
                }
            }
            catch (Exception)
            {
            }

        }

        protected void lnkLoad_Click(object sender, EventArgs e)
        {

            try
            {
                string assetCode = ddlAssetCode.SelectedValue;
                DateTime? date = null;
                DateTime parsedDate;
                // The date box must match dd/MM/yyyy exactly. Blank or other text leaves date
                // null, so the report runs without a date filter instead of failing.
                if (DateTime.TryParseExact(txtFromDate.Text, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate))
                {
                    date = parsedDate;
                }
                BindAssetDetails(assetCode, date);
            }
            catch (Exception)
            {
            }
        }

        protected void imgbtnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            string fileName = "";
            try
            {
                // The table stored by BindAssetDetails on an earlier postback. It is null when no
                // Load has run or when the last Load found nothing.
                dt = (DataTable)ViewState["rptData"];

                if (dt == null || dt.Rows.Count <= 0)
                {
                    // Thrown so the general catch below shows this text to the user and logs it.
                    throw new Exception("No Records to Export");
                }
                fileName = "AssetHistoryReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (XLWorkbook wb = new XLWorkbook())
                {
                    wb.Worksheets.Add(dt, "AssetHistoryReport");

                    // Clears any page output already buffered, so the response body holds only the
                    // workbook bytes.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        // The workbook is saved to memory first, then copied to the output stream
                        // in one write.
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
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

        private void BindAssetDetails(string assetCode, DateTime? date = null)
        {
            try
            {
                DataTable dt = new DataTable();
                var parameters = new List<SqlParameter>
            {
                new SqlParameter("@AssetCode", string.IsNullOrEmpty(assetCode) ? (object)DBNull.Value : assetCode)
            };
                // The parsed date goes back out as a dd/MM/yyyy string rather than a DateTime, so
                // the procedure receives the same text form the user typed. No date sends a
                // database null.
                if (date.HasValue)
                    parameters.Add(new SqlParameter("@Date", date.Value.ToString("dd/MM/yyyy")));
                else
                    parameters.Add(new SqlParameter("@Date", DBNull.Value));

                dt = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(parameters.ToArray(), "spGetAssetDetailsByCode");
                if (dt != null && dt.Rows.Count > 0)
                {
                    gvAssetDetails.DataSource = dt;
                    gvAssetDetails.DataBind();
                    // Keeps the shown rows for the Excel export.
                    ViewState["rptData"] = dt;
                    ViewState["SortDirection"] = "ASC";

                }
                else
                {
                    // Clearing rptData along with the grid stops a later export from sending rows
                    // of an earlier search.
                    gvAssetDetails.DataSource = null;
                    gvAssetDetails.DataBind();
                    ViewState["rptData"] = null;
                   
                }
            }
            catch (Exception ex)
            {
                // The same reset on failure, so neither the grid nor the export keeps a previous
                // result.
                gvAssetDetails.DataSource = null;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = null;
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the request finish normally instead of aborting the thread.
                // The redirected request is not a postback, so Page_Load refills the asset-code
                // list and the grid starts empty.
                Response.Redirect("~/Reports/Assethistory.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                
            }
        }
    }
}
