namespace AssetMobileApplication.Asset_Master
{
    public partial class frmDepartmentMaster
    {
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtDepartmentCode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtDepartmentName;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkSearchGrid;
        protected global::System.Web.UI.WebControls.GridView gvDepartment;
        protected global::AssetMobileApplication.UserControls.PaginationUserControls DepartmentMasterPagination;
        protected global::System.Web.UI.WebControls.HiddenField hdDepartmentCode;
        protected global::System.Web.UI.WebControls.Label lblDialog_Confirm;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
    }
}
