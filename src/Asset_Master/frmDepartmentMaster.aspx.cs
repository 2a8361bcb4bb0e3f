/*
 * Runs the department master page: on the first request it loads one page of departments into the
 * grid, sets up the pager and wires Enter-key focus chaining, and postbacks page, search, save or
 * delete. Every read goes through LoadInitialData, which fills the grid and the instance field
 * totalCount. The pager methods copy totalCount into the pager, so they must run after that load.
 * A new page instance serves each request, so pagenum and totalCount start at zero on every
 * postback unless a handler sets them first.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using DBAccess;
using DataAccess;
using System.Data;
using System.Reflection;
using ClosedXML.Excel;
using DataAccess.BAL;
using BLL.Master;
using BLL.Serial_Numbering;
using AssetMobileApplication.UserControls;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmDepartmentMaster : System.Web.UI.Page
    {
        private string sFormName = "frmDepartmentMaster";
        private string sSearch = "";
        public object DepartmentPaging { get; private set; }
        private int pagesize = 10;
        private bool btrue = true;
        /// <summary>
        /// pagenum is a plain field and is not kept across requests. It is 0 on every postback
        /// except inside the pagination handler that assigns it.
        /// </summary>
        private int pagenum;
        /// <summary>
        /// Filled from the totcount column of the first returned row. It stays 0 when the result
        /// has no rows.
        /// </summary>
        private int totalCount;
        private bool bfalse = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The initial load runs only on the first request. On postbacks each event handler
            // reloads what it changes.
            if (!IsPostBack)
            {
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtDepartmentCode.Focus();
                fncEnterKeyEventforFocus();
            }

        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                sSearch = txtSearch.Text;
                // Requests page pagenum of size pagesize, filtered by the current search box text.
                ds = clsAssetDetails.fncLoadInitialDataforDepartmentMaster("1", sSearch, pagenum, pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // The first row alone gives the overall match count. With no rows,
                        // totalCount keeps its earlier value for this request.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvDepartment.DataSource = ds.Tables[0];
                    gvDepartment.DataBind();
                }

                // The pager appears once the total reaches one page size. With pagesize 10, a
                // total of 10 shows it even though there is only one page, while a total of 9
                // hides it.
                if (pagesize <= totalCount)
                {
                    DepartmentMasterPagination.Visible = btrue;
                }
                else
                {
                    DepartmentMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception localException)
            {
                JSAlert.Show(localException.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, localException);
            }

            finally
            {
                // Disposal runs after DataBind, by which point the grid has already read the rows.
                if (ds != null)
                {
                    ds.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        /// <summary>
        /// Pushes the current pagenum, pagesize and totalCount into the pager and redraws it, so
        /// call it after LoadInitialData has refreshed totalCount. Failures here are only logged,
        /// never shown to the user.
        /// </summary>
        public void fncRepeaterInitialPaging()
        {
            try
            {
                DepartmentMasterPagination.CurrentPageIndex = pagenum;
                DepartmentMasterPagination.PageSize = pagesize;
                DepartmentMasterPagination.TotalCount = totalCount;
                DepartmentMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void Department_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // pagenum must be set before LoadInitialData so the query fetches the chosen page.
                // TotalCount is assigned afterwards, once the load has refreshed totalCount.
                DepartmentMasterPagination.CurrentPageIndex = pagenum = (e.NewPageIndex);
                LoadInitialData();
                DepartmentMasterPagination.TotalCount = totalCount;
                DepartmentMasterPagination.PageSize = pagesize;
                DepartmentMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
            }
        }
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet ds = null;
            try
            {
                sSearch = txtSearch.Text;
                ds = new DataSet();

                // This result is bound, and then LoadInitialData fetches and binds again with the
                // same arguments. Because pagenum is 0 in this request, a search always shows the
                // first page.
                ds = clsAssetDetails.fncLoadInitialDataforDepartmentMaster("1", sSearch, pagenum, pagesize);
                gvDepartment.DataSource = ds.Tables[0];
                gvDepartment.DataBind();

                this.LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Selects the search text whenever the box gains focus, so typing replaces the
                // previous term.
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
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Session["UserName"] must be set, or ToString throws and the catch shows the
                // message. The grid reloads only when the save returns true; a false result shows
                // nothing.
                if (clsMasters.fncSaveDepartmentMaster(txtDepartmentCode.Text.Trim(), txtDepartmentName.Text.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    // Registering through ScriptManager lets the popup run after a partial
                    // UpdatePanel postback as well as after a full one.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Department Saved Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmDepartmentMaster", MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sOperation = "Delete";
            try
            {
                // The key comes from the hidden field hdDepartmentCode, not from the code text
                // box.
                if (clsMasters.fncDeleteDepartmentMaster(sOperation, hdDepartmentCode.Value))
                {
                    LoadInitialData();
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Department Details Deleted Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                // Each onkeydown passes the next control's ClientID to the client function
                // controlEnter, chaining code, then name, then the save button. ClientID is used
                // because the rendered id can differ from the server id.
                txtDepartmentCode.Attributes.Add("onkeydown", "return controlEnter('" + txtDepartmentName.ClientID + "', event)");
                txtDepartmentName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
