/*
 * Serves the room master page: it lists rooms in a paged, searchable grid and edits one room
 * through a cascade of location, block and floor dropdowns. LoadInitialData fetches the grid page
 * and the location list in one call and records the total row count. fncRepeaterInitialPaging and
 * the pager handler pass that count on to the pager control, so LoadInitialData must run before
 * them. Choosing a location refills the block list, and choosing a block refills the floor list,
 * each by the selected item's text. gridebind fills the form from the key in hdEditKey, and save,
 * delete and redirect handlers complete the cycle.
 */
namespace AssetMobileApplication.Asset_Master
{
    using BLL.Master;
    using DataAccess.BAL;
    using DBAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using AssetMobileApplication.UserControls;

    public partial class frmRoomMaster : Page
    {
        string sSelect = "--Select--";
        private string sFormName = "frmRoomMaster";
        private string sSearch = "";
        /// <summary>
        /// A new page object serves each request, so these fields start fresh every time. pagenum
        /// is 0 unless the pager handler sets it, and totalCount stays 0 until LoadInitialData
        /// reads it.
        /// </summary>
        private int pagenum;
        private int totalCount;
        /// <summary>
        /// Rows requested per page. It is also the threshold LoadInitialData uses to decide whether
        /// the pager shows.
        /// </summary>
        private int pagesize = 10;
        private bool btrue = true;
        private bool bfalse = false;
        public object RoomPaging
        {
            get;
            private set;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET loads data. Postbacks rely on the state the controls kept from
            // this load, and the handlers reload whatever they change.
            if (!IsPostBack)
            {
               
                LoadInitialData();
                // Runs after LoadInitialData because it hands the pager the totalCount that call
                // just read.
                fncRepeaterInitialPaging();
                fncEnterKey();
            }
        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                sSearch = txtSearch.Text;
                // Mode "1" with the search text and page returns the grid rows in the first table,
                // each row carrying the overall match count in totcount, and the locations in the
                // second table.
                ds = clsAssetDetails.fncLoadInitialDataforRoomMaster("1",sSearch,pagenum,pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first row is read for the count. With no matches, totalCount
                        // stays at 0 and the pager is hidden below.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvRoom.DataSource = ds.Tables[0];
                    gvRoom.DataBind();
                }
                if (ds.Tables[1].Rows.Count > 0)
                {
                    ddlLocation.DataSource = ds.Tables[1];
                    ddlLocation.DataValueField = "LocationCode";
                    ddlLocation.DataTextField = "LocationName";
                    ddlLocation.DataBind();
                    // The placeholder at index 0 has an empty value, so a save made before
                    // choosing a location sends an empty location code.
                    ddlLocation.Items.Insert(0, new ListItem("Select Location", ""));
                    
                }               
                // The pager shows once the total reaches one page. With 10 rows per page, a
                // totcount of 10 shows it and a totcount of 9 hides it.
                if (pagesize <= totalCount) 
                {
                    RoomPagination.Visible = btrue;
                }
                else
                {
                    RoomPagination.Visible = bfalse;
                }
            }
           
            catch (Exception ex)
            {
                // Any failure, such as a missing second table, ends up here as a browser alert,
                // and the finally block still disposes the data.
                JSAlert.Show(ex.Message);
            }
            finally
            {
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
        public void fncRepeaterInitialPaging()
        {
            try
            {
              
                RoomPagination.CurrentPageIndex = pagenum;
                RoomPagination.PageSize = pagesize;
                RoomPagination.TotalCount = totalCount;
                RoomPagination.BindPager();
            }
            catch (Exception err)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, err);
            }
        }
       

