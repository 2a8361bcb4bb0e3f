/*
 * Moves a scanned asset to a new department, employee, location, block, floor and room. The first
 * request fills seven lists from one dataset, each topped by a "--Select--" entry of value "0".
 * Scanning checks the code and, for an existing asset not yet transferred, preselects its current
 * place. The transfer button repeats the check without changing the lists, then sends the
 * selections, date, comments and session user to clsAssetDetails.fncAssetTransfer and reloads the
 * lists on success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BLL.Master;
using System.Web.Security;
using System.Reflection;
using DataAccess.BAL;
using System.Web.UI.WebControls.WebParts;
using DBAccess;

namespace AssetMobileApplication.Asset
{
    public partial class frmAssetTransfer : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text; a list left on it submits "0".
        /// </summary>
        string sSelect = "--Select--";
        string sFormName = "frmAssetTransfer";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps postback selections, which come back through
            // view state; rebinding here would reset them.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            // The lists read this dataset's tables by position (0, 2, 10, 11, 12, 5 and 9), so it
            // must hold at least thirteen tables.
            ds = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData","");
            if (ds.Tables.Count > 0)
            {
                ddlDepartment.DataSource = ds.Tables[0];
                ddlDepartment.DataValueField = "Id";
                ddlDepartment.DataTextField = "Name";
                ddlDepartment.DataBind();
                // Inserted after DataBind, which replaces the items; every list here uses that
                // order.
                ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                ddlLocation.DataSource = ds.Tables[2];
                ddlLocation.DataValueField = "Id";
                ddlLocation.DataTextField = "Name";
                ddlLocation.DataBind();
                ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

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

                ddlRoomNo.DataSource = ds.Tables[12];
                ddlRoomNo.DataValueField = "Id";
                ddlRoomNo.DataTextField = "Name";
                ddlRoomNo.DataBind();
                ddlRoomNo.Items.Insert(0, new ListItem(sSelect, "0"));

                ddlEmployee.DataSource = ds.Tables[5];
                ddlEmployee.DataValueField = "Id";
                ddlEmployee.DataTextField = "EmpName";
                ddlEmployee.DataBind();
                ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                ddlAssignedBy.DataSource = ds.Tables[9];
                ddlAssignedBy.DataValueField = "Id";
                ddlAssignedBy.DataTextField = "UserName";
                ddlAssignedBy.DataBind();
                ddlAssignedBy.Items.Insert(0, new ListItem(sSelect, "0"));
            }
        }
        protected void lnkAssetCodeScan_Click(object sender, EventArgs e)
        {
            fncAssetTransferValidation(true);
        }
        protected void lnkTransfer_Click(object sender, EventArgs e)
        {
            // "0" is sent as the LocationId argument, apart from the location chosen in
            // ddlLocation.
            string LocationId = "0";
            try
            {
                // The code in the box is checked again because it can be edited after the scan;
                // false stops the transfer.
                if (fncAssetTransferValidation(false))
                {
                    // The date goes as the trimmed text typed; a false result ends without any
                    // message.
                    if (clsAssetDetails.fncAssetTransfer(txtAssetCode.Text.Trim(), ddlDepartment.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoomNo.SelectedValue.Trim(), LocationId, txtAssignedDate.Text.Trim(), ddlAssignedBy.SelectedValue.Trim(), txtComments.Text.Trim(), Session["UserName"].ToString()))
                    {
                        // Rebinding resets every list to its placeholder for the next asset.
                        LoadInitialData();
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Asset Transfered Successfully');", true);
                    }
                    
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        // bShowPlace (the scan) selects the asset's present place in the lists; the transfer keeps
        // the user's choice.
        protected bool fncAssetTransferValidation(bool bShowPlace)
        {
            bool ReturnValue = true;
            DataSet ds = new DataSet();
            try
            {
                // Table 0 holds the asset's current place and is empty for an unknown code; any
                // row in table 1 means it was already transferred.
                ds = clsAssetDetails.fncGetDataforAssetTransfer("Check",txtAssetCode.Text.Trim());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        ReturnValue = false;
                        // Clearing and refocusing the box readies it for the next code; the
                        // invalid-code branch does the same.
                        txtAssetCode.Text = "";
                        txtAssetCode.Focus();
                        JSAlert.Show("This Asset is Already Transfered..!");
                    }
                    else if (bShowPlace)
                    {
                        // FindByText needs the exact display text. On no match it returns null,
                        // IndexOf gives -1, and -1 clears the selection, so the list shows its
                        // first item, the placeholder; a Location of "Store 2" missing from
                        // ddlLocation leaves "--Select--".
                        ddlLocation.SelectedIndex = ddlLocation.Items.IndexOf(ddlLocation.Items.FindByText(ds.Tables[0].Rows[0]["Location"].ToString()));
                        ddlDepartment.SelectedIndex = ddlDepartment.Items.IndexOf(ddlDepartment.Items.FindByText(ds.Tables[0].Rows[0]["Department"].ToString()));
                        ddlBlockName.SelectedIndex = ddlBlockName.Items.IndexOf(ddlBlockName.Items.FindByText(ds.Tables[0].Rows[0]["Block"].ToString()));
                        ddlFloorName.SelectedIndex = ddlFloorName.Items.IndexOf(ddlFloorName.Items.FindByText(ds.Tables[0].Rows[0]["floor"].ToString()));
                        ddlRoomNo.SelectedIndex = ddlRoomNo.Items.IndexOf(ddlRoomNo.Items.FindByText(ds.Tables[0].Rows[0]["Room"].ToString()));
                        ddlEmployee.SelectedIndex = ddlEmployee.Items.IndexOf(ddlEmployee.Items.FindByText(ds.Tables[0].Rows[0]["Employee"].ToString()));
                        ddlAssignedBy.SelectedIndex = ddlAssignedBy.Items.IndexOf(ddlAssignedBy.Items.FindByText(ds.Tables[0].Rows[0]["UserName"].ToString()));
                    }
                }
                else
                {
                    ReturnValue = false;
                    txtAssetCode.Text = "";
                    txtAssetCode.Focus();
                    JSAlert.Show("Invalid Asset Code..!");
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as fewer tables than are read, rejects the code and shows the
                // exception text.
                ReturnValue = false;
                JSAlert.Show(ex.Message);
            }
            return ReturnValue;
        }
    }
}
