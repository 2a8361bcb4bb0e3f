namespace AssetMobileApplication.Asset
{
    public partial class AssetRequestApproval
    {
        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox txtRequestId;

        protected global::System.Web.UI.WebControls.Button btnFetchRequestDetails;

        protected global::System.Web.UI.WebControls.LinkButton lnkClear;

        protected global::System.Web.UI.WebControls.GridView gvRequestDetails;

        protected global::System.Web.UI.WebControls.LinkButton lnkAccept;

        protected global::System.Web.UI.WebControls.LinkButton lnkReject;
    }
}
