namespace AssetMobileApplication.UserAccess
{
    public partial class frmUserGroupMaster
    {
        protected global::System.Web.UI.UpdatePanel updtPnltopbrand;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox txtUserGroupName;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.TextBox txtRemarks;

        protected global::System.Web.UI.WebControls.LinkButton lnkSave;

        protected global::System.Web.UI.WebControls.LinkButton lnkClear;

        protected global::System.Web.UI.WebControls.GridView gvUserGroup;

        protected global::System.Web.UI.WebControls.HiddenField hdUserGroup;

        protected global::System.Web.UI.WebControls.HiddenField hdUserGroupId;

        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
