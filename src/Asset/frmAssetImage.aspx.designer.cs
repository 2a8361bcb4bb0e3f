namespace AssetMobileApplication.Asset
{
    public partial class frmAssetImage
    {
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.WebControls.Label Label32;
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.Image imgpreview;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.FileUpload fuimage;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.LinkButton lnkUpload;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
    }
}
