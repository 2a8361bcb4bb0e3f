/*
 * Maintains application users. The first request lists the users and user groups. Save creates or
 * updates a user, and Delete removes the user whose id is in the hidden field hdUserId. The user
 * table is cached in Session under User: paging reads it, and Save counts its rows against the
 * UserCount app setting to cap how many users can be created. After each successful save or
 * delete, the page reloads both lists so the cache and the grid follow the database.
 */
using DataAccess.BAL;
using System;
using System.Data;
using System.Linq;

using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AssetMobileApplication.UserAccess
{
    public partial class frmUserMaster : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text put at the top of the group list with the value 0.
        /// </summary>
        private string sSelect = "--Select--";
        public bool bStatus;
        private string sFormName = "frmUserMaster";
        /// <summary>
        /// Holds the UserCount setting as text, read again on each save.
        /// </summary>
        public string cnt = "";
        private object clsDALNew;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
                txtUserName.Focus();
                // Wires Enter-key movement between the entry boxes once, on the first request.
                fncEnterKeyEventforFocus();
            }
        }

        private void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                // Table 0 holds the users and table 1 the user groups.
                ds = BLL.Master.clsMasters.fncLoadUserMaster("Load");

                if (ds.Tables[0].Rows.Count > 0)
                {
                    Session["User"] = ds.Tables[0];
                    gvUserMaster.DataSource = ds.Tables[0];
                    gvUserMaster.DataBind();

                }
                else
                {
                    // Even an empty user table is cached, so a later save counts zero rows.
                    Session["User"] = ds.Tables[0];
                    gvUserMaster.DataSource = dt;
                    gvUserMaster.DataBind();
                }
                ddlUserGroup.DataSource = ds.Tables[1];
                ddlUserGroup.DataValueField = "Id";
                ddlUserGroup.DataTextField = "UserGroupName";
                ddlUserGroup.DataBind();
                ddlUserGroup.Items.Insert(0, new ListItem(sSelect, "0"));

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        protected void gvUserMaster_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {

            DataTable dt = new DataTable();
            try
            {
                gvUserMaster.PageIndex = e.NewPageIndex;
                // Pages through the cached table without querying again, so it shows the rows from
                // the last LoadInitialData.
                dt = (DataTable)Session["User"];
                gvUserMaster.DataSource = dt;
                gvUserMaster.DataBind();

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            cnt = System.Configuration.ConfigurationSettings.AppSettings["UserCount"].ToString();
            bStatus = false;
            String Language = "";
            String sUserId = null;
            string alertmsg = "";
            DataTable dt = new DataTable();
            try
            {
                dt = Session["User"] as DataTable;
                // Creation is allowed only with no user picked and fewer cached users than the
                // limit. For example, with UserCount 5 and five users cached, an empty hdUserId
                // falls to the final else and the create is refused.
                if (dt.Rows.Count < Convert.ToInt32(cnt) && hdUserId.Value == "")
                {
                    alertmsg = "User Created Successfully";
                    DataAccess.BAL.clsCommon.Decrypt(Language);
                    // sUserId is still null here, which marks a new user. The logged-in name from
                    // Session UserName is passed as the acting user.
                    bStatus = BLL.Master.clsMasters.fncSaveUserMaster(sUserId, txtUserName.Text.Trim(), txtPassword.Text.Trim(), ddlUserGroup.SelectedValue.Trim(), Session["UserName"].ToString());
                    if (bStatus == true)
                    {
                        LoadInitialData();
                        txtUserName.Text = "";
                        JSAlert.Show(alertmsg);
                    }
                }
                else if (hdUserId.Value != "" || dt.Rows.Count < Convert.ToInt32(cnt))
                {
                    // This branch is reached only when hdUserId is set, because with it empty the
                    // count test could only fail here. So it runs exactly for edits, whatever the
                    // user count.
                    sUserId = hdUserId.Value;
                    alertmsg = "User Details Updated Successfully";
                    DataAccess.BAL.clsCommon.Decrypt(Language);
                    bStatus = BLL.Master.clsMasters.fncSaveUserMaster(sUserId, txtUserName.Text.Trim(), txtPassword.Text.Trim(), ddlUserGroup.SelectedValue.Trim(), Session["UserName"].ToString());
                    if (bStatus == true)
                    {
                        LoadInitialData();
                        txtUserName.Text = "";
                        JSAlert.Show(alertmsg);
                    }
                    // The selection is cleared even when the save returns false, so the next save
                    // takes the create path.
                    hdUserId.Value = "";
                }
                else
                {
                    JSAlert.Show("You  Can't Create a User");
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bStatus = false;
            try
            {
                // Delete needs an id in hdUserId; an empty one only shows a message.
                if (hdUserId.Value != "")
                {
                    bStatus = BLL.Master.clsMasters.fncDeleteUser("Delete", hdUserId.Value);
                    if (bStatus == true)
                    {
                        JSAlert.Show("User Deleted Successfully");
                        hdUserId.Value = "";
                        // Reloading refreshes the Session cache, so the user limit then counts one
                        // row fewer.
                        LoadInitialData();
                    }
                }
                else
                {
                    JSAlert.Show("User Id Should Not be Empty");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                // Each box passes the client id of the next control to the client script
                // controlEnter: user name to password, password to confirm password, and confirm
                // password to the save button.
                txtUserName.Attributes.Add("onkeydown", "return controlEnter('" + txtPassword.ClientID + "', event)");
                txtPassword.Attributes.Add("onkeydown", "return controlEnter('" + txtConfirmPassword.ClientID + "', event)");
                txtConfirmPassword.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
