/*
 * Lists, adds, updates and deletes user groups on one page. LoadInitialData fetches the group
 * list, binds it to the grid and caches it in the session, and the paging handler rebinds from
 * that cache instead of fetching again. Whether a save inserts or updates, and which group a
 * delete removes, depends on the hdUserGroupId hidden field. After a successful save or delete the
 * inputs are cleared and the list is fetched again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess.BAL;
using DataAccess.DAL;
using System.Data;
using System.Reflection;
using DBAccess;
using Microsoft.SqlServer.Server;

namespace AssetMobileApplication.UserAccess
{
    public partial class frmUserGroupMaster : System.Web.UI.Page
    {
        public string sFormName = "frmUserGroupMaster";
        public string sSql = "";

        public bool bStatus;
        public bool isMobile;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading, focus and key wiring run only on the first request; postbacks keep the grid
            // and inputs as they are.
            if (!IsPostBack)
            {
                LoadInitialData();
                txtUserGroupName.Focus();
                fncEnterKeyEventforFocus();
            }
        }


        public void LoadInitialData()
        {
            DataTable dtTemp = new DataTable();
            try
            {
                dtTemp = BLL.Master.clsMasters.fncLoadDataForUserGroupMaster("Load");
                // Only a non-empty result replaces the session cache; an empty result binds an
                // empty table and leaves any earlier cached list in the session.
                if(dtTemp.Rows.Count>0)
                {
                    Session["UserGroup"] = dtTemp;
                    gvUserGroup.DataSource = dtTemp;
                    gvUserGroup.DataBind();
                }
                else
                {
                    dtTemp = new DataTable();
                    gvUserGroup.DataSource = dtTemp;
                    gvUserGroup.DataBind();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void gvUserGroup_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            DataTable dtTemp = new DataTable();
            try
            {
                gvUserGroup.PageIndex = e.NewPageIndex;
                // Paging reads the cached list, so the grid shows the data as it stood at the last
                // non-empty load.
                dtTemp = (DataTable)Session["UserGroup"];
                gvUserGroup.DataSource = dtTemp;
                gvUserGroup.DataBind();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        protected void lnkSave_Click(object sender, EventArgs e)
        {
            bStatus = false;
            string usergroupId = null;
            string msg = "";
            try
            {
                msg = "User Group Saved Successfully";
                // An empty hidden id means a new group, sent as a null id with the saved message;
                // any value makes this an update of that id.
                if (hdUserGroupId.Value!="")
                {
                    usergroupId = hdUserGroupId.Value;
                    msg = "User Group Updated Successfully";
                }
                // Name and remarks are trimmed before saving, and the session's user name is
                // passed along with them.
                bStatus = BLL.Master.clsMasters.fncSaveUserGroupMaster(txtUserGroupName.Text.Trim(),txtRemarks.Text.Trim(), usergroupId,Session["UserName"].ToString());
                // A false result shows no message and leaves the inputs filled.
                if (bStatus)
                {
                    JSAlert.Show(msg);
                    txtUserGroupName.Text = "";
                    txtRemarks.Text = "";
                    hdUserGroupId.Value = "";
                    hdUserGroup.Value = "";

                    LoadInitialData();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bStatus = false;
            try
            {
                // Delete needs the id of a selected group; without one only a warning is shown and
                // nothing is sent.
                if (hdUserGroupId.Value!="")
                {
                    bStatus = BLL.Master.clsMasters.fncDeleteUserGroup("Delete",hdUserGroupId.Value);
                    if (bStatus)
                    {
                        JSAlert.Show("User Group Deleted Successfully");
                        hdUserGroupId.Value = "";
                        hdUserGroup.Value = "";
                        LoadInitialData();
                    }
                }
                else
                {
                    JSAlert.Show("User Group Id Should Not be Empty");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        #region EnterKeyEvent
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                // Enter in the name box moves to remarks, and Enter in remarks goes to the save
                // link, through the client-side controlEnter function given each target's client
                // ID.
                txtUserGroupName.Attributes.Add("onkeydown", "return controlEnter('" + txtRemarks.ClientID + "', event)");
                txtRemarks.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
