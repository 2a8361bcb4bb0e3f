/*
 * Maintains blocks: a block code and name tied to a location are saved or deleted, and blocks are
 * listed in a searchable grid ten rows at a time. LoadInitialData runs one query that returns the
 * current page of blocks with a total count and the location list, and it records that total for
 * the pager. The paging and search handlers set the page or search text, then reload and rebind
 * the pager, so LoadInitialData must run before the pager is bound. Paging state lives in fields
 * of a page object built on every request, so it starts from defaults unless an event sets it.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess;
using DataAccess.BAL;
using DBAccess;

namespace AssetMobileApplication.Asset_Master
{
    public class frmBlockMaster : System.Web.UI.Page
    {
        string sSelect = "--Select--";
        string sFormName = "frmBlockMaster";
        string sSearch = "";
        /// <summary>
        /// Page number sent with the query; it keeps its default on each request unless the paging
        /// event sets it.
        /// </summary>
        private int pagenum;
        /// <summary>
        /// Rows per page, and also the threshold for showing the pager.
        /// </summary>
        private int pagesize = 10;
        /// <summary>
        /// Filled from the "totcount" column of the first row of the block table.
        /// </summary>
        private int totalCount;
        private bool bfalse = false;
        private bool btrue = true;
        public object BlockPaging { get; private set; }

        protected Label Label3;
        protected DropDownList ddlLocations;
        protected Label Label4;
        protected TextBox txtBlockCode;
        protected Label Label1;
        protected TextBox txtBlockName;
        protected LinkButton lnkSave;
        protected LinkButton lnkClear;
        protected UpdatePanel UpdatePanel1;
        protected Panel Panel1;
        protected TextBox txtSearch;
        protected LinkButton lnkSearchGrid;
        protected GridView gvBlock;
        protected UserControls.PaginationUserControls BlockMasterPagination;
        protected HiddenField hdBlockCode;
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
                txtBlockCode.Focus();
                fncEnterKeyEventforFocus();
            }
        }
        /// <summary>
        /// Queries with the current search text, page and page size. Table 0 holds the block rows
        /// with their totcount column, and table 1 holds the locations, keyed by LocationCode.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsBlockDetails = new DataSet();
            DataTable dtCount = null;
            try
            {
                sSearch = txtSearch.Text;
                dsBlockDetails = BLL.Master.clsAssetDetails.fncLoadInitialDataforBlockMaster("1", sSearch, pagenum, pagesize);
                if (dsBlockDetails.Tables.Count > 0)
                {
                    dtCount = new DataTable();
                    dtCount = dsBlockDetails.Tables[0];
                    if (dtCount.Rows.Count > 0)
                    {
                        // Only the first row's totcount is read; an empty result leaves totalCount
                        // at its earlier value.
                        totalCount = Convert.ToInt32(dtCount.Rows[0]["totcount"]);
                    }
                    gvBlock.DataSource = dsBlockDetails.Tables[0];
                    gvBlock.DataBind();
                }
                if (dsBlockDetails.Tables[1].Rows.Count > 0)
                {
                    ddlLocations.DataSource = dsBlockDetails.Tables[1];
                    ddlLocations.DataValueField = "LocationCode";
                    ddlLocations.DataTextField = "LocationName";
                    ddlLocations.DataBind();
                    // The placeholder value is an empty string, so saving without picking a
                    // location sends "" as the code and "Select Location" as the name.
                    ddlLocations.Items.Insert(0, new ListItem("Select Location", ""));
                }
                // The pager shows only when the total reaches at least one full page: with 10 per
                // page, a total of 10 shows it and 9 hides it.
                if (pagesize <= totalCount)
                {
                    BlockMasterPagination.Visible = btrue;
                }
                else
                {
                    BlockMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
            }
            finally
            {
                if (dsBlockDetails != null)
                {
                    dsBlockDetails.Dispose();
                }
                if (dtCount != null)
                {
                    dtCount.Dispose();
                }
            }
        }
        /// <summary>
        /// Pushes the current page, page size and total into the pager control and redraws it,
        /// relying on totalCount already set by LoadInitialData.
        /// </summary>
        public void fncRepeaterInitialPaging()
        {
            try
            {
                BlockMasterPagination.CurrentPageIndex = pagenum;
                BlockMasterPagination.PageSize = pagesize;
                BlockMasterPagination.TotalCount = totalCount;
                BlockMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Example: choosing page 2 sets pagenum to 2 before LoadInitialData, so the query fetches
        /// that page and a fresh total; only then is the pager rebound with that total.
        /// </summary>
        protected void Block_PaginationButtonClick(object sender, UserControls.PagingEventArgs e)
        {
            try
            {
                BlockMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                this.LoadInitialData();
                BlockMasterPagination.TotalCount = totalCount;
                BlockMasterPagination.PageSize = pagesize;
                BlockMasterPagination.BindPager();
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
        /// Binds the search result, then LoadInitialData reruns the same query with the same search
        /// text and rebinds, which also refreshes the total for fncRepeaterInitialPaging.
        /// </summary>
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet dsBlockDetails = null;

            try
            {
                sSearch = txtSearch.Text;
                dsBlockDetails = new DataSet();
                dsBlockDetails = BLL.Master.clsAssetDetails.fncLoadInitialDataforBlockMaster("1", sSearch, pagenum, pagesize);
                gvBlock.DataSource = dsBlockDetails.Tables[0];
                gvBlock.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Focus returns to the search box, and its text is selected whenever it gets
                // focus.
                txtSearch.Attributes.Add("onfocus", "this.select()");
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsBlockDetails != null)
                {
                    dsBlockDetails.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the code, name, location code and location name with the session user. On success,
        /// the grid and lists are reloaded and a client-side message box is queued to run once the
        /// response loads.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (BLL.Master.clsMasters.fncSaveBlockMaster(txtBlockCode.Text.Trim(), txtBlockName.Text.Trim(), ddlLocations.SelectedValue.Trim(), ddlLocations.SelectedItem.Text.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "fncPopupMessageBox('Block Details Saved Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Deletes the block whose code the hidden field holds at postback time, then reloads the
        /// grid.
        /// </summary>
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sType = "Delete";
            try
            {
                if (BLL.Master.clsMasters.fncDeleteBlockMaster(sType, hdBlockCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(), "script", "fncPopupMessageBox('Block Details Deleted Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Adds a keydown handler to each entry box that calls the client-side controlEnter with
        /// the client id of the next control, in the order code, name, Save.
        /// </summary>
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                txtBlockCode.Attributes.Add("onkeydown", "return controlEnter('" + txtBlockName.ClientID + "', event)");
                txtBlockName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Redirects to this same page with endResponse false, so the current request is not
        /// aborted. The new request is not a postback, so it reloads every list and starts with an
        /// empty form.
        /// </summary>
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Asset_Master/frmBlockMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
