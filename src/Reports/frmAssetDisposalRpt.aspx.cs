/*
 * Produces an asset disposal report filtered by location, department, block, floor, room, cubical,
 * employee and a date range, and exports the last loaded rows to an Excel workbook. The filter
 * lists are filled once, on the first request, from the lookup data set returned by
 * clsAssetDetails, picked by table position. The load link sends each unset list as null and the
 * dates as typed. It binds the result to the grid and keeps it in view state under "rptData". The
 * export button reads that copy back on a later postback and streams it as an .xlsx download,
 * while errors are shown in a script alert and written to the error log.
 */
using BLL;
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
using ClosedXML.Excel;
using DataAccess.BAL;
using Font = iTextSharp.text.Font;

namespace AssetMobileApplication.Reports
{
    public partial class frmAssetDisposalRpt : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text for each filter list; the item's value "0" means no filter.
        /// </summary>
        private string sSelect = "--Select--";
        private string sFormName = "frmAssetDisposalRpt";
        private bool bStatus = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The lists are filled only on the first request, so postbacks keep the chosen
                // filters.
                LoadInitialData();
            }
        }

        public void LoadInitialData()
        {
            DataSet objDataSet = new DataSet();
            DataTable objTable = new DataTable();
            try
            {
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();

                // Tables are picked by position: 0 department, 2 location, 5 employee, 10 block,
                // 11 floor, 12 room and 13 cubical; the other tables in the set are not read here.
                objDataSet = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                if (objDataSet.Tables.Count > 0)
                {

                    ddlLocation.DataSource = objDataSet.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlDepartment.DataSource = objDataSet.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlEmployee.DataSource = objDataSet.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    // Employee rows take their text from EmpName instead of Name.
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlBlockName.DataSource = objDataSet.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlFloorName.DataSource = objDataSet.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlRoom.DataSource = objDataSet.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlCubical.DataSource = objDataSet.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));

                }

            }
            catch (Exception ex)
            {
                // The message is shown to the user before the exception is logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }    
        #region Link Button Method    
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            DataTable objTable = new DataTable();
            string sDepartment = null;
            string sLocation = null;
            string sBlockName = null;
            string sFloorName = null;
            string sRoom = null;
            string sCubical = null;
            string sEmployee = null;

            try
            {
                // An empty table is stored first, so that if the query fails or returns nothing, a
                // later export finds no rows and reports that instead of sending an older result.
                this.ViewState["rptData"] = objTable;

                // Filters left on the placeholder stay null.
                if (ddlDepartment.SelectedValue.Trim() != "0")
                {
                    sDepartment = ddlDepartment.SelectedValue.Trim();
                }
                if (ddlLocation.SelectedValue.Trim() != "0")
                {
                    sLocation = ddlLocation.SelectedValue.Trim();
                }
                if (ddlBlockName.SelectedValue.Trim() != "0")
                {
                    sBlockName = ddlBlockName.SelectedValue.Trim();
                }
                if (ddlFloorName.SelectedValue.Trim() != "0")
                {
                    sFloorName = ddlFloorName.SelectedValue.Trim();
                }
                if (ddlRoom.SelectedValue.Trim() != "0")
                {
                    sRoom = ddlRoom.SelectedValue.Trim();
                }
                if (ddlCubical.SelectedValue.Trim() != "0")
                {
                    sCubical = ddlCubical.SelectedValue.Trim();
                }
                if (ddlEmployee.SelectedValue.Trim() != "0")
                {
                    sEmployee = ddlEmployee.SelectedValue.Trim();
                }

                // The date boxes are passed as trimmed text and are not parsed here; an empty box
                // sends an empty string.
                objTable = clsReports.fncLoadDataforAssetDisposalReport(sDepartment, sLocation, sBlockName, sFloorName, sRoom, sCubical, sEmployee, txtFromDate.Text.Trim(), txtToDate.Text.Trim());

                // Only a result with rows replaces the empty table in view state, and the export
                // button depends on this copy.
                if (objTable != null && objTable.Rows.Count > 0)
                {
                    gvAssetDetails.DataSource = objTable;
                    gvAssetDetails.DataBind();
                    this.ViewState["rptData"] = objTable;
                }
                else
                {

                    // Binding the empty or null result clears the grid.
                    gvAssetDetails.DataSource = objTable;
                    gvAssetDetails.DataBind();
                }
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
        /// Sends the rows from the last load as an Excel download; nothing is queried again, so the
        /// file matches what the grid last showed.
        /// </summary>
        protected void btnExcelExport_Click(object sender, ImageClickEventArgs e)
        {
            DataTable objTable = new DataTable();
            string strFileName = "";

            try
            {
                // The cast yields null when no load has yet stored a table in this page's view
                // state.
                objTable = (DataTable)this.ViewState["rptData"];

                if (objTable is null || objTable.Rows.Count <= 0)
                {
                    // This is caught by the general catch below, which shows the text in an alert.
                    throw new Exception("No Records to Export");
                }

                // The file name carries today's date in day-month-year form, as in
                // AssetDisposalReport_dd-MM-yyyy.xlsx.
                strFileName = "AssetDisposalReport_" + DateTime.Now.ToString("dd-MM-yyyy") + ".xlsx";
                using (XLWorkbook wb = new XLWorkbook())
                {
                    // ClosedXML copies the table's columns and rows into a new sheet with this
                    // name.
                    wb.Worksheets.Add(objTable, "AssetDisposalReportDetail");
                    // Clearing the response drops the page markup already buffered, so only the
                    // workbook bytes reach the client; the attachment header makes the browser
                    // save the file under strFileName.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.Charset = "";
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.AddHeader("content-disposition", "attachment;filename=" + strFileName);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The workbook is saved to memory first and then copied to the output
                        // stream in one write.
                        wb.SaveAs(ms);
                        ms.WriteTo(Response.OutputStream);
                        Response.Flush();
                        // Response.End ends the request by throwing ThreadAbortException, which
                        // the first catch block lets pass without an alert or a log entry.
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
    }
}
