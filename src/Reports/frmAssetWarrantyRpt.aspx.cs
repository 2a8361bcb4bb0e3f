/*
 * Implements an asset warranty report page. On first load it fills eleven filter dropdowns from
 * one lookup data set. On Load it sends those selections plus a warranty radio choice to the
 * warranty report query and shows the rows in a grid. The last non-empty result is kept in view
 * state under "rptData"; the export button turns that cached table into an Excel workbook named
 * with today's date and streams it as a download. The cache is reset at the start of each query,
 * so the export never returns rows older than the latest Load attempt. Errors are logged under the
 * form name, and the click handlers also show them as an alert.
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
    public partial class frmAssetWarrantyRpt : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text placed at index 0 of each dropdown.
        /// </summary>
        string sSelect = "--Select--";
        bool bStatus;
        /// <summary>
        /// Form name recorded with each error written through WriteLog.
        /// </summary>
        String sFormName = "frmAssetWarrantyRpt";
        /// <summary>
        /// Only the initial GET loads the lookup lists. Postbacks get the items and selections back
        /// from view state, which lets the Load handler read what the user picked.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                LoadInitialData();
        }
        /// <summary>
        /// Exceptions are logged only, so a lookup failure shows up as empty dropdowns with no
        /// alert.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                // The grid gets an empty table first so it renders empty before any report is
                // loaded.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();

                // All lookup lists arrive as positional tables of one data set, so each dropdown
                // below depends on the table order returned for "LoadData".
                ds = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");

                // The check covers only an empty data set. If fewer than 14 tables are returned,
                // indexing throws inside the try, the catch logs it, and the dropdowns not yet
                // reached stay empty.
                if (ds.Tables.Count > 0)
                {
                    // Tables are used as follows: 2 location, 10 block, 11 floor, 12 room, 0
                    // department, 13 cubical, 5 employee (text column EmpName), 6 brand, 1
                    // category, 3 subcategory and 7 vendor. Each table supplies its value from Id.
                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    // Placeholders on this page carry an empty string, inserted after DataBind
                    // because binding replaces the items. A filter left unchosen therefore reaches
                    // the warranty query as "".
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlBlockName.DataSource = ds.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlFloorName.DataSource = ds.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlRoom.DataSource = ds.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, ""));

                    ddlCubical.DataSource = ds.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, ""));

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
                }
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// A failed query clears the grid, alerts the message and logs it. The cache was already
        /// reset to an empty table, so exporting afterwards reports no records.
        /// </summary>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetWarranty();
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
        /// Reloads this page with a new GET, which refills the dropdowns, clears the grid and
        /// resets the radio list to its markup default. The false argument lets the request
        /// complete without a ThreadAbortException.
        /// </summary>
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            { Response.Redirect("~/Reports/frmAssetWarrantyRpt.aspx", false); }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Exports whatever the last successful Load cached in view state. Filter changes made
        /// since then are not applied to the file.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable dt = new DataTable();
            string fileName = "";
            try
            {
                dt = (DataTable)ViewState["rptData"];
                // A missing or empty cache becomes an exception, so the general catch shows "No
                // Records to Export" to the user.
                if (dt == null || dt.Rows.Count == 0)
                {
                    throw new Exception("No Records to Export");
                }
                // Today's date is written as day, month and four-digit year with hyphens, so two
                // exports on one day get the same name.
                fileName = "AssetWarrantyReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                using (ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook())
                {
                    // One worksheet named "AssetWarrantyReportDetail" holds all rows and columns
                    // of the cached table.
                    wb.Worksheets.Add(dt, "AssetWarrantyReportDetail");

                    // Clearing removes buffered page output, so the response carries only the
                    // workbook. The content type and attachment header make the browser save it as
                    // an .xlsx file.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
                    using (MemoryStream MyMemoryStream = new MemoryStream())
                    {
                        // Saving to a memory stream first produces the complete workbook before
                        // any of it is copied to the response.
                        wb.SaveAs(MyMemoryStream);
                        MyMemoryStream.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Response.End aborts the thread; the first catch below lets the resulting
                        // ThreadAbortException pass without an alert or a log entry.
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
        /// Queries the warranty report with the current selections and binds the result. Exceptions
        /// are left to lnkLoad_Click.
        /// </summary>
        private void fncGetDataforAssetWarranty()
        {
            DataTable dt = new DataTable();

            // Emptying the cache first keeps a failed or empty query from leaving an earlier
            // report available for export.
            ViewState["rptData"] = dt;

            // Arguments are positional: "Load", then location, block, floor, room, department,
            // cubical, employee, brand, category, subcategory and vendor selections, then the
            // warranty radio value, all trimmed. The warranty value is an empty string if no radio
            // item is selected.
            dt = clsReports.fncLoadDataforAssetWarrantyReport("Load", ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(),
                                                               ddlFloorName.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim(), ddlDepartment.SelectedValue.Trim(),
                                                               ddlCubical.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlBrand.SelectedValue.Trim(),
                                                               ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(), ddlVendor.SelectedValue.Trim(),
                                                               rdoWarranty.SelectedValue.Trim());


            // Only a result with rows is stored back into view state for the export button to use.
            if (dt != null && dt.Rows.Count > 0)
            {
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = dt;
            }
            else
            {
                // An empty result triggers an alert and is still bound, which clears any rows a
                // previous load left in the grid.
                JSAlert.Show("There is no Asset in this location for Warranty Report");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

        #endregion
    }
}
