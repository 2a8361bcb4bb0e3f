namespace AssetMobileApplication.UserAccess
{
    public partial class frmUserRights
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlUserGroup;
        protected global::System.Web.UI.WebControls.GridView gvFormRights;
        protected global::System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
    }
}
