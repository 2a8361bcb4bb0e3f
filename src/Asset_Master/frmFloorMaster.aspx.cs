/*
 * Serves a floor master page that lists floors in a paged, searchable grid and lets the user edit,
 * save and delete one floor, each tied to a location and a block. Every read goes through
 * BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster, and its first argument picks the
 * result: "1" returns a grid page plus lookup tables, "Edit" returns one record, and
 * "LocationBlock" or "LoadLocation" return the blocks of a location. On the first GET,
 * LoadInitialData fills the grid and the location list and sets totalCount, which
 * fncRepeaterInitialPaging then hands to the pager, so that order matters. Saves and deletes go
 * through BLL.Master.clsMasters and rebind the grid on success, while the clear and new buttons
 * redirect to the page to start over.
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
    public partial class frmFloorMaster : System.Web.UI.Page
    {
        private string sSelect = "--Select--";
        private string sFormName = "frmFloorMaster";
        private string sSearch = "";
        /// <summary>
        /// Rows per grid page, sent to the data layer and to the pager; with 10, the pager shows
        /// only when totalCount is at least 10.
        /// </summary>
        private int pagesize = 10;
        /// <summary>
        /// Page index sent with each grid query; ASP.NET creates a new page object for every
        /// request, so this is 0 unless the pager handler sets it in the same request.
        /// </summary>
        private int pagenum;
        /// <summary>
        /// Total number of matching rows, read from the totcount column of the first grid row; it
        /// stays 0 when no row comes back.
        /// </summary>
        private int totalCount;
        private bool btrue = true;
        private bool bfalse = false;

        public object FloorPaging { get; private set; }

        /// <summary>
        /// Runs only on the first GET, not on postbacks; LoadInitialData must come before the pager
        /// setup because it sets totalCount.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
                fncRepeaterInitialPaging();
                fncEnterKey();
            }
        }
        /// <summary>
        /// Loads the current page of floors matching txtSearch and the location list in one call:
        /// table 0 feeds gvFloor and supplies totcount, and table 1 feeds ddlLocation, with a
        /// blank-valued "Select Location" entry at index 0.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsFloor = new DataSet();
            DataTable dtFloor = null;
            try
            {
                sSearch = txtSearch.Text;
                dsFloor = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("1", sSearch, pagenum, pagesize);

                if (dsFloor.Tables.Count > 0)
                 {
                    dtFloor = new DataTable();
                    dtFloor = dsFloor.Tables[0];
                    if(dtFloor.Rows.Count > 0)
                    {
                        totalCount = Convert.ToInt32(dtFloor.Rows[0]["totcount"]);
                    }
                    gvFloor.DataSource = dsFloor.Tables[0];
                    gvFloor.DataBind();
                }

                // Any exception here, including a missing table, is shown by JSAlert in the catch
                // below.
                if (dsFloor.Tables[1].Rows.Count > 0)
                {
                    ddlLocation.DataSource = dsFloor.Tables[1];
                    ddlLocation.DataValueField = "LocationCode";
                    ddlLocation.DataTextField = "LocationName";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem("Select Location", ""));
                }
                // Example: a totalCount of 25 shows the pager and 9 hides it; 10 also shows it,
                // because the test is pagesize <= totalCount.
                if (pagesize <= totalCount)
                {
                    FloorPagination.Visible = btrue;
                }
                else
                {
                    FloorPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
            finally
            {
                if (dsFloor != null)
                {
                    dsFloor.Dispose();
                }
                if (dtFloor != null)
                {
                    dtFloor.Dispose();
                }
            }
        }

        /// <summary>
        /// Sets up Enter-key movement: each control's onkeydown calls the client function
        /// controlEnter with the ClientID of the next control, because the script needs the
        /// rendered IDs; txtFloorName targets itself.
        /// </summary>
        public void fncEnterKey()
        {
            ddlLocation.Attributes.Add("onkeydown", "return controlEnter('" + ddlBlockName.ClientID + "', event)");
            ddlBlockName.Attributes.Add("onkeydown", "return controlEnter('" + txtFloorName.ClientID + "', event)");

            txtFloorCode.Attributes.Add("onkeydown", "return controlEnter('" + txtFloorName.ClientID + "', event)");
            txtFloorName.Attributes.Add("onkeydown", "return controlEnter('" + txtFloorName.ClientID + "', event)");
            
           
        }
        /// <summary>
        /// Event-handler form of the grid load that fills ddlBlockName from table 2 (BlockCode,
        /// BlockName) instead of the location list and does not touch the pager; it has no
        /// try/catch, so exceptions propagate to the caller.
        /// </summary>
        public void LoadInitialDatas(object sender, EventArgs e)
        {
            DataSet dsFloor = new DataSet();
            DataTable dtFloor = null;
            sSearch = txtSearch.Text;
            dsFloor = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("1", sSearch, pagenum, pagesize);
         
            if (dsFloor.Tables.Count > 0)
            {
                dtFloor = new DataTable();
                dtFloor = dsFloor.Tables[0];
                if (dtFloor.Rows.Count > 0)
                {
                    totalCount = Convert.ToInt32(dtFloor.Rows[0]["totcount"]);
                }
                gvFloor.DataSource = dsFloor.Tables[0];
                gvFloor.DataBind();
            }

            if (dsFloor.Tables[2].Rows.Count > 0)
            {
                ddlBlockName.DataSource = dsFloor.Tables[2];
                ddlBlockName.DataValueField = "BlockCode";
                ddlBlockName.DataTextField = "BlockName";
                ddlBlockName.DataBind();
                ddlBlockName.Items.Insert(0, new ListItem("Select Block", ""));
            }

        }

        /// <summary>
        /// Fills the entry form for the record whose key is in hdEditKey; the floor code is made
        /// read-only, and both dropdowns are matched by display text, not by value.
        /// </summary>
        [WebMethod]
        public void gridebind(object sender, EventArgs e)
        {
            DataSet dsFloor = null;

            try
            {

                // In "Edit" mode the second argument is the record key from hdEditKey, and paging
                // values are not used, so zeros are passed.
                dsFloor = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("Edit", hdEditKey.Value.Trim(), 0, 0);

                if (dsFloor.Tables.Count > 0)
                {
                    // An Edit result with no rows throws on Rows[0], and the catch shows the
                    // message through JSAlert.
                    txtFloorCode.Text = dsFloor.Tables[0].Rows[0]["FloorCode"].ToString().Trim();
                    txtFloorCode.ReadOnly = true;
                    txtFloorName.Text = dsFloor.Tables[0].Rows[0]["FloorName"].ToString().Trim();
                    // The record's location is selected by its name.
                    ddlLocation.SelectedIndex = ddlLocation.Items.IndexOf(ddlLocation.Items.FindByText(dsFloor.Tables[0].Rows[0]["LocationName"].ToString().Trim()));
                    // The block list must be reloaded for the location before the record's block
                    // is selected in it.
                    LoadLocationInBlockbind();
                    ddlBlockName.SelectedIndex = ddlBlockName.Items.IndexOf(ddlBlockName.Items.FindByText(dsFloor.Tables[0].Rows[0]["BlockName"].ToString().Trim()));
                }

            }
            catch (Exception ex)
            {

                JSAlert.Show(ex.Message);

            }

        }

        /// <summary>
        /// Page method callable from client script that returns the Edit data set for the given key
        /// as XML from DataSet.GetXml; if the call fails, the error is logged and the XML of the
        /// empty DataSet created at the start is returned.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetPODetails(string PONo)
        {
            DataSet dsFloor = new DataSet();
            try
            {
                dsFloor = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("Edit", PONo, 0, 0);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog("frmFloorMaster", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return dsFloor.GetXml(); 
        }

        /// <summary>
        /// Pushes page index, page size and total to the pager and rebuilds it; a load must set
        /// totalCount first, or the pager gets 0.
        /// </summary>
        public void fncRepeaterInitialPaging()
        {
            try
            {
                FloorPagination.CurrentPageIndex = pagenum;
                FloorPagination.PageSize = pagesize;
                FloorPagination.TotalCount = totalCount;
                FloorPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Sets pagenum before LoadInitialData so the query fetches the chosen page, then passes
        /// the total from that load back to the pager.
        /// </summary>
        protected void Floor_PaginationButtonClick(object sender, UserControls.PagingEventArgs e)
        {
            try
            {
                FloorPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                FloorPagination.TotalCount = totalCount;
                FloorPagination.PageSize = pagesize;
                FloorPagination.BindPager();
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
        /// Reloads ddlBlockName for the selected location, sent by its display text with the
        /// "LocationBlock" flag; with no rows the list is cleared and holds only a blank-valued
        /// "--No Blocks--" entry. Any exception, such as having no selected location, is discarded
        /// without a message.
        /// </summary>
        [WebMethod]
        protected void LoadLocationInBlock(object sender, EventArgs e)
        {

            try
            {

                DataSet dsBlock = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LocationBlock", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (dsBlock.Tables[0].Rows.Count > 0)
                {
                    ddlBlockName.DataSource = dsBlock.Tables[0];
                    ddlBlockName.DataValueField = "BlockCode";
                    ddlBlockName.DataTextField = "BlockName";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem("Select Blocks", ""));
                }
                else
                {
                    ddlBlockName.Items.Clear();
                    ddlBlockName.Items.Insert(0, new ListItem("--No Blocks--", ""));
                }

            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Works like LoadLocationInBlock but uses the "LoadLocation" flag, whose rows carry Id and
        /// Name columns, and adds no placeholder on success, so the first block is preselected;
        /// gridebind calls it after setting the location.
        /// </summary>
        [WebMethod]

        public  void LoadLocationInBlockbind()
        {

            try
            {

                DataSet dsBlock = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (dsBlock.Tables[0].Rows.Count > 0)
                {
                    ddlBlockName.DataSource = dsBlock.Tables[0];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                }
                else
                {
                    ddlBlockName.Items.Clear();
                    ddlBlockName.Items.Insert(0, new ListItem("--No Blocks--", ""));
                }

            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Delegates to LoadLocationInBlockbind, which catches its own exceptions.
        /// </summary>
        [WebMethod]
        public void LoadLocationInBlockbindOnEdit()
        {
            try
            {
                LoadLocationInBlockbind();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Binds gvFloor with the search text, then LoadInitialData binds it again and sets
        /// totalCount; the pager is rebuilt from pagenum, which is 0 in this request, so a search
        /// starts at the first page.
        /// </summary>
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet dsFloor = null;
            try
            {
                sSearch = txtSearch.Text;
                dsFloor = new DataSet();
                dsFloor = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("1", sSearch, pagenum, pagesize);
                gvFloor.DataSource = dsFloor.Tables[0];
                gvFloor.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                // Puts the caret back in the search box and selects its text on focus, so the next
                // search can be typed over it.
                txtSearch.Focus();
                txtSearch.Attributes.Add("onfocus", "this.select()");
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsFloor != null)
                {
                    dsFloor.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends the code, the name, and both the value and text of each dropdown, plus the user
        /// from Session; a missing UserName session entry makes ToString throw, and the catch shows
        /// and logs it. A false result reloads nothing and shows no message.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {



                bool bSave = BLL.Master.clsMasters.fncSaveFloorMaster(txtFloorCode.Text.Trim(), txtFloorName.Text.Trim(), ddlLocation.SelectedValue.Trim(),ddlLocation.SelectedItem.Text.Trim(), ddlBlockName.SelectedValue.Trim(),ddlBlockName.SelectedItem.Text.Trim(), Session["UserName"].ToString());
                if (bSave)
                {
                    LoadInitialData();

                    // The startup script runs ShowPopupMessageBox1 on the client after the
                    // response loads; its key "Popup" keeps a second registration under the same
                    // type and key from being added.
                    ScriptManager.RegisterStartupScript(Page, GetType(),
                     "Popup", "ShowPopupMessageBox1('Floor Details Saved Successfully');", true);
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Deletes the floor whose code is held in hdFloorCode, passing the "Delete" flag; on
        /// success the grid is reloaded and a popup is shown.
        /// </summary>
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sFlag = "Delete";
            try
            {
                bool bSave = BLL.Master.clsMasters.fncDeleteFloorMaster(sFlag, hdFloorCode.Value);
                if (bSave)
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, GetType(),
                      "script", "fncPopupMessageBox('Floor Details Deleted Successfully');", true);
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Redirects to the page itself as a fresh GET, so Page_Load runs its first-load path with
        /// an empty form; this overload ends the response at once.
        /// </summary>
        protected void btnsavenew_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Asset_Master/frmFloorMaster.aspx");
        }
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets the request finish normally instead of ending the response at
                // once; the browser still follows the redirect to a fresh copy of the page.
                Response.Redirect("~/Asset_Master/frmFloorMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
        }

        private static string JSONString = String.Empty;

    }
}
