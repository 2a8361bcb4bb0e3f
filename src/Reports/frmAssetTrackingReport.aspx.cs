/*
 * Drives an asset tracking report page. On first load it fills eight filter dropdowns from one
 * multi-table lookup data set. The Load click sends the selected values and two date strings to
 * the tracking report query and shows the rows in a grid. The last non-empty result is stored in
 * view state under "rptData", and the export click writes that stored table to an Excel download
 * without querying again. Exceptions are logged under the form name, and the Load, Cancel and
 * export handlers also show them as a script alert.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using AssetMobileApplication.BAL.Master;
using DataAccess.BAL;
using DBAccess;
using System.Data;
using BLL.Master;

namespace AssetMobileApplication.Reports
{
    public partial class frmAssetTrackingRpt : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text inserted at the top of each dropdown after binding.
        /// </summary>
        string sSelect = "--Select--";
        bool bStatus;
        /// <summary>
        /// Form identifier handed to each WriteLog call in this page.
        /// </summary>
        String sFormName = "frmAssetTrackingRpt";

        /// <summary>
        /// Dropdowns are filled only on the first request. Postbacks rely on view state for their
        /// items and selections, which the Load handler reads.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                LoadInitialData();
        }
        /// <summary>
        /// Errors here are logged but not shown, so the page can come up with empty dropdowns and
        /// no message.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                // An empty table is bound first so the grid starts empty until a report is loaded.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();

                // The lookup call returns one data set whose tables are taken by position below. A
                // change in the table order returned for "LoadData" would put the wrong list in a
                // dropdown.
                ds = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");

                // Only a non-zero table count is checked. Fewer than 15 tables makes an index
                // below throw, which the catch logs, and the dropdowns after that point stay
                // unbound.
                if (ds.Tables.Count > 0)
                {
                    // Tables are used as follows: 2 location, 0 department, 5 employee (text
                    // column EmpName), 10 block, 11 floor, 12 room, 13 cubical and 14 asset code
                    // (text column Asset). All of them take their value from Id.
                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    // Each placeholder on this page has the value "0", inserted after DataBind so
                    // binding does not remove it. An unselected filter therefore reaches the
                    // tracking query as "0", not an empty string.
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlEmployee.DataSource = ds.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBlockName.DataSource = ds.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlFloorName.DataSource = ds.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlRoom.DataSource = ds.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCubical.DataSource = ds.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlAssetCode.DataSource = ds.Tables[14];
                    ddlAssetCode.DataValueField = "Id";
                    ddlAssetCode.DataTextField = "Asset";
                    ddlAssetCode.DataBind();
                    ddlAssetCode.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// On an exception the grid is cleared, the message is shown and the error is logged.
        /// rptData was emptied before the query ran, so an export right after a failure finds no
        /// records.
        /// </summary>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetTracking();
            }
            catch (Exception ex)
            {
                gvAssetDetails.DataSource = null;
                gvAssetDetails.DataBind();
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Redirecting to this page starts a fresh GET that reloads the dropdowns and clears the
        /// grid. The false argument avoids the ThreadAbortException that ending the response would
        /// raise.
        /// </summary>
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            { Response.Redirect("~/Reports/frmAssetTrackingReport.aspx", false); }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Asset Master/frmEmployeeMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds the download from the table cached in view state by the last successful Load, not
        /// from the current dropdown values.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            string fileName = "";

            try
            {
                dt = (DataTable)ViewState["rptData"];
                // A null or empty cache is raised as an exception so the general catch below shows
                // "No Records to Export".
                if(dt == null || dt.Rows.Count == 0)
                {
                    throw new Exception("No Records to Export");
                }
                // The file name embeds today's date as two-digit day, two-digit month and
                // four-digit year separated by hyphens.
                fileName = "AssetTrackingReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook())
                {
                    // The whole table becomes one worksheet named "AssetTrackingReportDetail".
                    wb.Worksheets.Add(dt, "AssetTrackingReportDetail");

                    // Clearing drops the page markup already buffered, so only the workbook bytes
                    // are sent. The headers mark the body as an .xlsx attachment.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        // The workbook is written to memory first, then the buffer is copied to
                        // the response output stream.
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                       Response.Flush();
                      // Response.End raises ThreadAbortException, which the first catch below
                      // lets pass without an alert or a log entry.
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
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #region Functions

        /// <summary>
        /// Runs the tracking query with the current filters and binds its rows. Its exceptions
        /// propagate to lnkLoad_Click.
        /// </summary>
        private void fncGetDataforAssetTracking()
        {
            DataTable dt = new DataTable();

            // The cache is emptied before querying, so a throw or an empty result leaves nothing
            // from an earlier report to export.
            ViewState["rptData"] = dt;

            // Arguments are positional: "Load", then department, location, block, floor, room,
            // cubical, employee and asset code selections, then the from and to date text. The
            // date boxes are passed as typed, only trimmed, with no parsing on this page, and an
            // empty box passes an empty string.
            dt = clsReports.fncLoadDataforAssetTrackingReport("Load", ddlDepartment.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(),
                                                               ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim(),
                                                               ddlCubical.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlAssetCode.SelectedValue.Trim(),
                                                               txtFromDate.Text.Trim(), txtToDate.Text.Trim());

            // Only a result with rows is cached in view state. The table then travels with the
            // page, so the export postback can read it.
            if (dt != null && dt.Rows.Count > 0)
            {
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = dt;
            }
            else
            {
                // On an empty result the user is alerted and the grid is rebound with that result,
                // removing rows from a previous load.
                JSAlert.Show("There is no Asset in this location for Tracking Report");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

        #endregion
    }
}
