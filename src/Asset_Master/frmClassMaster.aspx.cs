/*
 * Runs the class master page: LoadInitialData calls fncLoadInitialDataforClassMaster for one page
 * of classes and the sub-category list, binds the grid and the dropdown, and takes the row total
 * from "totcount". Save and delete go to BLL.Master.clsMasters and reload the grid on success,
 * while search and paging reload it and then refresh the pager user control. The fields are
 * rebuilt on each request, so the page index is 0 except during the pager event. The pager reads
 * totalCount, so it has to be bound after a load in the same request. Failures are logged under
 * sFormName, and several handlers also raise a JSAlert.
 */
using System;
using System.Reflection;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataAccess;
using DataAccess.BAL;
using DBAccess;
using System.Web.Services;
using AssetMobileApplication.UserControls;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmClassMaster : System.Web.UI.Page
    {
        string sFormName = "frmClassMaster";
        string sSearch = "";
        string sSelect = "--Select--";
        /// <summary>
        /// Index of the grid page to fetch; only Class_PaginationButtonClick sets it, and on every
        /// other request it is 0.
        /// </summary>
        int pagenum;
        /// <summary>
        /// Filled from the first row's "totcount"; it stays 0 when no class matches, which hides
        /// the pager.
        /// </summary>
        int totalCount;
        int pagesize = 10;
        bool btrue = true;
        bool bfalse = false;
        public object ClassPaging { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                /*--------Initial Loading------------*/
                LoadInitialData();
                // Binds the pager after the load, when totalCount holds the row total.
                fncRepeaterInitialPaging();
                /*------------Focus--------------------*/
                txtClassCode.Focus();
                /*-------Enter Key Event Call---------*/
                fncEnterKeyEventforFocus();
            }
        }
        /*--------------------------Load the Initial  Data------------------------------------*/
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                // The filter comes from txtSearch each time, so paging and post-save reloads keep
                // the typed search.
                sSearch = txtSearch.Text;
                /*------------------Proc for Total Result-------------------*/
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforClassMaster("1", sSearch, pagenum, pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // For example, a result of 15 classes sets totalCount to 15, and with
                        // pagesize 10 the pager becomes visible.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvClass.DataSource = ds.Tables[0];
                    gvClass.DataBind();
                }
                // Table 1 fills the sub-category list; the "--Select--" entry with value "0" stays
                // at index 0, and Save sends that "0" when nothing else is picked.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    ddlSubCategory.DataSource = ds.Tables[1];
                    ddlSubCategory.DataValueField = "SubCategoryCode";
                    ddlSubCategory.DataTextField = "SubCategoryName";
                    ddlSubCategory.DataBind();
                    ddlSubCategory.Items.Insert(0, new ListItem(sSelect, "0"));
                }
                
                // Shows the pager when the total reaches at least one full page: 10 matches shows
                // it, 4 hides it.
                if (pagesize <= totalCount)
                {
                    ClassMasterPagination.Visible = btrue;
                }
                else
                {
                    ClassMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
                // dt points at ds.Tables[0], so both are disposed only after the grid has bound.
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        /*--------------------------Pagination Function Define Here-----------------*/
        public void fncRepeaterInitialPaging()
        {
            try
            {
                // Writes page index, size and total into the pager and rebinds it; failures are
                // logged only.
                ClassMasterPagination.CurrentPageIndex = pagenum;
                ClassMasterPagination.PageSize = pagesize;
                ClassMasterPagination.TotalCount = totalCount;
                ClassMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------ Pagination -------------------*/
        protected void Class_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // The new index is stored in pagenum first so the reload queries that page, and
                // TotalCount is reassigned after the reload has updated it.
                ClassMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                ClassMasterPagination.TotalCount = totalCount;
                ClassMasterPagination.PageSize = pagesize;
                ClassMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
            }
        }
        /*--------------------------Grid Search-------------------------------------*/
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet ds = null;
            try
            {
                sSearch = txtSearch.Text;
                 ds = new DataSet();
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforClassMaster("1", sSearch, pagenum, pagesize);
                gvClass.DataSource = ds.Tables[0];
                    gvClass.DataBind();
                    // This second load repeats the query and also sets totalCount and pager
                    // visibility, which the following pager bind relies on.
                    LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Highlights the current search text when the box gets focus, so it can be typed
                // over.
                txtSearch.Attributes.Add("onfocus", "this.select()");
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
            }
        }
        /*--------------------------Save Class Master-------------------------------------*/
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends the trimmed class code, class name and sub-category value with the session
                // user; a missing "UserName" session entry throws, and a false result shows
                // nothing.
                if (BLL.Master.clsMasters.fncSaveClassMaster(txtClassCode.Text.Trim(), txtClassName.Text.Trim(), ddlSubCategory.SelectedValue.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    // fncPopupMessageBox runs client-side after the response renders.
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Class Details Saved Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmClassMaster", MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------------DELETE Class Master---------------------*/
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sOperation = "Delete";
            try
            {
                // Deletes the class whose code is in hdClassCode; that field must be filled
                // client-side before the postback.
                if (BLL.Master.clsMasters.fncDeleteClassMaster(sOperation, hdClassCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Class Details Deleted Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------------Enter Key Foucus-----------------*/
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                // Enter moves from class code to class name, then from class name to Save, through
                // the page's controlEnter script.
                txtClassCode.Attributes.Add("onkeydown", "return controlEnter('" + txtClassName.ClientID + "', event)");
                txtClassName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
             
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*-------------------Clear Function-------------------*/
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads the page as a new GET so the first-load branch resets every control;
                // false avoids ending the response with an exception.
                Response.Redirect("~/Asset_Master/frmClassMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
