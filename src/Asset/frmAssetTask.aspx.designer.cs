namespace AssetMobileApplication.Asset
{
    public partial class frmAssetTask
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlTask;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.LinkButton lnkGo;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
    }
}
