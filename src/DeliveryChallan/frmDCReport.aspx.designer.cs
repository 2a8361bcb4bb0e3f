namespace AssetMobileApplication.DeliveryChallan
{

    public partial class frmDCReport
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlDCType;
        protected global::System.Web.UI.WebControls.TextBox txtDispatchNo;
        protected global::System.Web.UI.WebControls.TextBox txtAssetCode;
        protected global::System.Web.UI.WebControls.TextBox txtFromDate;
        protected global::System.Web.UI.WebControls.TextBox txtToDate;
        protected global::System.Web.UI.WebControls.LinkButton lnkLoad;
        protected global::System.Web.UI.WebControls.ImageButton btnExcelExport;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divgvDCDetails;
        protected global::System.Web.UI.WebControls.GridView gvDCDetails;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divgvDCReturnDetails;
        protected global::System.Web.UI.WebControls.GridView gvDCReturnDetails;
    }
}
