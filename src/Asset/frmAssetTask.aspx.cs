/*
 * Lets a user pick a location and a task, then goes on to the verification page with both passed
 * as encrypted, URL-encoded query values. When the page is reopened with an encrypted Status
 * value, it shows a result message. Page_Load reads Status on every request, but the lists are
 * bound and the message shown only on first load.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using DataAccess.BAL;

namespace AssetMobileApplication.Asset
{
    public partial class frmAssetTask : System.Web.UI.Page
    {
        string sSelect = "--Select--";
        string sFormName = "frmAssetTask";
        string sStatus;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["Status"] != null)
            {
                // The value is URL-decoded and then decrypted; ShowPopup compares the result with
                // "Completed" and "Partial", and any other value shows nothing.
                sStatus = clsCommon.Decrypt(System.Web.HttpUtility.UrlDecode(Request.QueryString["Status"]));
            }
            if (!IsPostBack)
            {
                LoadInitialData();ShowPopup();
            }
        }
        //load Initial Data //
        public void LoadInitialData()
        {
            DataSet dsData = new DataSet();
            DataTable dtData = null;
            try
            {
                // The "Task" call returns locations in table 0 and task names in table 1, and each
                // list is bound only when its table has rows.
                dsData = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("Task", "");
                if(dsData.Tables[0].Rows.Count>0)
                {
                    ddlLocation.DataSource = dsData.Tables[0]; ddlLocation.DataValueField = "Id"; ddlLocation.DataTextField = "Name"; ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));
                }
                if (dsData.Tables[1].Rows.Count > 0)
                {
                    ddlTask.DataSource = dsData.Tables[1]; ddlTask.DataValueField = "Task"; ddlTask.DataTextField = "Task"; ddlTask.DataBind();
                    ddlTask.Items.Insert(0, new ListItem(sSelect, "0"));
                } 

                return;
            }
            catch(Exception ex)
            {
                JSAlert.Show(ex.Message);
                return;
            }
            finally
            {
                dsData?.Dispose(); dtData?.Dispose();
            }
        }
        //Show Popup message //
        public void ShowPopup()
        {
            if(sStatus== "Completed")
            {
                JSAlert.Show("Task Completed Successfully"); return;
            }else if(sStatus=="Partial")
            {
                JSAlert.Show("Task Partially Completed....!");
            }
        }
        protected void lnkGo_Click(object sender, EventArgs e)
        {
            try
            {
                // The id, name and task are each encrypted and then URL-encoded so they survive as
                // query values; lists left untouched send "0" for the location id and "--Select--"
                // for the names.
                string sLocationId = System.Web.HttpUtility.UrlEncode(clsCommon.Encrypt(ddlLocation.SelectedValue.ToString().Trim()));
                string sLocationName = System.Web.HttpUtility.UrlEncode(clsCommon.Encrypt(ddlLocation.SelectedItem.ToString().Trim()));
                string sTask = System.Web.HttpUtility.UrlEncode(clsCommon.Encrypt(ddlTask.SelectedItem.ToString().Trim()));
                Response.Redirect("~/Asset/frmAssetVerification.aspx?LocationId=" + sLocationId + "&LocationName=" + sLocationName + "&Task=" + sTask);
            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebinding both lists resets them to their placeholder items.
                LoadInitialData();
            }
            catch (System.Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
        }
    }
}
