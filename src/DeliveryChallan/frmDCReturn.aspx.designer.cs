namespace AssetMobileApplication.DeliveryChallan
{

    public partial class frmDCReturn
    {
        protected global::System.Web.UI.WebControls.TextBox txtReturnDispatchNo;
        protected global::System.Web.UI.WebControls.TextBox txtDCNo;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.TextBox txtAssetName;
        protected global::System.Web.UI.WebControls.TextBox txtActualQty;
        protected global::System.Web.UI.WebControls.TextBox txtBalanceQty;
        protected global::System.Web.UI.WebControls.TextBox txtReturnQty;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.GridView gvDCReturnDetails;
        protected global::System.Web.UI.WebControls.LinkButton btnFetchDCReturnDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
    }
}
