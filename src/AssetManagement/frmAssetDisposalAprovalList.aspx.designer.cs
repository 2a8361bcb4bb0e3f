namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetDisposalAprovalList
    {
        protected global::System.Web.UI.WebControls.Label lblAssetDisposalDetails;
        protected global::System.Web.UI.WebControls.GridView gvAssetDisposalList;
        protected global::System.Web.UI.WebControls.LinkButton lnkDispose;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
        protected global::System.Web.UI.WebControls.HiddenField hdAssetCode;
    }
}
