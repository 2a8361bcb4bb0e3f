/*
 * Runs the employee master page: a paged, searchable grid of employees plus a form with
 * department, location and a cascade of block, floor, room and cubical lists. LoadInitialData
 * fills the grid, totalCount and the department and location lists, and the pager methods then
 * copy totalCount into the pager. Handler loaders refill the next cascade level when a parent
 * changes. Their parameterless twins let gridebind walk the cascade top-down for an existing
 * record. Saving sends every list's selected value and an optional photo.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.IO;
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
    public partial class frmEmployeeMaster : System.Web.UI.Page
    {
        private string sFormName = "frmEmployeeMaster";
        private string sSearch = "";
        public object EmployeePaging { get; private set; }
        private int pagesize = 10;
        private bool btrue = true;
        /// <summary>
        /// pagenum is not kept across requests, so it is 0 on every postback except inside the
        /// pagination handler.
        /// </summary>
        private int pagenum;
        /// <summary>
        /// Filled from the totcount column of the first grid row. It stays 0 when there are no
        /// rows.
        /// </summary>
        private int totalCount;
        private bool bfalse = false;
        private string sSelect = "--Select--";

        protected void Page_Load(object sender, EventArgs e)
        {

            // Everything here runs only on the first request. Postbacks leave reloading to the
            // event handlers.
            if (!IsPostBack)
            {
                LoadInitialData();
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
                ds = clsAssetDetails.fncLoadInitialDataforEmployeeMaster("1", sSearch, pagenum, pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        // The first row alone carries the overall match count.
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);

                    }
                    gvEmployee.DataSource = ds.Tables[0];
                    gvEmployee.DataBind();
                }
                // Tables[1] and Tables[2] are read without checking Tables.Count, so the call must
                // return at least three tables. With fewer, the exception lands in the catch after
                // the grid is already bound.
                if (ds.Tables[1].Rows.Count > 0)
                {
                    ddlDepartment.DataSource = ds.Tables[1];
                    ddlDepartment.DataValueField = "DepartmentCode";
                    ddlDepartment.DataTextField = "DepartmentName";
                    ddlDepartment.DataBind();
                    // The placeholder carries an empty value, so saving without choosing a
                    // department sends an empty string.
                    ddlDepartment.Items.Insert(0, new ListItem("Select Department", ""));
                }
                if (ds.Tables[2].Rows.Count > 0)
                {
                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = "LocationCode";
                    ddlLocation.DataTextField = "LocationName";
                    ddlLocation.DataBind();
                    // The same empty-valued placeholder applies to location, which also feeds the
                    // block lookup below.
                    ddlLocation.Items.Insert(0, new ListItem("Select Location", ""));
                }
                // With pagesize 10, a total of exactly 10 shows the pager and a total of 9 hides
                // it.
                if (pagesize <= totalCount)
                {
                    EmployeeMasterPagination.Visible = btrue;
                }
                else
                {
                    EmployeeMasterPagination.Visible = bfalse;
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // Disposal runs after every DataBind in this method, so the bound controls have
                // already read their rows.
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
        /// Copies pagenum, pagesize and totalCount into the pager and redraws it. It depends on
        /// LoadInitialData having run first, and failures are only logged.
        /// </summary>
        public void fncRepeaterInitialPaging()
        {
            try
            {
                EmployeeMasterPagination.CurrentPageIndex = pagenum;
                EmployeeMasterPagination.PageSize = pagesize;
                EmployeeMasterPagination.TotalCount = totalCount;
                EmployeeMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void Employee_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // Sets pagenum before the load so the chosen page is queried. The pager is updated
                // afterwards, once totalCount has been refreshed.
                EmployeeMasterPagination.CurrentPageIndex = pagenum = (e.NewPageIndex);

                LoadInitialData();
                EmployeeMasterPagination.TotalCount = totalCount;
                EmployeeMasterPagination.PageSize = pagesize;
                EmployeeMasterPagination.BindPager();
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

                // The result is bound here and then bound again by LoadInitialData with identical
                // arguments. Because pagenum is 0 in this request, a search lands on the first
                // page.
                ds = clsAssetDetails.fncLoadInitialDataforEmployeeMaster("1", sSearch, pagenum, pagesize);
                gvEmployee.DataSource = ds.Tables[0];
                gvEmployee.DataBind();

                this.LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                // Selects the whole search term on focus so new typing replaces it.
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
        /// <summary>
        /// Handles a location change by looking up blocks with the "LoadLocation" operation, keyed
        /// by the location's display text rather than its value. Only ddlBlock is refilled; floor,
        /// room and cubical keep their items until their own parents change. Any exception is
        /// swallowed with no message and no log.
        /// </summary>
        protected void LoadLocationInBlock(Object sender, EventArgs e)
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ddlBlock.DataSource = ds.Tables[0];
                        ddlBlock.DataValueField = "Id";
                        ddlBlock.DataTextField = "Name";
                        ddlBlock.DataBind();
                        // Found rows get a leading placeholder with an empty value. No rows leave
                        // a single "--No Blocks--" entry, also with an empty value. Either way, an
                        // unchosen block reaches the save as an empty string.
                        ddlBlock.Items.Insert(0, new ListItem("Select Blocks", ""));

                    }
                    else
                    {
                        ddlBlock.Items.Clear();
                        ddlBlock.Items.Insert(0, new ListItem("--No Blocks--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Same pattern one level down: the "LoadFloor" operation, keyed by the selected block's
        /// text, refills ddlFloor only.
        /// </summary>
        protected void LoadBlockInfloor(Object sender, EventArgs e)
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlock.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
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
                        ddlFloor.Items.Clear();
                        ddlFloor.Items.Insert(0, new ListItem("--No Floor--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The last cascade level: the "LoadCubical" operation, keyed by the selected room's text,
        /// refills ddlCubical.
        /// </summary>
        protected void LoadRoomInCubical(Object sender, EventArgs e)
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadCubical", ddlRoom.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ddlCubical.DataSource = ds.Tables[0];
                        ddlCubical.DataValueField = "Id";
                        ddlCubical.DataTextField = "Name";
                        ddlCubical.DataBind();
                        ddlCubical.Items.Insert(0, new ListItem("Select Cubical", ""));
                    }
                    else
                    {
                        ddlCubical.Items.Clear();
                        ddlCubical.Items.Insert(0, new ListItem("--No Cubical--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The "LoadRoom" operation, keyed by the selected floor's text, refills ddlRoom only.
        /// </summary>
        protected void LoadfloorInRoom(Object sender, EventArgs e)
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadRoom", ddlFloor.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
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
                        ddlRoom.Items.Clear();
                        ddlRoom.Items.Insert(0, new ListItem("--No Room--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// These parameterless loaders serve the edit path. They add no leading "Select" item, so
        /// the first real entry is selected until gridebind selects the record's own.
        /// </summary>
        public void LoadfloorInRoom()
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadRoom", ddlFloor.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ddlRoom.DataSource = ds.Tables[0];
                        ddlRoom.DataValueField = "Id";
                        ddlRoom.DataTextField = "Name";
                        ddlRoom.DataBind();
                    }
                    else
                    {
                        // With no rooms, the list holds only "--No Room--", so gridebind's later
                        // FindByText for a real room name finds nothing.
                        ddlRoom.Items.Clear();
                        ddlRoom.Items.Insert(0, new ListItem("--No Room--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Reads ddlBlock.SelectedItem, so the block must already be selected when gridebind calls
        /// this.
        /// </summary>
        public void LoadBlockInfloor()
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadFloor", ddlBlock.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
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
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Reads ddlLocation.SelectedItem, so gridebind selects the location before calling this.
        /// If the stored location was not found, the drop-down falls back to its first item, and
        /// blocks are looked up by that item's text.
        /// </summary>
        public void LoadLocationInBlockbind()
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadLocation", ddlLocation.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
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
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// When the room list holds only "--No Room--", that text is what gets sent to the cubical
        /// lookup.
        /// </summary>
        public void LoadRoomInCubical()
        {
            try
            {
                DataSet ds = clsAssetDetails.fncLoadInitialDataforFloorMaster("LoadCubical", ddlRoom.SelectedItem.Text.Trim(), pagenum, pagesize);
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ddlCubical.DataSource = ds.Tables[0];
                        ddlCubical.DataValueField = "Id";
                        ddlCubical.DataTextField = "Name";
                        ddlCubical.DataBind();

                    }
                    else
                    {
                        ddlCubical.Items.Clear();
                        ddlCubical.Items.Insert(0, new ListItem("--No Cubical--", ""));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Each box's onkeydown passes the next field's ClientID to the client function
        /// controlEnter. The chain runs from employee code to first name, last name, designation
        /// and mail to contact number.
        /// </summary>
        public void fncEnterKey()
        {
            txtEmployeeCode.Attributes.Add("onkeydown", "return controlEnter('" + txtFirstName.ClientID + "', event)");
            txtFirstName.Attributes.Add("onkeydown", "return controlEnter('" + txtLastName.ClientID + "', event)");
            txtLastName.Attributes.Add("onkeydown", "return controlEnter('" + txtDesignation.ClientID + "', event)");
            txtDesignation.Attributes.Add("onkeydown", "return controlEnter('" + txtMailId.ClientID + "', event)");
            txtMailId.Attributes.Add("onkeydown", "return controlEnter('" + txtContactNo.ClientID + "', event)");
            txtContactNo.Attributes.Add("onkeydown", "return controlEnter('" + txtContactNo.ClientID + "', event)");
        }
        /// <summary>
        /// Fills the form for the record whose key is in hdEditKey. The code box becomes read-only
        /// so the key cannot change during an edit. The levels are handled strictly in order,
        /// because each loader reads SelectedItem.Text of the level above it.
        /// </summary>
        public void gridebind(Object sender, EventArgs e)
        {
            DataSet ds = null;
            try
            {
                // Calls the "Edit" operation with the trimmed key and zero paging arguments, then
                // reads only the first row of the first table.
                ds = clsAssetDetails.fncLoadInitialDataforEmployeeMaster("Edit", hdEditKey.Value.Trim(), 0, 0);

                // Only the table count is checked. An empty first table makes Rows[0] throw, and
                // the catch shows the message without logging it.
                if (ds.Tables.Count > 0)
                {
                    txtEmployeeCode.Text = ds.Tables[0].Rows[0]["EmployeeCode"].ToString().Trim();
                    txtEmployeeCode.ReadOnly = true;
                    txtFirstName.Text = ds.Tables[0].Rows[0]["FirstName"].ToString().Trim();
                    txtLastName.Text = ds.Tables[0].Rows[0]["LastName"].ToString().Trim();
                    // Lists are matched on trimmed display text. When no item has that text,
                    // FindByText returns null, IndexOf gives -1, and setting SelectedIndex to -1
                    // clears the selection.
                    ddlDepartment.SelectedIndex = ddlDepartment.Items.IndexOf(ddlDepartment.Items.FindByText(ds.Tables[0].Rows[0]["Department"].ToString().Trim()));
                    txtDesignation.Text = ds.Tables[0].Rows[0]["Designation"].ToString().Trim();
                    txtMailId.Text = ds.Tables[0].Rows[0]["Email"].ToString().Trim();
                    txtContactNo.Text = ds.Tables[0].Rows[0]["ContactNumber"].ToString().Trim();
                    txtLicenseNo.Text = ds.Tables[0].Rows[0]["LicenseNo"].ToString().Trim();
                    ddlLocation.SelectedIndex = ddlLocation.Items.IndexOf(ddlLocation.Items.FindByText(ds.Tables[0].Rows[0]["Location"].ToString().Trim()));
                    // Block items exist only after this reload, so the block FindByText on the
                    // next line must come after it, not before.
                    this.LoadLocationInBlockbind();
                    ddlBlock.SelectedIndex = ddlBlock.Items.IndexOf(ddlBlock.Items.FindByText(ds.Tables[0].Rows[0]["BlockName"].ToString().Trim()));
                    this.LoadBlockInfloor();
                    ddlFloor.SelectedIndex = ddlFloor.Items.IndexOf(ddlFloor.Items.FindByText(ds.Tables[0].Rows[0]["FloorName"].ToString().Trim()));
                    this.LoadfloorInRoom();
                    ddlRoom.SelectedIndex = ddlRoom.Items.IndexOf(ddlRoom.Items.FindByText(ds.Tables[0].Rows[0]["RoomNo"].ToString().Trim()));
                    this.LoadRoomInCubical();
                    ddlCubical.SelectedIndex = ddlCubical.Items.IndexOf(ddlCubical.Items.FindByText(ds.Tables[0].Rows[0]["CubicalNo"].ToString().Trim()));
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this failure is shown but not written to the error
                // log.
                JSAlert.Show(ex.Message);
            }
        }
        /// <summary>
        /// Sends the trimmed text fields, each drop-down's SelectedValue, the session user name,
        /// the photo bytes and the licence number in one call. The cascade lookups use display
        /// text, but the save receives the values.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            Byte[] imgBytes = null;
            string Designation = "";
            try
            {
                Designation = txtDesignation.Text.Trim();


                // The photo is read only when the designation is exactly "Driver", with case and
                // spacing after Trim mattering. For anyone else imgBytes stays null.
                if (Designation != "0" && Designation == "Driver")
                {
                    // HasFile is false when no file was chosen, so a driver without an uploaded
                    // photo also sends null.
                    if (fuimage.HasFile && fuimage.PostedFile != null)
                    {
                        HttpPostedFile postedFile = fuimage.PostedFile;

                        // The buffer is sized to the posted ContentLength and filled from the
                        // upload's input stream.
                        imgBytes = new Byte[postedFile.ContentLength];
                        postedFile.InputStream.Read(imgBytes, 0, postedFile.ContentLength);
                    }
                }

                // Placeholder and "--No ..." entries have empty values, so unset levels arrive as
                // empty strings. Session["UserName"] must exist, or ToString throws into the
                // catch.
                if (clsMasters.fncSaveEmployeeMaster(txtEmployeeCode.Text.Trim(), txtFirstName.Text.Trim(),
                    txtLastName.Text.Trim(), ddlDepartment.SelectedValue.Trim(), Designation,
                    txtMailId.Text.Trim(), txtContactNo.Text.Trim(), ddlLocation.SelectedValue.Trim(),
                    ddlBlock.SelectedValue.Trim(), ddlFloor.SelectedValue.Trim(),
                    ddlRoom.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), Session["UserName"].ToString(), imgBytes, txtLicenseNo.Text.Trim()))
                {
                    LoadInitialData();
                    // Registered through ScriptManager so the popup also runs after a partial
                    // postback. It uses a different client function and key than the delete
                    // message.
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Popup", "ShowPopupMessageBox1('Employee Details Saved Successfully');", true);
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
            // Redirecting to the page itself starts a fresh request, so Page_Load's first-request
            // path rebuilds an empty form. This Redirect overload also ends the current response.
            Response.Redirect("~/Asset_Master/frmEmployeeMaster.aspx");
        }
        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string sOperation = "Delete";
            try
            {
                // The key comes from the hidden field hdEmployeeCode, not from the code text box.
                if (clsMasters.fncDeleteEmployeeMaster(sOperation, hdEmployeeCode.Value))
                {
                    LoadInitialData();
                    System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Employee Details Deleted Successfully');", true);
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
                // Passing false lets the current request finish instead of ending the response at
                // once. The browser still follows the redirect to a fresh, empty form.
                Response.Redirect("~/Asset_Master/frmEmployeeMaster.aspx", false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
