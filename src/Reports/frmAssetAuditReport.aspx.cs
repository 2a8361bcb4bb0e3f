/*
 * Runs the asset audit report with many filters. The first request binds an empty grid and fills
 * eight filter lists from one LoadData data set. Load sends every filter plus the date text to
 * clsReports.fncLoadDataforAssetAuditReport. Rows that come back go to the grid and to ViewState
 * rptData, which the image button exports as an .xlsx file. rptData is reset before each query, so
 * export only ever sends the rows of the latest Load that found data.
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
    public partial class frmAssetAuditReport : System.Web.UI.Page
    {
        private string sSelect = "--Select--";
        /// <summary>
        /// Form name written to the error log with each logged failure.
        /// </summary>
        private string sFormName = "frmAssetAuditReport";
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
                // An empty table is bound first, so the grid shows no rows until Load is used.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();

                dsResult = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                if (dsResult.Tables.Count > 0)
                {
                    // Each list reads a fixed table of the shared set: 16 audit codes, 2
                    // locations, 0 departments, 5 employees, 10 blocks, 11 floors, 12 rooms and 13
                    // cubicals. Any change in the set's table order would fill the wrong lists.
                    ddlAuditCode.DataSource = dsResult.Tables[16];
                    ddlAuditCode.DataValueField = "Id";
                    ddlAuditCode.DataTextField = "Name";
                    ddlAuditCode.DataBind();
                    // Every placeholder in this method uses the value 0, so an unchosen filter
                    // reaches the report call as the string 0 rather than as empty.
                    ddlAuditCode.Items.Insert(0, new ListItem(sSelect, "0")); 

                    ddlLocation.DataSource = dsResult.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlDepartment.DataSource = dsResult.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlEmployee.DataSource = dsResult.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    // Employees are the only list here shown by EmpName rather than Name.
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBlockName.DataSource = dsResult.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlFloorName.DataSource = dsResult.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlRoom.DataSource = dsResult.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCubical.DataSource = dsResult.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));
                }

            }
            catch (Exception ex)
            {
                // One failure stops the remaining lists from being filled. Lists bound before it
                // keep their items.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetAudit();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Reports/frmAssetAuditReport.aspx", false);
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
                dt = (DataTable)ViewState["rptData"];

                // Export needs a non-empty rptData. The thrown text is shown and logged by the
                // general catch.
                if (dt == null || dt.Rows.Count <= 0)
                {
                    throw new Exception("No Records to Export");
                }

                fileName = "AssetAuditReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";

                using (XLWorkbook wb = new XLWorkbook())
                {
                    // ClosedXML builds the sheet from the table's columns and rows.
                    wb.Worksheets.Add(dt, "AssetAuditReportDetail");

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
                        // Ends the request through a ThreadAbortException after the file is
                        // flushed. The matching catch keeps this from being logged as an error.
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

        private void fncGetDataforAssetAudit()
        {
            DataTable dt = new DataTable();
            // Clearing rptData first keeps an earlier result from being exported when this query
            // fails or finds nothing.
            ViewState["rptData"] = dt;

            // Arguments are positional: department, location, block, floor, room, cubical,
            // employee, from date, to date, method and audit code, each trimmed. The dates are raw
            // text. ddlMethod gets no items from LoadInitialData, so its value is whatever that
            // list already holds.
            dt = DataAccess.BAL.clsReports.fncLoadDataforAssetAuditReport("Load", ddlDepartment.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), txtFromDate.Text.Trim(), txtToDate.Text.Trim(), ddlMethod.SelectedValue.Trim(), ddlAuditCode.SelectedValue.Trim());

            if (dt != null && dt.Rows.Count > 0)
            {
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ViewState["rptData"] = dt;
            }
            else
            {
                // Rebinding dt empties the grid. rptData keeps the empty table set above, so
                // export then refuses.
                JSAlert.Show("There is no Asset in this location for Audit Report");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

    }
}
