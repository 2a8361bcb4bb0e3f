/*
 * Runs the category master page: on first load it fetches one page of categories and the
 * department list through fncLoadInitialDataforCategoryMaster, binds them to the grid and the
 * dropdown, and sizes the pager from the "totcount" column. Saving, deleting, searching and paging
 * all go back through LoadInitialData to rebind, and paging and search then push pagenum, pagesize
 * and totalCount into the pager control. The page object and its fields are rebuilt on every
 * request, so pagenum is 0 unless the pager event has just set it. totalCount is only meaningful
 * after LoadInitialData has run in the same request. Errors are written to the error log under
 * sFormName, and some handlers also show the message through JSAlert.
 */
using DataAccess;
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
using AssetMobileApplication.UserControls;
using Newtonsoft.Json.Linq;
using DataAccess.BAL;
using DBAccess;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmCategoryMaster : System.Web.UI.Page
    {
        string sSelect = "--Select--";
        string sFormName = "frmCategoryMaster";
        /// <summary>
        /// Page index passed to both the query and the pager; it starts at 0 on each request and
        /// only the pager click changes it.
        /// </summary>
        int pagenum;
        /// <summary>
        /// Total matching rows as reported by the query; it stays 0 when the grid page comes back
        /// empty, which hides the pager.
        /// </summary>
        int totalCount;
        string sSearch = "";
        /// <summary>
        /// Rows per page, used by the query, the pager, and the visibility test in LoadInitialData.
        /// </summary>
        int pagesize = 10;
        bool btrue = true;
        bool bfalse = false;
        public object CategoryPaging { get; private set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; postbacks are handled by the button and pager
            // events, which rebind through LoadInitialData themselves.
            if (!IsPostBack)
            {
                /*--------Initial Loading------------*/
                LoadInitialData();
                // Must follow LoadInitialData, because the pager reads the totalCount that call
                // sets.
                fncRepeaterInitialPaging();
                /*------------Focus--------------------*/
                txtCategoryCode.Focus();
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
                // The search text is read from the box on every load, so a reload after save,
                // delete or paging still applies whatever filter is typed there.
                sSearch = txtSearch.Text;
                /*------------------Proc for Total Result-------------------*/
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforCategoryMaster("1",sSearch,pagenum,pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is read for the total; for example, 23 matching rows
                        // give totalCount 23 even though the grid shows only 10 of them.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvCategory.DataSource = ds.Tables[0];
                    gvCategory.DataBind();
                }
                // Table 1 is the department list; "--Select--" is inserted first with value "0",
                // so "0" means no department chosen.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    ddlDepartment.DataSource = ds.Tables[1];
                    ddlDepartment.DataValueField = "DepartmentCode";
                    ddlDepartment.DataTextField = "DepartmentName";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));
                }
                // The pager shows once there is at least one full page: 10 rows with pagesize 10
                // shows it, while 9 rows hides it.
                if (pagesize <= totalCount)
                {
                    CategoryMasterPagination.Visible = btrue;
                }
                else
                {
                    CategoryMasterPagination.Visible = bfalse;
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
                // dt is the same object as ds.Tables[0], and both are released only after the grid
                // has been bound.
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
                // Copies the current paging state into the pager user control and then calls
                // BindPager; errors are only logged, not shown.
                CategoryMasterPagination.CurrentPageIndex = pagenum;
                CategoryMasterPagination.PageSize = pagesize;
                CategoryMasterPagination.TotalCount = totalCount;
                CategoryMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------ Pagination -------------------*/
        protected void Category_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // pagenum is set before LoadInitialData so the query fetches the chosen page;
                // TotalCount is set afterwards because the reload refreshes totalCount.
                CategoryMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                CategoryMasterPagination.TotalCount = totalCount;
                CategoryMasterPagination.PageSize = pagesize;
                CategoryMasterPagination.BindPager();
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
                    ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforCategoryMaster("1", sSearch, pagenum, pagesize);
                    gvCategory.DataSource = ds.Tables[0];
                    gvCategory.DataBind();
                    // LoadInitialData runs the same query again and rebinds the grid; it is also
                    // the call that sets totalCount and pager visibility, which
                    // fncRepeaterInitialPaging then uses.
                    LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Selecting the text on focus lets the next search replace it just by typing.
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
        /*--------------------------Save Category Master-------------------------------------*/
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the trimmed code, name and short name with the session user; a false
                // result leaves the page unchanged with no message, and a missing "UserName"
                // session entry throws into the catch.
                if (BLL.Master.clsMasters.fncSaveCategoryMaster(txtCategoryCode.Text.Trim(), txtCategoryName.Text.Trim(), txtShortName.Text.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    // Registers fncPopupMessageBox to run in the browser once this response has
                    // loaded.
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Category Saved Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmCategoryMaster", MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------------DELETE Category Master---------------------*/
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sOperation = "Delete";
            try
            {
                // The category code to delete is taken from hdCategoryCode, which must hold the
                // chosen row's code before this button posts back.
                if (BLL.Master.clsMasters.fncDeleteCategoryMaster(sOperation, hdCategoryCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Category Details Deleted Successfully');", true);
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
                // Enter moves from code to short name to category name to Save, with each box
                // passing the client ID of the next control to controlEnter.
                txtCategoryCode.Attributes.Add("onkeydown", "return controlEnter('" + txtShortName.ClientID + "', event)");
                txtShortName.Attributes.Add("onkeydown", "return controlEnter('" + txtCategoryName.ClientID + "', event)");
                txtCategoryName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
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
                // A fresh GET empties the form and reruns the first-load branch; passing false
                // stops Response.End, and the exception it raises, from ending the current
                // response.
                Response.Redirect("~/Asset_Master/frmCategoryMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