        /// <summary>
        /// Postback handler for the location list: it refills the blocks by the chosen location's
        /// name, not its code. No rows give a single "--No Blocks--" item, and an exception, such
        /// as one from an empty location list, leaves the block list as it was.
        /// </summary>
        protected void LoadLocationInBlock(object sender, EventArgs e)
        {
            try
            {
              
                // Load Location in Block
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation",ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlBlockName.DataSource = ds.Tables[0];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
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
        /// Refills the floors from the chosen block's name in the same way. Changing only the
        /// location does not touch floors already loaded for an earlier block.
        /// </summary>
        protected void LoadBlockInfloor(object sender, EventArgs e)
        {
            try
            {

                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlockName.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlFloorName.DataSource = ds.Tables[0];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem("Select Floor", ""));
                }
                else
                {
                    ddlFloorName.Items.Clear();
                    ddlFloorName.Items.Insert(0, new ListItem("--No Floor--", ""));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This overload adds no "Select Floor" entry, so after binding the first floor is the
        /// selected item until gridebind selects the record's own.
        /// </summary>
        public void LoadBlockInfloor()
        {
            try
            {

                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlockName.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlFloorName.DataSource = ds.Tables[0];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                }
                else
                {
                    ddlFloorName.Items.Clear();
                    ddlFloorName.Items.Insert(0, new ListItem("--No Floor--", ""));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Like the floor overload, this adds no "Select Blocks" entry, leaving the first block
        /// selected until gridebind selects the record's own.
        /// </summary>
        public void LoadLocationInBlockbind()
        {
            try
            {

                // Load Location in Block
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlBlockName.DataSource = ds.Tables[0];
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
        /// Page method callable from client script that returns a location's blocks as Name/Id
        /// pairs without touching any control. No rows give an empty list, and pageNum and pageSize
        /// reach the fetch in the same page-then-size order as the other calls.
        /// </summary>
        [WebMethod]
        public static List<ListItem> LoadLocationInBlock(string location, int pageSize, int pageNum)
        {
            var result = new List<ListItem>();

            DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", location.Trim(), pageNum, pageSize);
            if (ds.Tables[0].Rows.Count > 0)
            {
               

                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    result.Add(new ListItem(dataRow["Name"].ToString(), dataRow["Id"].ToString()));
                }
             
            }
            return result;
        }


        /// <summary>
        /// Wires the client controlEnter handler on both boxes using the rendered ClientID, which
        /// can differ from the server ID inside naming containers. Both boxes pass txtRoomName's
        /// id.
        /// </summary>
        public void fncEnterKey()
        {
            txtRoomCode.Attributes.Add("onkeydown", "return controlEnter('" + txtRoomName.ClientID + "', event)");
            txtRoomName.Attributes.Add("onkeydown", "return controlEnter('" + txtRoomName.ClientID + "', event)");
        }

        [WebMethod]
        public void gridebind(object sender, EventArgs e)
        {
            DataSet ds = null;
            try
            {
                // "Edit" mode with the code from hdEditKey returns the record being edited. The
                // paging arguments are zero here because only its first row is read.
                ds = clsAssetDetails.fncLoadInitialDataforRoomMaster("Edit", hdEditKey.Value.Trim(), 0,0);
                if (ds.Tables.Count > 0)
                {
                    // Rows[0] throws when the key matches no record, and the catch turns that into
                    // an alert. The code box is made read-only so the edited room keeps its key.
                    txtRoomCode.Text = ds.Tables[0].Rows[0]["RoomCode"].ToString().Trim();
                    txtRoomCode.ReadOnly = true;
                    txtRoomName.Text = ds.Tables[0].Rows[0]["RoomName"].ToString().Trim();
                   
                    // Dropdowns are matched by the record's names. If a name is missing,
                    // FindByText gives null and IndexOf gives -1, which clears the selection so
                    // the list falls back to its first item.
                    ddlLocation.SelectedIndex = ddlLocation.Items.IndexOf(ddlLocation.Items.FindByText(ds.Tables[0].Rows[0]["LocationName"].ToString().Trim()));
                    // The order matters. Each dependent list is reloaded from the item just selected
                    // on its parent, so location, blocks, block, floors and floor must stay in
                    // this sequence.
                    LoadLocationInBlockbind();
                    ddlBlockName.SelectedIndex = ddlBlockName.Items.IndexOf(ddlBlockName.Items.FindByText(ds.Tables[0].Rows[0]["BlockName"].ToString().Trim()));
                    LoadBlockInfloor();
                    ddlFloorName.SelectedIndex = ddlFloorName.Items.IndexOf(ddlFloorName.Items.FindByText(ds.Tables[0].Rows[0]["FloorName"].ToString().Trim()));

                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
        }
      
        protected void Room_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
             
                // pagenum must be set before LoadInitialData, which sends it to the query.
                // TotalCount must be set after, because the count is only known once the page is
                // fetched.
                RoomPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                RoomPagination.TotalCount = totalCount;
                RoomPagination.PageSize = pagesize;
                RoomPagination.BindPager();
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
                // pagenum is 0 on this postback, so a search always starts at the first page of
                // matches.
                ds = clsAssetDetails.fncLoadInitialDataforRoomMaster("1", sSearch,pagenum,pagesize);
                gvRoom.DataSource = ds.Tables[0];
                gvRoom.DataBind();
                LoadInitialData();
                // The pager is rebuilt after LoadInitialData so it gets the new search's total.
                // The select-on-focus attribute lets the next search overwrite the old text.
                fncRepeaterInitialPaging();
                txtSearch.Focus();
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
                // Both the value and the text of each dropdown are sent, together with the user
                // name from session. If that session entry is missing, ToString throws and the
                // catch shows an alert, and a false result shows nothing.
                if (clsMasters.fncSaveRoomMaster(txtRoomCode.Text.Trim(), txtRoomName.Text.Trim(),
                    ddlLocation.SelectedValue.Trim(), ddlLocation.SelectedItem.Text.Trim(),
                    ddlBlockName.SelectedValue.Trim(),ddlBlockName.SelectedItem.Text.Trim(),
                    ddlFloorName.SelectedValue.Trim(), ddlFloorName.SelectedItem.Text.Trim(),
                   Session["UserName"].ToString()))
                {
                    // Only a successful save reloads the grid and shows the confirmation popup.
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "Popup", "ShowPopupMessageBox1('Room Details Saved Successfully');", true);

                }


            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }


        }
        protected void btnsavenew_Click(object sender, EventArgs e)
        {
            // The plain redirect ends the current response. The fresh GET then runs Page_Load's
            // first-load path and shows an empty form.
            Response.Redirect("~/Asset_Master/frmRoomMaster.aspx");
        }

        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string strMode = "Delete";
            try
            {
                // Deletes by hdRoomCode, a different hidden field from the hdEditKey that
                // gridebind loads from.
                if (clsMasters.fncDeleteRoomMaster(strMode,hdRoomCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Room Details Deleted Successfully');", true);

                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false lets this request finish instead of ending the response, so the
                // catch never sees the abort a plain redirect raises. The client then reloads the
                // page as a first GET.
                Response.Redirect("~/Asset_Master/frmRoomMaster.aspx",false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
