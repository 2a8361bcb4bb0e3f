/*
 * Runs the cubical master page, where each cubical is placed under a location, block, floor and
 * room chosen from four chained dropdowns. LoadInitialData binds the grid page and the location
 * list, and selecting in one dropdown calls fncLoadInitialDataforFloorMaster with the selected
 * text to fill the next level down. gridebind fills the form for one record by loading each level
 * and then selecting its value in order from location to room. hdCubicalId decides whether Save
 * reports an update or a new record, and it is cleared after a save or delete. Page fields such as
 * pagenum are rebuilt per request, and totalCount is valid only after a load in the same request.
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
using DataAccess.BAL;
using AssetMobileApplication.UserControls;
using DBAccess;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmCubicalMaster : System.Web.UI.Page
    {
        string sFormName = "frmCubicalMaster";
        /// <summary>
        /// Grid page index for the query and pager; it is 0 unless the pager event has just set it.
        /// </summary>
        int pagenum;
        /// <summary>
        /// Row total taken from the first grid row; it stays 0 on an empty result, which hides the
        /// pager.
        /// </summary>
        int totalCount;
        string sSearch = "";
        string sSelect = "--Select--";
        /// <summary>
        /// Page size for the grid query and the pager, also compared against totalCount to show or
        /// hide the pager.
        /// </summary>
        int pagesize = 10;
        bool btrue = true;
        bool bfalse = false;
        public object CubicalPaging { get; private set; }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                /*--------Initial Loading------------*/
                LoadInitialData();
                // The pager must be bound after LoadInitialData, since it reads the totalCount set
                // there.
                fncRepeaterInitialPaging();
                /*-------Enter Key Event Call---------*/
                fncEnterKey();

            }
        }
        /// <summary>
        /// Table 0 is the cubical grid page, with "totcount" on each row, and table 1 is the
        /// location list. Errors here are shown and logged.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            // The empty table created here is replaced by ds.Tables[0] once data arrives.
            DataTable dt = new DataTable();

            try
            {
                sSearch = txtSearch.Text;
                /*------------------Proc for Total Result-------------------*/
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforCubicalMaster("1", sSearch, pagenum,pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // With 31 matching cubicals, totalCount becomes 31 and pagesize 10 makes
                        // the pager visible.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvCubical.DataSource = ds.Tables[0];
                    gvCubical.DataBind();
                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    ddlLocation.DataSource = ds.Tables[1];
                    ddlLocation.DataValueField = "LocationCode";
                    ddlLocation.DataTextField = "LocationName";
                    ddlLocation.DataBind();
                    // The location placeholder has an empty value, so an unpicked location saves
                    // as "" with the text "Select Location".
                    ddlLocation.Items.Insert(0, new ListItem("Select Location", ""));
                }
                // The pager shows once at least one full page exists, as with 10 rows at pagesize
                // 10, and it is hidden for 9 rows.
                if (pagesize <= totalCount)
                {
                    CubicalMasterPagination.Visible = btrue;
                }
                else
                {
                    CubicalMasterPagination.Visible = bfalse;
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
                // dt and ds.Tables[0] are one object here, released after the grid has bound.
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
                // Loads the paging state into the pager control and calls BindPager; failures are
                // only logged.
                CubicalMasterPagination.CurrentPageIndex = pagenum;
                CubicalMasterPagination.PageSize = pagesize;
                CubicalMasterPagination.TotalCount = totalCount;
                CubicalMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*------------------ Pagination -------------------*/
        protected void CubicalMasterPagination_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // pagenum is set before the reload so the query fetches the chosen page, and the
                // pager's total is refreshed after it.
                CubicalMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                CubicalMasterPagination.TotalCount = totalCount;
                CubicalMasterPagination.PageSize = pagesize;
                CubicalMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
            }
        }
        /*-------------------Clear Function-------------------*/
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // A new GET clears all four dropdowns and the text boxes; false keeps the current
                // response from being ended with an exception.
                Response.Redirect("~/Asset_Master/frmCubicalMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /*-------------------Location In Block-----------------*/
        protected void LoadLocationInBlock(object sender, EventArgs e)
        {
            try
            {
                DataSet ds;
                // Blocks are looked up by the selected location's text, not its value, so the
                // lookup depends on the displayed name.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlBlock.DataSource = ds.Tables[0];
                    ddlBlock.DataValueField = "Id";
                    ddlBlock.DataTextField = "Name";
                    ddlBlock.DataBind();
                    // "Select Blocks" with an empty value goes first, so a block must be picked
                    // before floors load.
                    ddlBlock.Items.Insert(0, new ListItem("Select Blocks", ""));
                }
                else
                {
                    // With no blocks, the list is cleared and holds only "--No Blocks--" with an
                    // empty value.
                    ddlBlock.Items.Clear();
                    ddlBlock.Items.Insert(0, new ListItem("--No Blocks--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /*-------------------Block In FLoor-----------------*/
        protected void LoadBlockInfloor(object sender, EventArgs e)
        {
            try
            {
                DataSet ds;
                // Floors are fetched by the selected block's display text.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlock.SelectedItem.Text.Trim(), pagenum, pagesize);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlFloor.DataSource = ds.Tables[0];
                    ddlFloor.DataValueField = "Id";
                    ddlFloor.DataTextField = "Name";
                    ddlFloor.DataBind();
                    ddlFloor.Items.Insert(0, new ListItem("Select Floor", ""));
                }
                else
                {
                    // With no floors the list holds only "--No Floor--", whose empty value is what
                    // Save would send.
                    ddlFloor.Items.Clear();
                    ddlFloor.Items.Insert(0, new ListItem("--No Floor--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /*-------------------Load Floor In Room-----------------*/
        protected void LoadFloorInRoom(object sender, EventArgs e)
        {
            try
            {
                DataSet ds;
                // Rooms are fetched by the selected floor's display text.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadRoom", ddlFloor.SelectedItem.Text.Trim(), pagenum, pagesize);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlRoom.DataSource = ds.Tables[0];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem("Select Room", ""));
                }
                else
                {
                    // With no rooms, only "--No Room--" remains, with an empty value.
                    ddlRoom.Items.Clear();
                    ddlRoom.Items.Insert(0, new ListItem("--No Room--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// The edit-time room load adds no placeholder, so the first room stays selected until
        /// gridebind picks the record's own room.
        /// </summary>
        public void LoadFloorInRoom()
        {
            try
            {
                DataSet ds;
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadRoom", ddlFloor.SelectedItem.Text.Trim(), pagenum, pagesize);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlRoom.DataSource = ds.Tables[0];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                }
                else
                {
                    ddlRoom.Items.Clear();
                    ddlRoom.Items.Insert(0, new ListItem("--No Room--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// This is the edit-time form of the floor load. With no placeholder, the first floor
        /// becomes the selected item until the caller selects the record's own.
        /// </summary>
        public void LoadBlockInfloor()
        {
            //// Block In FLoor
            try
            {
                DataSet ds;
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlock.SelectedItem.Text.Trim(), pagenum, pagesize);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlFloor.DataSource = ds.Tables[0];
                    ddlFloor.DataValueField = "Id";
                    ddlFloor.DataTextField = "Name";
                    ddlFloor.DataBind();
                }
                else
                {
                    ddlFloor.Items.Clear();
                    ddlFloor.Items.Insert(0, new ListItem("--No Floor--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// The edit-time block load adds no placeholder, so the first block is selected after
        /// binding until gridebind selects the record's block by name.
        /// </summary>
        public void LoadLocationInBlockbind()
        {
            //// Location In Block
            try
            {
                DataSet ds;
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlBlock.DataSource = ds.Tables[0];
                    ddlBlock.DataValueField = "Id";
                    ddlBlock.DataTextField = "Name";
                    ddlBlock.DataBind();
                }
                else
                {
                    ddlBlock.Items.Clear();
                    ddlBlock.Items.Insert(0, new ListItem("--No Blocks--", ""));
                }
            }
            catch (Exception ex)
            {

            }
        }
        /*------------------------Enter Key Foucus-----------------*/
        public void fncEnterKey()
        {
            // Enter in the name box moves to remarks; the remarks box names itself as its target,
            // so Enter there keeps focus in place.
            txtCubicalName.Attributes.Add("onkeydown", "return controlEnter('" + txtRemarks.ClientID + "', event)");
            txtRemarks.Attributes.Add("onkeydown", "return controlEnter('" + txtRemarks.ClientID + "', event)");
        }
        /*------------------------Edit Grid-----------------*/
        public void gridebind(Object sender, EventArgs e)
        {
            DataSet ds= null;
            {
                try
                {

                    // Fetches the single record by the key in hdEditKey; paging arguments of 0 are
                    // passed because only one row is wanted.
                    ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforCubicalMaster("Edit", hdEditKey.Value.Trim(), 0, 0);
                    if (ds.Tables.Count > 0)
                    {
                        // Only row 0 is read; if the table has no rows this throws, and the catch
                        // shows the message.
                        txtCubicalName.Text = ds.Tables[0].Rows[0]["CubicalName"].ToString().Trim();
                        // The remarks box is filled from the "CubicalCode" column.
                        txtRemarks.Text = ds.Tables[0].Rows[0]["CubicalCode"].ToString().Trim();
                        // FindByText returns null when the name is not in the list, IndexOf then
                        // gives -1, and SelectedIndex -1 clears the selection.
                        ddlLocation.SelectedIndex = ddlLocation.Items.IndexOf(ddlLocation.Items.FindByText(ds.Tables[0].Rows[0]["LocationName"].ToString().Trim()));
                        // Each lower list has to be reloaded from the level just selected before
                        // its own value can be found, so the order is location, block, floor,
                        // room.
                        LoadLocationInBlockbind();
                        ddlBlock.SelectedIndex = ddlBlock.Items.IndexOf(ddlBlock.Items.FindByText(ds.Tables[0].Rows[0]["BlockName"].ToString().Trim()));
                        LoadBlockInfloor();
                        ddlFloor.SelectedIndex = ddlFloor.Items.IndexOf(ddlFloor.Items.FindByText(ds.Tables[0].Rows[0]["FloorName"].ToString().Trim()));
                        LoadFloorInRoom();
                        ddlRoom.SelectedIndex = ddlRoom.Items.IndexOf(ddlRoom.Items.FindByText(ds.Tables[0].Rows[0]["RoomName"].ToString().Trim()));
                        
                    }
                }
                catch (Exception ex)
                {
                    JSAlert.Show(ex.Message);
                }
            }
        }
        /*--------------------------Save Cubical Master--------------------------------------*/
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends each level's value and text, the name, the remarks and the session user;
                // placeholders contribute empty values, and a missing "UserName" session entry
                // throws into the catch.
                if (BLL.Master.clsMasters.fncSaveCubicalMaster(hdCubicalId.Value.Trim(), txtCubicalName.Text.Trim(), ddlRoom.SelectedValue.Trim(), ddlRoom.SelectedItem.Text.Trim(), ddlFloor.SelectedValue.Trim(), ddlFloor.SelectedItem.Text.Trim(), ddlBlock.SelectedValue.Trim(), ddlBlock.SelectedItem.Text.Trim(), ddlLocation.SelectedValue.Trim(), ddlLocation.SelectedItem.Text.Trim(), txtRemarks.Text.Trim(), Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    // A non-empty hdCubicalId means an existing record was saved, so the message
                    // says Updated; an empty one means Saved.
                    if (hdCubicalId.Value.Trim() != "")
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Popup", "ShowPopupMessageBox1('Cubical Details Updated Successfully');", true);
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Popup", "ShowPopupMessageBox1('Cubical Details Saved Successfully');", true);
                    }
                    // Clearing the id makes the next Save count as a new record.
                    hdCubicalId.Value = null;
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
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
                // Binds the filtered grid; the LoadInitialData call below runs the same query
                // again and is what sets totalCount for the pager bind.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforCubicalMaster("1", sSearch, pagenum, pagesize);
                gvCubical.DataSource = ds.Tables[0];
                gvCubical.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Selects the search text on focus so the next search can overwrite it.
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
        protected void btnsavenew_Click(object sender, EventArgs e)
        {
            // Reloads the page as a new GET without passing false, so the current response ends at
            // this call.
            Response.Redirect("~/Asset_Master/frmCubicalMaster.aspx");
        }
        /*------------------------DELETE Cublical Master---------------------*/
        protected void lnkDelete_Click(object sender, EventArgs e)
        {

            string sOperation = "Delete";
            try
            {
                // Deletes the cubical whose id is in hdCubicalId; that field must hold the row's
                // id before this posts back.
                if (BLL.Master.clsMasters.fncDeleteCubicalMaster(sOperation, hdCubicalId.Value))
                {
                    // Emptied after deletion so a following Save is reported as a new record
                    // rather than an update.
                    hdCubicalId.Value = "";

                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Cubical Details Deleted Successfully');", true);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
