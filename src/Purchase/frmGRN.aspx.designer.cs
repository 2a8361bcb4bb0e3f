namespace AssetMobileApplication.Purchase
{
    public partial class frmGRN
    {
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtGRNNo;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtRequestId;
        protected global::System.Web.UI.WebControls.Button btnFetchRequestDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.WebControls.Label lblRequestDetails;
        protected global::System.Web.UI.WebControls.GridView gvRequestDetails;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtAssetName;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList ddlAssetBrand;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlVendor;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.TextBox txtQty;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtPrice;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.TextBox txtPurchaseDate;
        protected global::System.Web.UI.WebControls.LinkButton lnkAddAssetDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancelAssetDetails;
        protected global::System.Web.UI.WebControls.Label lblGRNDetails;
        protected global::System.Web.UI.UpdatePanel updtPnltopbrand;
        protected global::System.Web.UI.WebControls.GridView gvGRNDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkSaveGRN;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
        protected global::System.Web.UI.WebControls.HiddenField hdGRNid;
        protected global::System.Web.UI.WebControls.HiddenField hdReqid;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
