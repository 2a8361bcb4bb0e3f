namespace AssetMobileApplication.UserControls
{
    public partial class PaginationUserControls
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl liFirst;

        protected global::System.Web.UI.WebControls.LinkButton lnkFirst;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl liPrevious;

        protected global::System.Web.UI.WebControls.LinkButton lnkPrevious;

        protected global::System.Web.UI.WebControls.Repeater rptrPagination;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl liNext;

        protected global::System.Web.UI.WebControls.LinkButton lnkNext;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl liLast;

        protected global::System.Web.UI.WebControls.LinkButton lnkLast;

        protected global::System.Web.UI.WebControls.Label lblPageStatus;
    }
}
