/*
 * Runs an asset audit page. On first load it fills seven filter drop-downs from one multi-table
 * lookup result. The Load button then fetches either assigned or unassigned assets that match
 * those filters into a grid, and marks every row with Scan = "N". Save URL-decodes XML from a
 * hidden field, parses it into a DataTable and passes it, with the chosen method and the session
 * user, to the audit save. It then reruns Load to refresh the grid. Two static page methods answer
 * client script: one returns asset codes for a typed prefix, and one reassigns an asset to a new
 * location, department and employee.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AssetMobileApplication.BAL.Common;
using AssetMobileApplication.BAL.Administration;
using System.Web.Configuration;
using System.Reflection;
using AssetMobileApplication.DAL;
using DataAccess.BAL;
using DataAccess.DAL;
using DBAccess;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetAudit : System.Web.UI.Page
    {
        #region Intialization
        /// <summary>
        /// Text of the placeholder put at index 0 of every filter drop-down, with value "0"; any
        /// list left on it sends "0" to the data calls below.
        /// </summary>
        private string sSelect = "--Select--";
        /// <summary>
        /// Error-log entries from this page are filed under this string.
        /// </summary>
        private string sFormName = "frmAssetAudit";
        private bool bStatus;
        #endregion

        #region Page Events

        /// <summary>
        /// This event call when page loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists are filled only on the first GET; on postbacks rebinding would replace the
            // items and lose the user's filter selections.
            if (!IsPostBack)
            {
                
                // The lists must be filled before any Load, because the Load handlers read their
                // SelectedValue.
                LoadInitialData();
                // Focus is set only on the first load, not after postbacks.
                txtScanAsset.Focus();
               
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This Method Load Initial Data
        /// </summary>
        public void LoadInitialData()
        {
            // One call returns every lookup list as a table of a single DataSet; each drop-down
            // below reads its own table by fixed index.
            DataSet ds = new DataSet();
            DataTable dt = new DataTable(); try
            {
                // Binding an empty table first clears the grid, so it stays empty even if the
                // lookup call below throws.
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
                ds = AssetMobileApplication.BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                // The result must hold at least fourteen tables in this order: department at 0,
                // location at 2, employee at 5, then block, floor, room and cubical at 10 to 13.
                // If fewer come back, the first missing index throws, the catch logs it, and that
                // list and the ones after it stay unfilled.
                if (ds.Tables.Count > 0)
                {
                    //Load Location
                    ddlLocation.DataSource = ds.Tables[2];
                    // Id is the posted value and Name the shown text; every table below uses this
                    // pair except the employee table.
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    // The placeholder is inserted after DataBind, since binding replaces the whole
                    // item list and would drop it.
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Department
                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Employee
                    ddlEmployee.DataSource = ds.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    // Employee rows show EmpName instead of Name.
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Block
                    ddlBlockName.DataSource = ds.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Floor
                    ddlFloorName.DataSource = ds.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Room
                    ddlRoom.DataSource = ds.Tables[12];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));
                    //Load Cubical
                    ddlCubical.DataSource = ds.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the user sees no message, and the page renders with
                // whatever lists were bound before the failure.
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// This Event Integrate Method For Pull The Data Based On The Method.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The method list is locked once Load is pressed, and btnsave later reads this
                // same SelectedValue. It is unlocked again only in the else branch or when Cancel
                // reopens the page.
                ddlMethod.Enabled = false;
                //Assigned Asset
                if (ddlMethod.SelectedValue.Trim() == "Assigned")
                {
                    fncGetDataforAssetAudit();
                }
                //UnAssigned Asset
                else if (ddlMethod.SelectedValue.Trim() == "UnAssigned")
                {
                    fncGetDataforUnAssignedAssetAudit();
                }
                else
                {
                    ddlMethod.Enabled = true;
                    JSAlert.Show("Please Select Any Method");
                }
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// This Event Integrate Method For Pull The Data
        /// </summary>
        private void fncGetDataforAssetAudit()
        {
            // All seven filter values go as trimmed strings with action code "Load"; an unselected
            // list contributes "0".
            DataTable dt = new DataTable();
            dt = AssetMobileApplication.BLL.Master.clsAssetDetails.fncLoadDataforAssetAudit("Load", ddlDepartment.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim());
            // A null result and a result with no rows both take the else branch.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Adds a string column Scan and presets it to "N" on every row before binding. For
                // example, three returned assets all get Scan = "N".
                dt.Columns.Add("Scan", typeof(string));
                for(int i=0;i<dt.Rows.Count;i++)
                {
                    dt.Rows[i]["Scan"] = "N";
                }
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
            else
            {
                // After the alert, the null or empty result is still bound, so rows from an
                // earlier Load disappear.
                JSAlert.Show("There is no Asset in this location for Audit.");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }
        
        /// <summary>
        /// This Event Integrate Method For Pull The Data
        /// </summary>
        private void fncGetDataforUnAssignedAssetAudit()
        {
            // Same flow as fncGetDataforAssetAudit, except that the data call is the unassigned
            // search with action code "SearchUnAssigned".
            DataTable dt = new DataTable();
            dt = AssetMobileApplication.BLL.Master.clsAssetDetails.fncLoadDataforUnAssignedAssetAudit("SearchUnAssigned", ddlDepartment.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim());
            if (dt != null && dt.Rows.Count > 0)
            {
                dt.Columns.Add("Scan", typeof(string));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["Scan"] = "N";
                }
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
            else
            {
                JSAlert.Show("There is no Asset in this location for Audit.");
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }

        /// <summary>
        /// This Event Integrate Method For Pull The Asset Code
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] GetAssetCodeForAssetAudit(string prefix)
        {
            // This is a static page method with no page instance, so it reads no controls and
            // works only from the typed prefix.
            DataTable dt = new DataTable();
            List<string> assetCodes = new List<string>();
            try
            {
                dt = AssetMobileApplication.BLL.Master.clsAssetDetails.fncSearchAssetCodeForAssetAudit("SearchAssetCode", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // Each entry is the trimmed code twice, joined by '|'; for example, code A17
                    // gives "A17|A17".
                    assetCodes.Add(string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()));
                }
                // This return runs before the finally block, which then disposes dt; the array is
                // already built by then.
                return assetCodes.ToArray();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("GetAssetCodeForAssetAudit", MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
            // Reached only after an exception; it returns the codes gathered before the failure,
            // possibly none.
            return assetCodes.ToArray();
        }

        /// <summary>
        /// This Event Integrate Method For The Cancel Button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Redirects to this same page with endResponse false, so no ThreadAbortException
                // is raised. The new GET runs the first-load path again, resetting the filters,
                // the grid and the locked method list.
                Response.Redirect("~/AssetManagement/frmAssetAudit.aspx", false);

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void LinkSave_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This Event Integrate Method To Save The Audit.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnsave_Click(object sender, EventArgs e)
        {
            // Starts as an empty table, so when the hidden field is empty it is an empty table
            // that gets saved.
            DataTable dt = new DataTable();
            string uname = "";
            try
            {
                // The hidden field carries URL-encoded XML; decoding restores it before parsing.
                string xmlstrg = HttpUtility.UrlDecode(hdnXmlvalue.Value);
                if (xmlstrg != "")
                {
                    // Every '&' becomes a space before parsing. This removes any entity reference,
                    // so an '&' inside a value cannot make the XML ill-formed and throw.
                    xmlstrg = xmlstrg.Replace('&', ' ');
                    dt = fncXmlToDataTable(xmlstrg);
                }
                // If the session has no user name, ToString throws; the catch logs it, shows the
                // message, and nothing is saved.
                uname = HttpContext.Current.Session["UserName"].ToString().Trim();
                // Receives the parsed rows, the method chosen at Load and the user name, and
                // returns a table whose first row carries the new audit id.
                dt = AssetMobileApplication.BLL.Master.clsAssetDetails.fncSaveAssetAudit(dt, ddlMethod.SelectedValue, uname);
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is read; id 15, for example, gives the message "15
                    // Created Successfully".
                    string AuditId = dt.Rows[0]["AssetAuditId"].ToString();
                    txtmsg.Text = AuditId + "  Created Successfully";
                    txtmsg.Attributes.Add("style", "fore-color:#3f51b5; color: darkgreen");
                    // Calls the Load handler directly with null arguments, which it never reads,
                    // to refresh the grid for the same method and filters.
                    lnkLoad_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), MethodBase.GetCurrentMethod().Name, ex);
                JSAlert.Show(ex.Message);
            }
        }

        /// <summary>
        /// This Event Integrate Method To Convert Data To DataTable
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public DataTable fncXmlToDataTable(string xmlData)
        {
            // Parses the given XML text into a DataSet and returns its first table; btnsave is the
            // only caller shown.
            System.IO.StringReader theReader = new System.IO.StringReader(xmlData);

            DataSet theDataSet = new DataSet();
            System.Xml.XmlReaderSettings theSettings = new System.Xml.XmlReaderSettings();
            // DTDs are rejected and external resolution is turned off, so the posted XML cannot
            // pull in entities or outside resources. An inline schema is ignored: the columns are
            // inferred from the data, as text.
            theSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            theSettings.XmlResolver = null;
            using (System.Xml.XmlReader theXmlReader = System.Xml.XmlReader.Create(theReader, theSettings))
            {
                // With InferSchema, table and column names are taken from element names, so the
                // save call sees whatever element names the posted XML uses.
                theDataSet.ReadXml(theXmlReader, XmlReadMode.InferSchema);
            }
            // Only the first inferred table is returned; any further tables in the XML are
            // dropped.
            return theDataSet.Tables[0];
            
        }

        /// <summary>
        /// This Event Integrate Method To Move Asset To Another Location.
        /// </summary>
        /// <param name="AssetCode"></param>
        /// <param name="LocationId"></param>
        /// <param name="BlockId"></param>
        /// <param name="FloorId"></param>
        /// <param name="RoomId"></param>
        /// <param name="DepartmentId"></param>
        /// <param name="CubicalId"></param>
        /// <param name="EmployeeId"></param>
        /// <returns></returns>
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string fncMoveAssetLocation(string AssetCode, string LocationId,string BlockId, string FloorId, string RoomId, string DepartmentId, string CubicalId, string EmployeeId)
        {
            // Starts as "Fail" and becomes "Success" only when the assigning call returns true; a
            // false result or any exception returns "Fail".
            string sStatus = "Fail";
            string UserName = "";
            string UserId = "";
            string Description = "";
            string CurrentDate = "";
            string Attachments = "";
            string Method = "I";
            try
            {
                // The date is written as day, month and four-digit year. '/' in a custom format is
                // the current culture's date separator, so the text follows the server culture.
                CurrentDate = DateTime.Now.ToString("dd/MM/yyyy");
                // EnableSession on the attribute is what makes Session available here; without it
                // Session is null, this line throws, and the catch returns "Fail".
                UserName = HttpContext.Current.Session["UserName"].ToString().Trim();
                UserId = HttpContext.Current.Session["UserId"].ToString().Trim();
                Description = "Assigned by " + UserName + " from  Asset Audit";
                // Attachments is always empty and the date is today's; the location, department
                // and other ids pass through unchanged from the caller as strings.
                if (AssetMobileApplication.BLL.Master.clsAssetDetails.fncSaveAssetAssigning(Method, AssetCode, DepartmentId, EmployeeId, BlockId, FloorId, CubicalId, RoomId, CurrentDate, UserId, Description, LocationId, Attachments,UserName))
                {
                    sStatus = "Success";
                }
            }
            catch (Exception e)
            {
                JSAlert.Show(e.Message);
                clsErrorLog.ErrIns.WriteLog("fncMoveAssetLocation", MethodBase.GetCurrentMethod().Name, e);
            }
            return sStatus;
        }
        #endregion
    }
}
