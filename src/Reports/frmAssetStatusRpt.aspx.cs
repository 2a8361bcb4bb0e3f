/*
 * Serves an asset status report page. On first load it fills eight filter dropdowns from one
 * multi-table data set. The Load click queries the report with the chosen filters and shows the
 * rows in a grid, and the export click streams those same rows as an Excel workbook. The result is
 * kept in view state under "rptData", which is the only link between the Load click and the export
 * click, so an export sees only rows from the latest successful Load. Errors are logged under the
 * form name, and the click handlers also show them as a script alert.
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
    public partial class frmAssetStatusReport : System.Web.UI.Page
    {
        /// <summary>
        /// Text of the placeholder item put at index 0 of each dropdown; its value is chosen per
        /// dropdown below, not here.
        /// </summary>
        string sSelect = "--Select--";
        bool bStatus;
        /// <summary>
        /// Passed as the first argument of each WriteLog call so logged errors can be traced to
        /// this page.
        /// </summary>
        String sFormName = "frmAssetStatus";

        /// <summary>
        /// Only the first GET fills the dropdowns. On postbacks their items and the user's
        /// selections come back from view state, and refilling them here would reset the selections
        /// before the click handlers read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                LoadInitialData();      
        }
        /// <summary>
        /// Failures here are only logged, with no alert, so a failed lookup leaves empty dropdowns
        /// and no message on the page.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                // Binding an empty table gives the grid an empty state before any report has been
                // loaded.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();

                // One call returns every lookup list as a separate table of one data set. The
                // dropdowns below pick their table by position, so the table order returned for
                // "LoadData" must stay fixed.
                ds = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");

                // Only the table count is checked. If fewer than 13 tables come back, indexing
                // throws, the catch logs it, and the dropdowns not yet bound stay empty.
                if (ds.Tables.Count > 0)
                {
                    // Tables are used as follows: 2 location, 0 department, 5 employee (text
                    // column EmpName), 6 brand, 1 category, 3 subcategory, 7 vendor and 12 room.
                    // Each table needs an Id column and the named text column.
                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    // The placeholder is inserted after DataBind because binding replaces the item
                    // list. Its empty value is what reaches the report query when no location is
                    // chosen.
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlEmployee.DataSource = ds.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlBrand.DataSource = ds.Tables[6];
                    ddlBrand.DataValueField = "Id";
                    ddlBrand.DataTextField = "Name";
                    ddlBrand.DataBind();
                    ddlBrand.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlCategory.DataSource = ds.Tables[1];
                    ddlCategory.DataValueField = "Id";
                    ddlCategory.DataTextField = "Name";
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlSubCategory.DataSource = ds.Tables[3];
                    ddlSubCategory.DataValueField = "Id";
                    ddlSubCategory.DataTextField = "Name";
                    ddlSubCategory.DataBind();
                    ddlSubCategory.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlVendor.DataSource = ds.Tables[7];
                    ddlVendor.DataValueField = "Id";
                    ddlVendor.DataTextField = "Name";
                    ddlVendor.DataBind();
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlRoom.DataSource = ds.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    // The room placeholder carries "0" rather than an empty string, so an unchosen
                    // room reaches the status query as "0" while the other unchosen filters arrive
                    // empty.
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// An exception from the query clears the grid, shows the message and logs it. By then
        /// rptData has already been reset to an empty table, so a following export reports no
        /// records.
        /// </summary>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetStatus();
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
        /// Redirects to this same page, so the browser makes a fresh GET that refills the dropdowns
        /// and empties the grid. Passing false lets the request finish without Response.Redirect
        /// throwing ThreadAbortException.
        /// </summary>
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            { Response.Redirect("~/Reports/frmAssetStatusRpt.aspx", false); }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Exports the rows saved in view state by the last Load instead of querying again, so the
        /// file matches what the grid last showed even if the filters changed since.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = (DataTable)ViewState["rptData"];

                // Missing or empty data becomes an exception, so the general catch below shows "No
                // Records to Export" as an alert.
                if (dt == null || dt.Rows.Count == 0) 
                {
                    throw new Exception("No Records to Export");
                }

                // The date part is day, month and four-digit year joined by hyphens, so exports on
                // the same day share one file name.
                var fileName = "AssetStatusReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook())
                {
                    // Adds the whole table as a single worksheet; no sheet name is passed here.
                    wb.Worksheets.Add(dt);

                    // Clearing discards page markup already buffered, so the body holds only the
                    // workbook. The content type and attachment header make the browser download
                    // it as an .xlsx file.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        // The workbook is saved into a memory stream first, then copied to the
                        // response output stream in one write.
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        Response.Close();
                        // Response.End ends the request by throwing ThreadAbortException; the
                        // first catch below lets it pass without JSAlert or WriteLog.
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
        /// Runs the status query with the current filter selections and binds the result. It is
        /// called from lnkLoad_Click, which handles its exceptions.
        /// </summary>
        private void fncGetDataforAssetStatus()
        {
            DataTable dt = new DataTable();

            // Resetting rptData before the query means a failed or empty query never leaves the
            // previous report's rows behind for export.
            ViewState["rptData"] = dt;

            // Arguments are positional: "Load", then the trimmed selected values of department,
            // location, brand, category, subcategory, vendor, employee, status and room. Their
            // order must match the report method's parameters.
            dt = clsReports.fncLoadDataforAssetStatusReport("Load", ddlDepartment.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(),
                                                               ddlBrand.SelectedValue.Trim(), ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(),
                                                               ddlVendor.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlStatus.SelectedValue.Trim(),ddlRoom.SelectedValue.Trim());

            // Only a non-empty result replaces the empty table in view state. View state carries
            // the table through the page, so the export postback can read it.
            if (dt != null && dt.Rows.Count > 0)
            {
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = dt;
            }
            else
            {
                // After the alert, an empty or null result is still bound, which clears rows left
                // from an earlier load.
                JSAlert.Show("There is no Asset in this location for Status Report");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

        #endregion
    }
}
