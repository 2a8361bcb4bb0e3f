namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetAssign
    {
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.Button btnFetchAssetDetails;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.WebControls.Label lblAssetDetails;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtAssetName;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtDepartment;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtCategory;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtEmployee;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtSubCategory;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox txtClass;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.TextBox txtStatus;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.TextBox txtBrand;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.TextBox txtVendor;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::System.Web.UI.WebControls.TextBox txtModel;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::System.Web.UI.WebControls.TextBox txtSerial;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.TextBox txtDateAcquired;
        protected global::System.Web.UI.WebControls.Label lblAssetAssigningDetails;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlblAssetAssignment;
        protected global::System.Web.UI.WebControls.Label lblAssetAssignment;
        protected global::System.Web.UI.WebControls.Label Label14;
        protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
        protected global::System.Web.UI.WebControls.Label Label15;
        protected global::System.Web.UI.WebControls.TextBox ddlDepartment;
        protected global::System.Web.UI.WebControls.Label Label16;
        protected global::System.Web.UI.WebControls.TextBox ddlLocation;
        protected global::System.Web.UI.WebControls.Label Label17;
        protected global::System.Web.UI.WebControls.TextBox ddlBlockName;
        protected global::System.Web.UI.WebControls.Label Label18;
        protected global::System.Web.UI.WebControls.TextBox ddlFloorName;
        protected global::System.Web.UI.WebControls.Label Label19;
        protected global::System.Web.UI.WebControls.TextBox ddlRoom;
        protected global::System.Web.UI.WebControls.Label Label20;
        protected global::System.Web.UI.WebControls.TextBox ddlCubical;
        protected global::System.Web.UI.WebControls.Label Label21;
        protected global::System.Web.UI.WebControls.DropDownList ddlAssignedBy;
        protected global::System.Web.UI.WebControls.Label Label22;
        protected global::System.Web.UI.WebControls.TextBox txtAssignedDate;
        protected global::System.Web.UI.WebControls.Label Label23;
        protected global::System.Web.UI.WebControls.TextBox txtDueDate;
        protected global::System.Web.UI.WebControls.Label Label24;
        protected global::System.Web.UI.WebControls.TextBox txtComments;
        protected global::System.Web.UI.WebControls.LinkButton lnkAssign;
        protected global::System.Web.UI.WebControls.LinkButton lnkCancel;
        protected global::System.Web.UI.WebControls.HiddenField hiddepartmentIds;
        protected global::System.Web.UI.WebControls.HiddenField hidlocationId;
        protected global::System.Web.UI.WebControls.HiddenField hidblockId;
        protected global::System.Web.UI.WebControls.HiddenField hidfloorId;
        protected global::System.Web.UI.WebControls.HiddenField hidroomId;
        protected global::System.Web.UI.WebControls.HiddenField hidcubicalId;
    }
}
