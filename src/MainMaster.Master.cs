/*
 * Builds the signed-in shell shared by the application's pages: it shows the session's user name
 * and picture, fills seven category menus from the session's form table, and ends the session on
 * log out. Page_Load checks the session first and sends anyone without a user name or form table
 * to the login page. Otherwise LoadForms splits the table by its Category column into one DataView
 * per repeater. Each repeater's ItemDataBound handler then turns a row's FormName and URL columns
 * into the menu entry's text and link, reading the session values the login page stores.
 */
using System;
using DataAccess.BAL;
using DBAccess;
using System.Reflection;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace AssetMobileApplication
{
    public partial class MainMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Form name written to the error log, together with the method name, whenever a handler
        /// here catches an exception.
        /// </summary>
        string sFormName = "MainMaster";
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing user name means no login happened in this session, so the else branch
            // redirects before anything else is shown.
            if (Session["UserName"] != null)
            {
                lblLoginUserName.Text = (string)Session["UserName"];
                // The login page always stores UserImage, as an empty string when the user has no
                // picture, so an empty value selects the default image below.
                if (Session["UserImage"].ToString() != "")
                {
                    imgpreview.ImageUrl = Session["UserImage"].ToString();
                }
                else
                {
                    imgpreview.ImageUrl = "~/images/userimages.png";
                }
            }
            else
            {
                // The one-argument Redirect ends the response, so the Forms check below is reached
                // only when a user name is present.
                Response.Redirect("~/frmLogin.aspx");
            }
            // A session that has a user name but no form table is also sent back to login, since
            // the menus cannot be built without it.
            if (Session["Forms"] != null)
            {
                LoadForms();
            }
            else
            {
                Response.Redirect("~/frmLogin.aspx");
            }
        }

        /// <summary>
        /// Reads the form table stored at login and binds each category's rows to its own repeater.
        /// A row appears in a menu only when its Category equals one of the seven strings below as
        /// written, and rows with any other category appear in no menu.
        /// </summary>
        protected void LoadForms()
        {
            DataTable dt;
            try
            {
                dt = (DataTable)Session["Forms"];
                if (dt != null)
                {
                    // Each category gets a fresh DataView over the same table, so one filter does
                    // not affect the next and the table itself is not changed.
                    DataView dvUserAccess = new DataView(dt);
                    dvUserAccess.RowFilter = "Category = 'User Access'";
                    // A category with no rows leaves its repeater unbound, so that menu gets no
                    // items.
                    if (dvUserAccess.Count > 0)
                    {
                        rptUserAccess.DataSource = dvUserAccess;
                        rptUserAccess.DataBind();
                    }

                    DataView dvMasters = new DataView(dt);
                    dvMasters.RowFilter = "Category = 'Masters'";
                    if (dvMasters.Count > 0)
                    {
                        rptMaster.DataSource = dvMasters;
                        rptMaster.DataBind();
                    }

                    DataView dvAssets = new DataView(dt);
                    dvAssets.RowFilter = "Category = 'Assets'";
                    if (dvAssets.Count > 0)
                    {
                        rptAssets.DataSource = dvAssets;
                        rptAssets.DataBind();
                    }
                    DataView dvAssetManagement = new DataView(dt);
                    dvAssetManagement.RowFilter = "Category = 'Asset Management'";
                    if (dvAssetManagement.Count > 0)
                    {
                        rptAssetManagement.DataSource = dvAssetManagement;
                        rptAssetManagement.DataBind();
                    }

                    DataView dvPurchase = new DataView(dt);
                    dvPurchase.RowFilter = "Category = 'Purchase'";
                    if (dvPurchase.Count > 0)
                    {
                        rptPurchase.DataSource = dvPurchase;
                        rptPurchase.DataBind();
                    }

                    DataView dvDeliveryChallan = new DataView(dt);
                    dvDeliveryChallan.RowFilter = "Category = 'Delivery Challan'";
                    if (dvDeliveryChallan.Count > 0)
                    {
                        rptDeliveryChallan.DataSource = dvDeliveryChallan;
                        rptDeliveryChallan.DataBind();
                    }

                    DataView dvReports = new DataView(dt);
                    dvReports.RowFilter = "Category = 'Reports'";
                    if (dvReports.Count > 0)
                    {
                        rptReports.DataSource = dvReports;
                        rptReports.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while binding is both shown to the user in an alert and written to
                // the error log under this page's form name.
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Fills one User Access menu entry: the FormName column becomes the inner HTML of the
        /// UserAccessIn element and the URL column becomes the link target. The six handlers below
        /// follow the same steps with their own control IDs.
        /// </summary>
        protected void rptUserAccess_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                // For header, footer and separator items DataItem is null; the cast still succeeds
                // and the item-type check below keeps the null from being read.
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    // The direct cast expects the item template to contain UserAccessIn; if it is
                    // missing, the null reference lands in the catch and is logged.
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("UserAccessIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkUserAccess") as HyperLink;
                    // The link is optional in the template: when HlnkUserAccess is absent the
                    // entry shows its name without a target.
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Masters menu, using MasterIn for the text and HlnkMaster for the
        /// link.
        /// </summary>
        protected void rptMaster_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("MasterIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkMaster") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Assets menu, using AssetsIn and HlnkAssets.
        /// </summary>
        protected void rptAssets_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("AssetsIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkAssets") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Asset Management menu, using AssetManagementIn and
        /// HlnkAssetManagement.
        /// </summary>
        protected void rptAssetManagement_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("AssetManagementIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkAssetManagement") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Purchase menu, using PurchaseIn and HlnkPurchase.
        /// </summary>
        protected void rptPurchase_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("PurchaseIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkPurchase") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Delivery Challan menu, using DeliveryChallanIn and
        /// HlnkDeliveryChallan.
        /// </summary>
        protected void rptDeliveryChallan_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("DeliveryChallanIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkDeliveryChallan") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same steps for the Reports menu, using ReportsIn and HlnkReports.
        /// </summary>
        protected void rptReports_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("ReportsIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkReports") as HyperLink;
                    if (Hlnk != null)
                    {
                        Hlnk.NavigateUrl = dvrTemp["URL"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
       
        protected void btnLogOut_Click(object sender, EventArgs e)
        {
            // Abandon ends the session once the request completes, while Clear empties its values
            // at once, so nothing later in this request can still read the user name or form
            // table.
            Session.Abandon();
            Session.Clear();
            // With the session emptied, the next Page_Load on any page using this master also
            // redirects to login.
            Response.Redirect("~/frmLogin.aspx");
        }
    }
}
