namespace AssetMobileApplication.Asset_Master
{
    public partial class frmClassMaster
    {
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtClassCode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkSearchGrid;
        protected global::System.Web.UI.WebControls.GridView gvClass;
        protected global::AssetMobileApplication.UserControls.PaginationUserControls ClassMasterPagination;
        protected global::System.Web.UI.WebControls.HiddenField hdClassCode;
        protected global::System.Web.UI.WebControls.Label lblDialog_Confirm;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
    }
}
