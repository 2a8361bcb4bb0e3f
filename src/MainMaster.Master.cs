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
        string sFormName = "MainMaster";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["UserName"] != null)
            {
                lblLoginUserName.Text = (string)Session["UserName"];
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
                Response.Redirect("~/frmLogin.aspx");
            }
            if (Session["Forms"] != null)
            {
                LoadForms();
            }
            else
            {
                Response.Redirect("~/frmLogin.aspx");
            }
        }

        protected void LoadForms()
        {
            DataTable dt;
            try
            {
                dt = (DataTable)Session["Forms"];
                if (dt != null)
                {
                    DataView dv = new DataView(dt);
                    dv.RowFilter = "Category = 'User Access'";
                    if (dv.Count > 0)
                    {
                        rptUserAccess.DataSource = dv;
                        rptUserAccess.DataBind();
                    }

                    DataView dv2 = new DataView(dt);
                    dv2.RowFilter = "Category = 'Masters'";
                    if (dv2.Count > 0)
                    {
                        rptMaster.DataSource = dv2;
                        rptMaster.DataBind();
                    }

                    DataView dv3 = new DataView(dt);
                    dv3.RowFilter = "Category = 'Assets'";
                    if (dv3.Count > 0)
                    {
                        rptAssets.DataSource = dv3;
                        rptAssets.DataBind();
                    }
                    DataView dv4 = new DataView(dt);
                    dv4.RowFilter = "Category = 'Asset Management'";
                    if (dv4.Count > 0)
                    {
                        rptAssetManagement.DataSource = dv4;
                        rptAssetManagement.DataBind();
                    }

                    DataView dv5 = new DataView(dt);
                    dv5.RowFilter = "Category = 'Purchase'";
                    if (dv5.Count > 0)
                    {
                        rptPurchase.DataSource = dv5;
                        rptPurchase.DataBind();
                    }

                    DataView dv6 = new DataView(dt);
                    dv6.RowFilter = "Category = 'Delivery Challan'";
                    if (dv6.Count > 0)
                    {
                        rptDeliveryChallan.DataSource = dv6;
                        rptDeliveryChallan.DataBind();
                    }

                    DataView dv7 = new DataView(dt);
                    dv7.RowFilter = "Category = 'Reports'";
                    if (dv7.Count > 0)
                    {
                        rptReports.DataSource = dv7;
                        rptReports.DataBind();
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void rptUserAccess_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            try
            {
                DataRowView dvrTemp;
                dvrTemp = (DataRowView)e.Item.DataItem;

                if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                {
                    HtmlGenericControl In = (HtmlGenericControl)e.Item.FindControl("UserAccessIn");
                    In.InnerHtml = dvrTemp["FormName"].ToString();
                    HyperLink Hlnk = e.Item.FindControl("HlnkUserAccess") as HyperLink;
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
            Session.Abandon();
            Session.Clear();
            Response.Redirect("~/frmLogin.aspx");
        }
    }
}
