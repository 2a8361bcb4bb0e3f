namespace AssetMobileApplication.Reports
{
    public partial class frmAssetGRNRpt
    {
        protected global::System.Web.UI.WebControls.Label lblGRNDetails;
        protected global::System.Web.UI.WebControls.ImageButton btnExcelExport;
        protected global::System.Web.UI.WebControls.GridView gvAssetDetails;
    }
}
