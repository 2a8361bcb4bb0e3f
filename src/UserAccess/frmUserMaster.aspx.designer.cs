namespace AssetMobileApplication.UserAccess
{
    public partial class frmUserMaster
    {
        protected global::System.Web.UI.UpdatePanel updtPnltopbrand;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserGroup;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmPassword;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.WebControls.GridView gvUserMaster;
        protected global::System.Web.UI.WebControls.HiddenField hdUserId;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
