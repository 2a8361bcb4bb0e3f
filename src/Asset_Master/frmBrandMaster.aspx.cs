/*
 * Maintains brands: a brand code and name are saved or deleted, and brands are listed in a
 * searchable grid ten rows at a time. LoadInitialData fetches one page of brands for the current
 * search text, takes the total count from the first row and decides whether the pager shows. The
 * paging and search handlers set the page or search text, reload, then rebind the pager with the
 * new total. Page number, size and total are fields, so each request starts from their defaults
 * unless the paging event sets the page.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess;
using DBAccess;

namespace AssetMobileApplication.Asset_Master
{
    public class frmBrandMaster : System.Web.UI.Page
    {
        private string sFormName = "frmBrandMaster";
        string sSearch = "";
        private int pagenum;
        /// <summary>
        /// Rows per page and the threshold for showing the pager: a total of 10 or more shows it, 9
        /// or fewer hides it.
        /// </summary>
        private int pagesize = 10;
        /// <summary>
        /// Filled from the "totcount" column of the first returned brand row.
        /// </summary>
        private int totalCount;
        private bool bfalse = false;
        private bool btrue = true;
        public object BrandPaging { get; private set; }

        protected Label Label4;
        protected TextBox txtBrandCode;
        protected Label Label1;
        protected TextBox txtBrandName;
        protected LinkButton lnkSave;
        protected LinkButton lnkClear;
        protected UpdatePanel UpdatePanel1;
        protected Panel Panel1;
        protected TextBox txtSearch;
        protected LinkButton lnkSearchGrid;
        protected GridView gvBrand;
        protected UserControls.PaginationUserControls BrandMasterPagination;
        protected HiddenField hdBrandCode;
        protected Label lblDialog_Confirm;
        protected UpdatePanel upDialog_Confirm;
        protected LinkButton lnkbtnYes;
        protected LinkButton lnkbtnNo;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtBrandCode.Focus();
                fncEnterKeyEventforFocus();
            }
        }
        /// <summary>
        /// Table 0 holds the brand rows for the requested page, each with a "totcount" column. Only
        /// the first row's value is read, and an empty result leaves totalCount unchanged.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsBrandDetails = new DataSet();
            DataTable dtCount = null;
            try
            {
                sSearch = txtSearch.Text;
                dsBrandDetails = BLL.Master.clsAssetDetails.fncLoadInitialDataforBrandMaster("1", sSearch, pagenum, pagesize);
                if (dsBrandDetails.Tables.Count > 0)
                {
                    dtCount = new DataTable();
                    dtCount = dsBrandDetails.Tables[0];
                    if (dtCount.Rows.Count > 0)
                    {
                        totalCount = Convert.ToInt32(dtCount.Rows[0]["totcount"]);
                    }
                    gvBrand.DataSource = dsBrandDetails.Tables[0];
                    gvBrand.DataBind();
                }
                if (pagesize <= totalCount)
                {
                    BrandMasterPagination.Visible = btrue;
                }
                else
                {
                    BrandMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsBrandDetails != null)
                {
                    dsBrandDetails.Dispose();
                }
                if (dtCount != null)
                {
                    dtCount.Dispose();
                }
            }
        }
        /// <summary>
        /// Binds the pager from the fields, so it must follow LoadInitialData for totalCount to be
        /// current.
        /// </summary>
        public void fncRepeaterInitialPaging()
        {
            try
            {
                BrandMasterPagination.CurrentPageIndex = pagenum;
                BrandMasterPagination.PageSize = pagesize;
                BrandMasterPagination.TotalCount = totalCount;
                BrandMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Sets pagenum from the event before reloading, so LoadInitialData fetches the chosen
        /// page; the pager is rebound afterwards with the total from that query.
        /// </summary>
        protected void Brand_PaginationButtonClick(object sender, UserControls.PagingEventArgs e)
        {
            try
            {
                BrandMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                this.LoadInitialData();
                BrandMasterPagination.TotalCount = totalCount;
                BrandMasterPagination.PageSize = pagesize;
                BrandMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {

            }

        }


        /// <summary>
        /// Binds the search result directly, then LoadInitialData repeats the query with the same
        /// text and page and rebinds, which also updates the total used by
        /// fncRepeaterInitialPaging.
        /// </summary>
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet dsBrandDetails = null;

            try
            {
                sSearch = txtSearch.Text;
                dsBrandDetails = new DataSet();
                dsBrandDetails = BLL.Master.clsAssetDetails.fncLoadInitialDataforBrandMaster("1", sSearch, pagenum, pagesize);
                gvBrand.DataSource = dsBrandDetails.Tables[0];
                gvBrand.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Selecting the text on focus lets the next search overwrite it at once.
                txtSearch.Attributes.Add("onfocus", "this.select()");
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsBrandDetails != null)
                {
                    dsBrandDetails.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the trimmed code and name with the session user name; a missing UserName entry
        /// throws and is reported by the catch. On success, the grid is reloaded and a client-side
        /// message box is queued.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (BLL.Master.clsMasters.fncSaveBrandMaster(txtBrandCode.Text.Trim(), txtBrandName.Text.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "fncPopupMessageBox('Brand Saved Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmBrandMaster", MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Deletes the brand whose code the hidden field holds at postback, then reloads the grid.
        /// </summary>
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sType = "Delete";
            try
            {
                if (BLL.Master.clsMasters.fncDeleteBrandMaster(sType, hdBrandCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "fncPopupMessageBox('Brand Details Deleted Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Keydown handlers pass controlEnter the client id of the next control: the code box
        /// points to the name box, and the name box points to Save.
        /// </summary>
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                txtBrandCode.Attributes.Add("onkeydown", "return controlEnter('" + txtBrandName.ClientID + "', event)");
                txtBrandName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
