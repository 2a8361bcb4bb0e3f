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
        string sSelect = "--Select--";
        string sFormName = "frmAssetTransfer";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            ds = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData","");
            if (ds.Tables.Count > 0)
            {
                ddlDepartment.DataSource = ds.Tables[0];
                ddlDepartment.DataValueField = "Id";
                ddlDepartment.DataTextField = "Name";
                ddlDepartment.DataBind();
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
            fncAssetTransferValidation();
        }
        protected void lnkTransfer_Click(object sender, EventArgs e)
        {
            string LocationId = "0";
            try
            {
                if (fncAssetTransferValidation())
                {
                    if (clsAssetDetails.fncAssetTransfer(txtAssetCode.Text.Trim(), ddlDepartment.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoomNo.SelectedValue.Trim(), LocationId, txtAssignedDate.Text.Trim(), ddlAssignedBy.SelectedValue.Trim(), txtComments.Text.Trim(), Session["UserName"].ToString()))
                    {
                        LoadInitialData();
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Asset Transfered Successfully');", true);
                    }
                    
                }

            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected bool fncAssetTransferValidation()
        {
            bool ReturnValue = true;
            DataSet ds = new DataSet();
            try
            {
                ds = clsAssetDetails.fncGetDataforAssetTransfer("Check",txtAssetCode.Text.Trim());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        ReturnValue = false;
                        txtAssetCode.Text = "";
                        txtAssetCode.Focus();
                        JSAlert.Show("This Asset is Already Transfered..!");
                    }
                    else
                    {
                        ddlLocation.SelectedItem.Text = ds.Tables[0].Rows[0]["Location"].ToString();
                        ddlDepartment.SelectedItem.Text = ds.Tables[0].Rows[0]["Department"].ToString();
                        ddlBlockName.SelectedItem.Text = ds.Tables[0].Rows[0]["Block"].ToString();
                        ddlFloorName.SelectedItem.Text = ds.Tables[0].Rows[0]["floor"].ToString();
                        ddlRoomNo.SelectedItem.Text = ds.Tables[0].Rows[0]["Room"].ToString();
                        ddlEmployee.SelectedItem.Text = ds.Tables[0].Rows[0]["Employee"].ToString();
                        ddlAssignedBy.SelectedItem.Text = ds.Tables[0].Rows[0]["UserName"].ToString();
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
                JSAlert.Show(ex.Message);
            }
            return ReturnValue;
        }
    }
}
