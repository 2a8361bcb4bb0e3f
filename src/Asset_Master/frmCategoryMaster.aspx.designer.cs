namespace AssetMobileApplication.Asset_Master
{
    public partial class frmCategoryMaster
    {
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtCategoryCode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtCategoryName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtShortName;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkSearchGrid;
        protected global::System.Web.UI.WebControls.GridView gvCategory;
        protected global::AssetMobileApplication.UserControls.PaginationUserControls CategoryMasterPagination;
        protected global::System.Web.UI.WebControls.HiddenField hdCategoryCode;
        protected global::System.Web.UI.WebControls.Label lblDialog_Confirm;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
    }
}
