namespace AssetMobileApplication.Asset
{
    public partial class frmAssetBarcode
    {
        protected global::System.Web.UI.UpdatePanel Updatepanel1;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.Label Label15;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
        protected global::System.Web.UI.WebControls.Label Label17;
        protected global::System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected global::System.Web.UI.WebControls.Label Label18;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Label Label19;
        protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList ddlFromAsset;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.DropDownList ddlToAsset;
        protected global::System.Web.UI.WebControls.LinkButton lnkLoad;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
        protected global::System.Web.UI.UpdatePanel UpdatePanel5;
        protected global::System.Web.UI.WebControls.GridView gvAssetDetails;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.DropDownList ddlPrinter;
        protected global::System.Web.UI.WebControls.LinkButton butPrint;
        protected global::System.Web.UI.WebControls.HiddenField hdnXmlvalue;
    }
}
