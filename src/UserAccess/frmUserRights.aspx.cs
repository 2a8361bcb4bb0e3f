/*
 * Edits which forms a user group may use. Choosing a group loads its rights into gvFormRights.
 * Update writes one save per grid row, taking the form identifier from cell 1 and the granted flag
 * from the check box in cell 3. A successful update alerts, clears the grid and redirects back to
 * this page so it starts fresh.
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
    public partial class frmUserRights : System.Web.UI.Page
    {
        public string sFormName = "frmUserRights";
        public string sSelect = "--Select--";
        public bool bStatus;
        public bool isMobile;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
                ddlUserGroup.Focus();
            }
        }
        protected void LoadInitialData()
        {
            DataTable dt = new DataTable();
            try
            {
                gvFormRights.DataSource = dt;
                gvFormRights.DataBind();

                // The Load table fills the group list, and the placeholder value 0 means no group.
                dt = BLL.Master.clsMasters.fncLoadDataForUserRights("Load");
                ddlUserGroup.DataSource = dt;
                ddlUserGroup.DataTextField = "UserGroupName";
                ddlUserGroup.DataValueField = "Id";
                ddlUserGroup.DataBind();
                ddlUserGroup.Items.Insert(0, new ListItem(sSelect, "0"));
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void ddlUserGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                // The chosen group id is kept in Session under groupname as well as in the list.
                Session["groupname"] = ddlUserGroup.SelectedValue.Trim();
                dt = BLL.Master.clsMasters.fncGetUserPermissionRights(ddlUserGroup.SelectedValue.Trim());
                gvFormRights.DataSource = dt;
                gvFormRights.DataBind();

            }
            catch (Exception ex)
            {
                fncLoadError(ex.Message.Replace("'", ""));
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        protected void lnkUpdate_Click(object sender, EventArgs e)
        {
            bool bStatus = false;
            try
            {

                foreach (GridViewRow row in gvFormRights.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        // Takes the first check box in cell 3. Every row is saved checked or not,
                        // so an unchecked box is sent as false.
                        if ((row.Cells[3].Controls.OfType<CheckBox>().FirstOrDefault()).Checked)
                        {
                            bStatus = BLL.Master.clsMasters.fncSaveUserRights(ddlUserGroup.SelectedValue.Trim(), row.Cells[1].Text.Trim(), true, Session["UserID"].ToString().Trim());

                        }
                        else
                        {

                            bStatus = BLL.Master.clsMasters.fncSaveUserRights(ddlUserGroup.SelectedValue.Trim(), row.Cells[1].Text.Trim(), false, Session["UserID"].ToString().Trim());
                        }
                    }
                }
                // bStatus holds only the result of the last row saved, so the message depends on
                // that row. With no data rows it stays false and nothing is shown.
                if (bStatus == true)
                {

                    JSAlert.Show("User Rights Updated Successfully");

                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "script", "clearForm();", true);
                    gvFormRights.DataSource = null;
                    gvFormRights.DataBind();
                    // Passing false lets the request finish rather than aborting the thread.
                    Response.Redirect("../UserAccess/frmUserRights.aspx",false);
                }


            }
            catch (Exception ex)
            {
                fncLoadError(ex.Message.Replace("'", ""));
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void fncLoadError(string errorDisplay)
        {
            // The message is placed inside a single-quoted script string, which is why callers
            // strip apostrophes first: an apostrophe would end the string early.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "script", "fncMessageBox('" + errorDisplay + "');", true);
        }

    }
}
