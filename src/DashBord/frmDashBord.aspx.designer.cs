namespace AssetMobileApplication.DashBord
{

    public partial class frmDashBord
    {
        protected global::System.Web.UI.WebControls.Label lblTotalAssets;
        protected global::System.Web.UI.WebControls.Label lblAssignedAssets;
        protected global::System.Web.UI.WebControls.Label lblUnassignedAssets;
        protected global::System.Web.UI.WebControls.Label lblTotalAssetCosts;
        protected global::System.Web.UI.WebControls.Label lblTotalVendors;
        protected global::System.Web.UI.WebControls.Label lblTotalEmployee;
        protected global::System.Web.UI.WebControls.Label lblTotalLocations;
        protected global::System.Web.UI.WebControls.GridView gvSubcategories;
    }
}
