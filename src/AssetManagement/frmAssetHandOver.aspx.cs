/*
 * Runs a page where a user picks an employee, sees that employee's details and assigned assets,
 * ticks the assets being returned and records the hand-over. On first load, one query fills the
 * employee and checked-by lists and stores a status table in session. Choosing an employee fetches
 * the details and the asset rows, and each bound row gets a status list from that session table.
 * Saving turns the grid into an XML string and optionally stores an uploaded pdf or xlsx under a
 * configured folder. It then records the hand-over and ends each returned asset's assignment one
 * at a time before clearing and reloading the page.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess.BAL;
using DBAccess;
using System.Data.SqlClient;
using System.IO;

namespace AssetMobileApplication.AssetManagement
{
    public class frmAssetHandOver : System.Web.UI.Page
    {
        /// <summary>
        /// Result of the last save call; set to false at the start of each save.
        /// </summary>
        bool bStatus;
        /// <summary>
        /// Placeholder text shown as the first item of each dropdown; the item's value is "0", not
        /// this text.
        /// </summary>
        string sSelect = "--Select--";
        string sFormName = "frmAssetHandOver";
        string Assetcode = "";

        protected Label Label15;
        protected DropDownList ddlEmployee;
        protected Label lblEmployeeDetails;
        protected Label Label1;
        protected TextBox txtFirstName;
        protected Label Label3;
        protected TextBox txtLastName;
        protected Label Label4;
        protected TextBox txtDesignation;
        protected Label Label7;
        protected TextBox txtDepartment;
        protected Label Label2;
        protected TextBox txtEmail;
        protected Label Label5;
        protected TextBox txtExtensionNo;
        protected Label Label6;
        protected TextBox txtWorkPhone;
        protected Label Label8;
        protected TextBox txtContactNo;
        protected Label Label9;
        protected TextBox txtLocation;
        protected GridView gvAssetDetails;
        protected Label lblAssetHandOverDetails;
        protected Label Label10;
        protected DropDownList ddlCheckedBy;
        protected Label Label11;
        protected TextBox txtHandOverDate;
        protected Label Label12;
        protected TextBox txtRemarks;
        protected Label Label19;
        protected Panel Panel4;
        protected UpdatePanel pdfpreview2;
        protected FileUpload FileUpload1;
        protected LinkButton lnkSave;
        protected LinkButton lnkCancel;

        /// <summary>
        /// Lists are bound only on the first request, because rebinding them on a postback would
        /// reset the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        /// <summary>
        /// One call returns a data set whose tables are used by position. Table 0 holds employees
        /// (Id, EmpName), table 1 holds the asset statuses kept in session for the grid rows, and
        /// table 3 holds the users for the checked-by list; table 2 is not read here. Each list
        /// gets a "--Select--" item with value "0" at the top.
        /// </summary>
        private void LoadInitialData()
        {
            DataTable dtAssetHandOver = new DataTable();
            DataSet dsAssetHandOverDetails = new DataSet();
            try
            {
                // Binding an empty table first clears any asset rows left from an earlier employee
                // or save.
                gvAssetDetails.DataSource = dtAssetHandOver;
                gvAssetDetails.DataBind();

                dsAssetHandOverDetails = BAL.clsAssetManagement.fncLoadDataForAssetHandOver("Load");
                if (dsAssetHandOverDetails.Tables.Count > 0)
                {
                    // Stored here because gvAssetDetails_RowDataBound reads this table for every
                    // data row. Any grid binding needs this entry to exist, so this method must
                    // have run earlier in the session.
                    Session["Status"] = dsAssetHandOverDetails.Tables[1];
                    ddlEmployee.DataSource = dsAssetHandOverDetails.Tables[0];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlCheckedBy.DataSource = dsAssetHandOverDetails.Tables[3];
                    ddlCheckedBy.DataValueField = "Id";
                    ddlCheckedBy.DataTextField = "UserName";
                    ddlCheckedBy.DataBind();
                    ddlCheckedBy.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user as an alert and also written to the error log under
                // this form's name and the failing method's name.
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Sends the selected employee Id to the same data call in "GetAsssetHandOverDetails" mode.
        /// It fills the detail boxes from the first row of table 0 and binds table 1 to the asset
        /// grid.
        /// </summary>
        protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            DataSet dsAssetDetails = new DataSet();
            try
            {
                // Clearing the grid first means an employee with no asset rows shows an empty grid
                // instead of the previous employee's assets.
                gvAssetDetails.DataSource = dtAssetDetails;
                gvAssetDetails.DataBind();
                dsAssetDetails = BAL.clsAssetManagement.fncLoadDataForAssetHandOver("GetAsssetHandOverDetails", ddlEmployee.SelectedValue.Trim());
                if(dsAssetDetails.Tables.Count>0)
                {
                    if(dsAssetDetails.Tables[0].Rows.Count>0)
                    {
                        txtFirstName.Text = dsAssetDetails.Tables[0].Rows[0]["FirstName"].ToString();
                        txtLastName.Text = dsAssetDetails.Tables[0].Rows[0]["LastName"].ToString();
                        txtDepartment.Text = dsAssetDetails.Tables[0].Rows[0]["Department"].ToString();
                        txtDesignation.Text = dsAssetDetails.Tables[0].Rows[0]["Designation"].ToString();
                        txtEmail.Text = dsAssetDetails.Tables[0].Rows[0]["Email"].ToString();
                        txtExtensionNo.Text = dsAssetDetails.Tables[0].Rows[0]["Extension"].ToString();
                        txtWorkPhone.Text = dsAssetDetails.Tables[0].Rows[0]["WorkPhone"].ToString();
                        // The HomePhone column is shown in the contact number box.
                        txtContactNo.Text = dsAssetDetails.Tables[0].Rows[0]["HomePhone"].ToString();
                        txtLocation.Text = dsAssetDetails.Tables[0].Rows[0]["LocationName"].ToString();
                    }
                    if(dsAssetDetails.Tables[1].Rows.Count>0)
                    {
                        gvAssetDetails.DataSource = dsAssetDetails.Tables[1];
                        gvAssetDetails.DataBind();
                    }
                }
            }
            catch(Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Every grid row goes into the XML sent with the save, ticked or not. Only ticked rows are
        /// counted, and the save is made only when that count is above zero.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            string Status = "0";
            string xmlDocument = "";
            int iReturned = 0;
            int rowCount = 0;
            bStatus = false;
            string sFilePath = string.Empty;

            try
            {
                xmlDocument = "<NewDataSet>";
                List<string> assetCodeList = new List<string>();

                // The extension is lower-cased, so "Report.PDF" passes as ".pdf". With no file
                // chosen, the name and extension are empty and the check below is skipped because
                // HasFile is false.
                string fileName = Path.GetFileName(FileUpload1.FileName);
                string fileExt = Path.GetExtension(fileName).ToLowerInvariant();
                // Used as a plain prefix: the saved path is this value followed directly by the
                // file name, so the setting needs its own trailing separator.
                string filePath = ConfigurationManager.AppSettings["Handoverpath"];
                if (FileUpload1.HasFile && fileExt != ".pdf" && fileExt != ".xlsx")
                {
                    DataAccess.BAL.JSAlert.Show("Xlsx,pdf Only Accepted!");
                    return;
                }

                // Example: a ticked row with code A1 and status 3 adds
                // "<Table><AssetCode>A1</AssetCode><isReturned>1</isReturned><Status>3</Status></Table>";
                // an unticked row adds the same shape with isReturned 0.
                foreach (GridViewRow row in gvAssetDetails.Rows)
                {
                    CheckBox chkBox = row.FindControl("IsReturned") as CheckBox;
                    DropDownList ddlStatus = row.FindControl("ddlStatus") as DropDownList;

                    // Reset for each row so a tick on one row does not carry to the next.
                    iReturned = 0;
                    if (chkBox != null && chkBox.Checked)
                    {
                        rowCount++;
                        iReturned = 1;
                        // The asset code is read from the text of the first grid cell, so that
                        // column must stay first.
                        string sAssetCode = row.Cells[0].Text.Trim();
                        assetCodeList.Add(sAssetCode);
                    }
                    if(ddlStatus!=null && ddlStatus.SelectedValue!=sSelect)
                    {
                        Status = ddlStatus.SelectedValue.Trim();
                    }
                    xmlDocument +=  "<Table><AssetCode>" + row.Cells[0].Text.Trim()+"</AssetCode>" +
                                    "<isReturned>" + iReturned.ToString() + "</isReturned>" +
                                    "<Status>" + Status + "</Status></Table>";
                }
                // The file is written before the ticked-row check. The resulting path, or an empty
                // string when no file was chosen, is what the save receives.
                if (FileUpload1.HasFile)
                {
                    sFilePath = filePath + fileName;
                    FileUpload1.SaveAs(sFilePath);
                }
                xmlDocument += "</NewDataSet>";

                if (rowCount > 0)
                {
                    // Sends the employee Id, checked-by Id, XML, remarks, the date text as typed,
                    // the session user name and the file path. A missing UserName session entry
                    // throws here and is handled by the catch below.
                    bStatus = BAL.clsAssetManagement.fncSaveAssetHandOver(ddlEmployee.SelectedValue.Trim(), ddlCheckedBy.SelectedValue.Trim(), xmlDocument, txtRemarks.Text.Trim(), txtHandOverDate.Text.Trim(), Session["UserName"].ToString(),sFilePath);
                    if(bStatus)
                    {
                        // The assignments end only once the hand-over is recorded.
                        foreach (string assetCode in assetCodeList)
                        {
                            assetCodeTransfer(assetCode);
                        }
                        DataAccess.BAL.JSAlert.Show("Asset HandOver Successfully");
                        // After a successful save, the detail boxes and remarks are cleared, and
                        // LoadInitialData empties the grid and rebinds the lists.
                        fncClearTextBox();
                        LoadInitialData();
                    }
                }
                else
                {
                    DataAccess.BAL.JSAlert.Show("Please Select The Asset To HandOver");
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Ends the assignment of one asset by running the UpdateStatusinAssetAssigning procedure
        /// with its code through a one-item transaction list, and returns that call's result.
        /// Exceptions are rethrown, so in lnkSave_Click they reach its catch. The save handler does
        /// not read the returned value.
        /// </summary>
        public static bool assetCodeTransfer(string assetCode)
        {
            bool bResult = false;
            try
            {
                List<DataAccess.BAL.clsTransactionInfo> oTransactionInfoList = new List<DataAccess.BAL.clsTransactionInfo>();
                {
                    var oTransactionInfo = new DataAccess.BAL.clsTransactionInfo();
                    oTransactionInfo.sSpName = "UpdateStatusinAssetAssigning";
                    oTransactionInfo.spValues = new SqlParameter[] {
                        new SqlParameter("@AssetCode", assetCode),
                    };
                    oTransactionInfoList.Add(oTransactionInfo);
                }
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(oTransactionInfoList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bResult;
        }
        /// <summary>
        /// Runs for each row bound to the asset grid. Header and footer rows are passed over, and
        /// each data row's ddlStatus is filled from the session status table, with Id as value and
        /// StatusName as text.
        /// </summary>
        protected void gvAssetDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = (DataTable)Session["Status"];
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Find the specific DropDownList control inside the current GridView row
                    DropDownList ddlStatus = (DropDownList)e.Row.FindControl("ddlStatus");

                    // Every row binds to the same session table, so each row offers the same
                    // statuses.
                    ddlStatus.DataSource = dt;
                    ddlStatus.DataValueField = "Id";
                    ddlStatus.DataTextField = "StatusName";
                    ddlStatus.DataBind();
                    ddlStatus.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Clears the employee details and the remarks; the hand-over date and the dropdown
        /// selections are left as they are.
        /// </summary>
        private void fncClearTextBox()
        {
            string sClear = "";
            txtFirstName.Text = sClear;
            txtLastName.Text = sClear;
            txtDepartment.Text = sClear;
            txtDesignation.Text = sClear;
            txtEmail.Text = sClear;
            txtExtensionNo.Text = sClear;
            txtWorkPhone.Text = sClear;
            txtContactNo.Text = sClear;
            txtLocation.Text = sClear;
            txtRemarks.Text = sClear;
        }
    }
}
