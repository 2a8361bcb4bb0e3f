/*
 * Serves a location master page with a paged, searchable grid of locations and a form to save or
 * delete one location by code and name. Reads go through
 * BLL.Master.clsAssetDetails.fncLoadInitialDataforLocationMaster with flag "1", whose first table
 * holds the grid page with a totcount column, and writes go through BLL.Master.clsMasters and
 * rebind the grid on success. LoadInitialData sets totalCount, which fncRepeaterInitialPaging and
 * the pager handler then pass to LocationMasterPagination, so a load must come before each pager
 * bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DBAccess;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using DataAccess.BAL;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmLocationMaster : System.Web.UI.Page
    {
        private string sFormName = "frmLocationMaster";
        private string sSearch = "";
        /// <summary>
        /// Rows per page; the pager is shown only when totalCount is at least this value.
        /// </summary>
        private int pagesize = 10;
        private int pagenum;
        private int totalCount;
        private bool btrue = true;
        private bool bfalse = false;

        public object LocationPaging { get; private set; }

        /// <summary>
        /// Runs on the first GET only: it loads the grid before building the pager, which needs
        /// totalCount, then focuses the code box and sets up Enter-key movement.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();

                fncRepeaterInitialPaging();
                txtLocationCode.Focus();
                fncEnterKeyEventforFocus();


            }
        }

        /// <summary>
        /// Loads the page of locations matching txtSearch at pagenum; totcount from the first row
        /// becomes totalCount, which stays 0 when nothing matches and then hides the pager.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsLocation = new DataSet();
            DataTable dtLocation = null;

            try
            {
                sSearch = txtSearch.Text;
                dsLocation = BLL.Master.clsAssetDetails.fncLoadInitialDataforLocationMaster("1", sSearch, pagenum, pagesize);
                if (dsLocation.Tables.Count > 0)
                {
                    dtLocation = new DataTable();
                     dtLocation = dsLocation.Tables[0];
                    if (dtLocation.Rows.Count > 0)
                    {
                        totalCount = Convert.ToInt32(dtLocation.Rows[0]["totcount"]);
                    }
                    gvLocation.DataSource = dsLocation.Tables[0];
                    gvLocation.DataBind();
                }
                // Example: with 10 rows per page, 12 matches show the pager and 7 hide it.
                if (pagesize <= totalCount)
                {
                    LocationMasterPagination.Visible = btrue;
                }
                else
                {
                    LocationMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                // The failure is shown and logged; the finally block still disposes the data.
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return;
            }
            finally
            {
                if (dsLocation != null)
                {
                    dsLocation.Dispose();
                }
                if (dtLocation != null)
                {
                    dtLocation.Dispose();
                }
            }
        }

        public void fncRepeaterInitialPaging()
        {
            try
            {
                LocationMasterPagination.CurrentPageIndex = pagenum;
                LocationMasterPagination.PageSize = pagesize;
                LocationMasterPagination.TotalCount = totalCount;
                LocationMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Sets pagenum before the load so the query returns the chosen page, then hands the total
        /// from that load back to the pager.
        /// </summary>
        protected void Location_PaginationButtonClick(object sender, UserControls.PagingEventArgs e)
        {
            try
            {
                LocationMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                LocationMasterPagination.TotalCount = totalCount;
                LocationMasterPagination.PageSize = pagesize;
                LocationMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Binds the search result, then LoadInitialData binds again and sets totalCount; the pager
        /// rebuild uses pagenum, which is 0 in this request, so results start on the first page.
        /// </summary>
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet dsLocation = null;
            try
            {
                sSearch = txtSearch.Text;
                dsLocation = new DataSet();

                dsLocation = BLL.Master.clsAssetDetails.fncLoadInitialDataforLocationMaster("1", sSearch, pagenum, pagesize);
                gvLocation.DataSource = dsLocation.Tables[0];
                gvLocation.DataBind();
                LoadInitialData();

                fncRepeaterInitialPaging();
                txtSearch.Focus();
                txtSearch.Attributes.Add("onfocus", "this.select()");
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsLocation != null)
                {
                    dsLocation.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the code and name with the session user; a missing UserName session entry throws
        /// on ToString and is shown and logged. Only a true result reloads the grid and shows the
        /// popup.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {



                bool bSave = BLL.Master.clsMasters.fncSaveLocationMaster(
                        txtLocationCode.Text.Trim(),
                        txtLocationName.Text.Trim(),
                        Session["UserName"].ToString());
                if (bSave)
                {
                    LoadInitialData();

                    ScriptManager.RegisterStartupScript(Page, GetType(),
                     "script", "fncPopupMessageBox('Location Details Saved Successfully');", true);
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmLocationMaster", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Deletes the location whose code is in hdLocationCode, passing the "Delete" flag; on
        /// success the grid is reloaded and a popup confirms it.
        /// </summary>
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sFlag = "Delete";
            try
            {
                bool bSave = BLL.Master.clsMasters.fncDeleteLocationMaster(sFlag, hdLocationCode.Value);
                if (bSave)
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(),
                      "script", "fncPopupMessageBox('Location Details Deleted Successfully');", true);
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Enter in the code box moves to the name box through the client function controlEnter,
        /// and Enter in the name box targets the save link; ClientID supplies the rendered IDs the
        /// script needs.
        /// </summary>
        public void fncEnterKeyEventforFocus()
        {
            try
            {
                txtLocationCode.Attributes.Add("onkeydown", "return controlEnter('" + txtLocationName.ClientID + "', event)");
                txtLocationName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

        }


    }
}
