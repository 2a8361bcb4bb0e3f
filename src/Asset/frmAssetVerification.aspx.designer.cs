namespace AssetMobileApplication.Asset
{
    public partial class frmAssetVerification
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.LinkButton lnkAssetCodeScan;
        protected global::System.Web.UI.WebControls.GridView gvAssetDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkBack;
        protected global::System.Web.UI.WebControls.Label lblUpdateLocation;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
    }
}
