namespace AssetMobileApplication.Asset
{
    public partial class frmServiceHistory
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtAssetName;
        protected global::System.Web.UI.WebControls.TextBox txtfilename;
        protected global::System.Web.UI.WebControls.TextBox txtremarks;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.Button btnBrowse;
        protected global::System.Web.UI.WebControls.FileUpload FileUploadexcel;
        protected global::System.Web.UI.WebControls.LinkButton btnImport;
        protected global::System.Web.UI.UpdatePanel UpdatePanel4;
        protected global::System.Web.UI.WebControls.GridView gridServicehistory;
        protected global::System.Web.UI.WebControls.HiddenField hiddenValueParentQCView;
        protected global::System.Web.UI.WebControls.Button btnEye;
    }
}
