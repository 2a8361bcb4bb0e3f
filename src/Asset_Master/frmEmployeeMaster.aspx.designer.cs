namespace AssetMobileApplication.Asset_Master
{
    public partial class frmEmployeeMaster
    {
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtFirstName;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtLastName;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtDesignation;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtMailId;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.TextBox txtContactNo;
        protected global::System.Web.UI.WebControls.Label Label13;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlock;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.DropDownList ddlFloor;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::System.Web.UI.WebControls.DropDownList ddlRoom;
        protected global::System.Web.UI.WebControls.Label CubicalNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlCubical;
        protected global::System.Web.UI.WebControls.Label Label11;
        protected global::System.Web.UI.WebControls.TextBox txtLicenseNo;
        protected global::System.Web.UI.WebControls.Label Label32;
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.Image imgpreview;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.FileUpload fuimage;
        protected global::System.Web.UI.WebControls.LinkButton lnkSave;
        protected global::System.Web.UI.WebControls.LinkButton lnkClear;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.LinkButton lnkSearchGrid;
        protected global::System.Web.UI.WebControls.GridView gvEmployee;
        protected global::AssetMobileApplication.UserControls.PaginationUserControls EmployeeMasterPagination;
        protected global::System.Web.UI.WebControls.HiddenField hdEmployeeCode;
        protected global::System.Web.UI.WebControls.Label lblDialog_Confirm;
        protected global::System.Web.UI.UpdatePanel upDialog_Confirm;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnYes;
        protected global::System.Web.UI.WebControls.LinkButton lnkbtnNo;
        protected global::System.Web.UI.WebControls.HiddenField hdEditKey;
        protected global::System.Web.UI.WebControls.LinkButton hidbtnedit;
        protected global::System.Web.UI.WebControls.Button btnsavenew;
    }
}
