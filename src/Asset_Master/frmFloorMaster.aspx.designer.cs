namespace AssetMobileApplication.Asset_Master
{
    public partial class frmFloorMaster
    {
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlockName;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtFloorCode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtFloorName;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkSearchGrid;
        protected global::System.Web.UI.WebControls.GridView gvFloor;
        protected global::AssetMobileApplication.UserControls.PaginationUserControls FloorPagination;
        protected global::System.Web.UI.WebControls.HiddenField hdFloorCode;
        protected global::System.Web.UI.WebControls.Label lblDialog_Confirm;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
        protected global::System.Web.UI.WebControls.HiddenField hdEditKey;
        protected global::System.Web.UI.WebControls.LinkButton hidbtnedit;
        protected global::System.Web.UI.WebControls.Button btnsavenew;
    }
}
