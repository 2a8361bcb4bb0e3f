namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetAudit
    {
        protected global::System.Web.UI.UpdatePanel Updatepanel1;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Label Label15;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.Label Label17;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlockName;
        protected global::System.Web.UI.WebControls.Label Label18;
        protected global::System.Web.UI.WebControls.DropDownList ddlFloorName;
        protected global::System.Web.UI.WebControls.Label Label19;
        protected global::System.Web.UI.WebControls.DropDownList ddlRoom;
        protected global::System.Web.UI.WebControls.Label Label20;
        protected global::System.Web.UI.WebControls.DropDownList ddlCubical;
        protected global::System.Web.UI.WebControls.Label Label16;
        protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.DropDownList ddlMethod;
        protected global::System.Web.UI.WebControls.LinkButton lnkLoad;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
        protected global::System.Web.UI.UpdatePanel UpdatePanel5;
        protected global::System.Web.UI.WebControls.GridView gvAssetDetails;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtScanAsset;
        protected global::System.Web.UI.WebControls.TextBox txtmsg;
        protected global::System.Web.UI.WebControls.LinkButton btnsave;
        protected global::System.Web.UI.WebControls.HiddenField hdnXmlvalue;
        protected global::System.Web.UI.WebControls.Label lblDialog;
        protected global::System.Web.UI.UpdateProgress UpdateProgress1;
    }
}
