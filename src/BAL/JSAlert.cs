using System.Web;
using System.Web.UI;

namespace DataAccess.BAL
{
    /// <summary>Shows a message in the browser as an alert once the page has loaded.</summary>
    public static class JSAlert
    {
        public static void Show(string sMessage)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.CurrentHandler as Page;
            if (page == null)
            {
                return;
            }
            string sScript = "alert('" + HttpUtility.JavaScriptStringEncode(sMessage ?? "") + "');";
            ScriptManager.RegisterStartupScript(page, typeof(Page), "alert" + sScript.GetHashCode(), sScript, true);
        }
    }

    /// <summary>The login page's messages, shown in the browser like JSAlert's.</summary>
    public static class ToastAlert
    {
        public static void Error(string sMessage)
        {
            JSAlert.Show(sMessage);
        }
    }
}
