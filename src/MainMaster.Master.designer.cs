namespace AssetMobileApplication
{
    public partial class MainMaster
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Label lblLoginUserName;

        protected global::System.Web.UI.WebControls.LinkButton lnkbtnLogOut;

        protected global::System.Web.UI.WebControls.Image imgpreview;

        protected global::System.Web.UI.WebControls.Repeater rptUserAccess;

        protected global::System.Web.UI.WebControls.Repeater rptMaster;

        protected global::System.Web.UI.WebControls.Repeater rptAssets;

        protected global::System.Web.UI.WebControls.Repeater rptAssetManagement;

        protected global::System.Web.UI.WebControls.Repeater rptPurchase;

        protected global::System.Web.UI.WebControls.Repeater rptDeliveryChallan;

        protected global::System.Web.UI.WebControls.Repeater rptReports;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
