/*
 * Lets a user filter assets by department, location, category, subcategory, employee and an asset
 * code range, list the matches in a grid, tick rows and send a label for each ticked row to a
 * chosen printer. LoadInitialData fills every filter list and the printer list on first load.
 * lnkLoad_Click runs fncGetDataforAssetBarcode to bind the grid from those filters. butPrint_Click
 * reads the ticked rows back out of the grid cells, fills a label template for each row and hands
 * it to the print call. After printing, the grid is emptied and the lists are rebound, so the next
 * run starts from a fresh selection.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Reflection;
using System.Configuration;
using System.Web.UI.WebControls;
using DataAccess.BAL;
namespace AssetMobileApplication.Asset
{
    public partial class frmAssetBarcode : System.Web.UI.Page
    {
        /// <summary>
        /// Text of the placeholder item put at the top of each list; the filter lists give it the
        /// value "" and the printer list gives it "0".
        /// </summary>
        string sSelect = "--Select--";
        /// <summary>
        /// Form name written with every error logged from this page except those from LoadGrid.
        /// </summary>
        string sFormName = "frmAssetStatus";
        bool bStatus;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are bound only on the first request, so postbacks keep the user's choices.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }      
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                fncGetDataforAssetBarcode();
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //Load the initial Data
        public void LoadInitialData()
        {
            DataSet dsData = new DataSet();
            DataTable dtData = new DataTable();
            try
            {
                // Binding an empty table first clears any rows left in the grid.
                gvAssetDetails.DataSource = dtData;
                gvAssetDetails.DataBind();
                // The "LoadData" call returns many tables, and each list below reads a fixed
                // index: 0 departments, 1 categories, 2 locations, 3 subcategories, 5 employees,
                // 17 printers, 20 asset codes.
                dsData = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                // The check only proves that one table exists; a result with fewer than 21 tables
                // throws on a higher index, the catch logs it, and the lists after the failing one
                // stay unbound.
                if (dsData.Tables.Count > 0)
                {
                    ddlLocation.DataSource = dsData.Tables[2]; ddlLocation.DataValueField = "Id"; ddlLocation.DataTextField = "Name"; ddlLocation.DataBind(); ddlLocation.Items.Insert(0, new ListItem(sSelect, ""));
                    ddlDepartment.DataSource = dsData.Tables[0]; ddlDepartment.DataValueField = "Id"; ddlDepartment.DataTextField = "Name"; ddlDepartment.DataBind(); ddlDepartment.Items.Insert(0, new ListItem(sSelect, ""));
                    ddlEmployee.DataSource = dsData.Tables[5]; ddlEmployee.DataValueField = "Id"; ddlEmployee.DataTextField = "EmpName"; ddlEmployee.DataBind(); ddlEmployee.Items.Insert(0, new ListItem(sSelect, ""));
                    ddlCategory.DataSource = dsData.Tables[1]; ddlCategory.DataValueField = "Id"; ddlCategory.DataTextField = "Name"; ddlCategory.DataBind(); ddlCategory.Items.Insert(0, new ListItem(sSelect, ""));
                    ddlSubCategory.DataSource = dsData.Tables[3]; ddlSubCategory.DataValueField = "Id"; ddlSubCategory.DataTextField = "Name"; ddlSubCategory.DataBind(); ddlSubCategory.Items.Insert(0, new ListItem(sSelect, ""));
                    // Both range lists share table 20 and use the asset code as both value and
                    // text, so the chosen code itself goes to the filter.
                    ddlFromAsset.DataSource = dsData.Tables[20]; ddlFromAsset.DataValueField = "AssetCode"; ddlFromAsset.DataTextField = "AssetCode"; ddlFromAsset.DataBind(); ddlFromAsset.Items.Insert(0, new ListItem(sSelect, ""));
                    ddlToAsset.DataSource = dsData.Tables[20]; ddlToAsset.DataValueField = "AssetCode"; ddlToAsset.DataTextField = "AssetCode"; ddlToAsset.DataBind(); ddlToAsset.Items.Insert(0, new ListItem(sSelect, ""));
                    // Here the placeholder value "0", not "", marks that no printer is chosen.
                    ddlPrinter.DataSource = dsData.Tables[17]; ddlPrinter.DataValueField = "PrintCode"; ddlPrinter.DataTextField = "PrinterName"; ddlPrinter.DataBind(); ddlPrinter.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        // Check all the rows
        protected void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            int iChildRow = 0;
            CheckBox chkSelectAll = (CheckBox)gvAssetDetails.HeaderRow.FindControl("chkSelectAll");
            // Each row's box is found by the ID "chkSelect" and set to the header box's state, so
            // every row is ticked or cleared in one pass.
            foreach (GridViewRow row in gvAssetDetails.Rows)
            {
                iChildRow++;
                CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
                if (chkSelectAll.Checked)
                {
                    chkSelect.Checked = true;
                }
                else
                {
                    chkSelect.Checked = false;
                }
            }
        }
        protected void chkSelect_CheckedChanged(object sender, EventArgs e)
        {
            int iChildRow = 0;
            CheckBox chkSelectAll = (CheckBox)gvAssetDetails.HeaderRow.FindControl("chkSelectAll");
            foreach (GridViewRow row in gvAssetDetails.Rows)
            {
                CheckBox chkSelect = (CheckBox)row.FindControl("chkSelect");
                if (chkSelect.Checked)
                {
                    iChildRow++;
                }
            }
        }
        protected void butPrint_Click(object sender, EventArgs e)
        {
            string sFilePath = "";
            // Create a new Table for Print Only
            DataTable dtPrintDetails = new DataTable();
            try
            {
               sFilePath= ConfigurationManager.AppSettings["PRNPath1"];
                dtPrintDetails.Columns.Add("Asset Code");
                dtPrintDetails.Columns.Add("Asset Name");
                dtPrintDetails.Columns.Add("Serial No");
                dtPrintDetails.Columns.Add("Location Name");

                foreach (GridViewRow row in gvAssetDetails.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        // The first CheckBox directly inside cell 0 is taken as the row's tick
                        // box; a row without one is skipped.
                        CheckBox chkSelect = row.Cells[0].Controls.OfType<CheckBox>().FirstOrDefault();
                        if (chkSelect != null && chkSelect.Checked)
                        {
                            // Cells are read by position, so the grid markup must keep this column
                            // order: 1 asset code, 2 asset name, 4 location, 5 serial number.
                            string sAssetCode = row.Cells[1].Text;
                            string sAssetName = row.Cells[2].Text;
                            string sSerialNo = row.Cells[5].Text;
                            string sLocationName = row.Cells[4].Text;
                            // A GridView renders an empty bound cell as the text "&nbsp;"; turning
                            // that into an empty string keeps the entity off the label when an
                            // asset has no serial number.
                            if (sSerialNo == "&nbsp;")
                            {
                                sSerialNo = string.Empty;
                            }
                          
                            DataRow row1 = dtPrintDetails.NewRow();
                            row1["Asset Code"] = sAssetCode; row1["Asset Name"] = sAssetName; row1["Serial No"] = sSerialNo; row1["Location Name"] = sLocationName;
                            dtPrintDetails.Rows.Add(row1);
                        }
                    }
                }
                // If nothing is ticked, the user is asked to select rows and nothing is printed.
                if (dtPrintDetails.Rows.Count > 0)
                {
                    for (int i = 0; i < dtPrintDetails.Rows.Count; i++)
                    {
                        // The template at the PRNPath1 setting is read again for each row, so
                        // every label starts from untouched placeholders.
                        string strZPL = File.ReadAllText(sFilePath);
                        // Each @ placeholder is swapped for the row's value; for example, an asset
                        // code A100 replaces every "@AssetCode" in the template text.
                        strZPL = strZPL.Replace("@AssetCode", dtPrintDetails.Rows[i]["Asset Code"].ToString());
                        strZPL = strZPL.Replace("@AssetName", dtPrintDetails.Rows[i]["Asset Name"].ToString());
                        strZPL = strZPL.Replace("@Serial Number", dtPrintDetails.Rows[i]["Serial No"].ToString());
                        strZPL = strZPL.Replace("@Location", dtPrintDetails.Rows[i]["Location Name"].ToString());

                        // The filled template and the trimmed printer code go to fncSavePrint once
                        // per label, and a success alert is queued for each label that returns
                        // true.
                        bool bStatus = AssetMobileApplication.BLL.Master.clsAssetDetails.fncSavePrint(strZPL, ddlPrinter.SelectedValue.Trim());
                        if (bStatus)
                        {
                           
                            DataAccess.BAL.JSAlert.Show("Printed Successfully");
                        }
                    }
                    // Clearing the grid and rebinding the lists after the loop resets all filters
                    // and ticks for the next run.
                    LoadGrid();
                    LoadInitialData();
                }
                else
                    DataAccess.BAL.JSAlert.Show("Please Select the checkbox");
            }
            catch(Exception ex)
            {
                // The error message is shown to the user and also logged.
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
               
            }
         
        }
        //Getting the data details for report //
        private void fncGetDataforAssetBarcode()
        {
            try
            {
                DataTable dtData = new DataTable();
                // ViewState holds an empty table until a non-empty result replaces it, so an empty
                // or failed load leaves no earlier rows there.
                ViewState["rptData"] = dtData;
                // Each filter passes its selected value, and an untouched list sends "" from its
                // placeholder item; the range lists are read through Text, which for a list
                // returns its selected value.
                dtData = DataAccess.BAL.clsReports.fncLoadDataforAssetBarcode(ddlDepartment.SelectedValue.Trim(),ddlLocation.SelectedValue.Trim(), ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(),ddlEmployee.SelectedValue.Trim(),ddlFromAsset.Text.Trim(),ddlToAsset.Text.Trim());
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    gvAssetDetails.DataSource = dtData;
                    gvAssetDetails.DataBind();
                    ViewState["rptData"] = dtData;
                }
                else
                {
                    // An empty or null result is still bound, which clears the grid.
                    JSAlert.Show("There is no Asset in this location for Status Report");
                    gvAssetDetails.DataSource = dtData;
                    gvAssetDetails.DataBind();
                }
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the request finish without aborting the thread; reloading the
                // page resets every filter and the grid.
                Response.Redirect("~/Asset/frmAssetBarcode.aspx", false);
            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //Bind a Grid
        public void LoadGrid()
        {
            // Binds an empty table so the grid shows no rows; errors here are logged under a
            // different form name.
            DataTable dtRecords = new DataTable();
            try
            {
                gvAssetDetails.DataSource = dtRecords;
                gvAssetDetails.DataBind();
            }
            catch (Exception Ex)
            {              
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("frmSFBarcodePrint", MethodBase.GetCurrentMethod().Name, Ex);
            }
        }
    }
}
