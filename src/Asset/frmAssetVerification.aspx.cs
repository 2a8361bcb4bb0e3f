/*
 * Verifies assets at one location for one task by scanning their codes. The location id, location
 * name and task come encrypted in the query string and are decoded on each request, with the id
 * and task also kept in session for the static GetAssetCode lookup. Each accepted scan is appended
 * to a DataTable held in view state and shown in the grid. When its row count equals the count of
 * still-unverified assets for that task and location, the save button text becomes "Save". Saving
 * hands the table to clsMasters.SaveAssetVerification, clears it and redirects to the task page
 * with an encrypted Completed or Partial status chosen by that text.
 */
using DataAccess.BAL;
using DBAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Services;
using System.Web.UI.WebControls;
using System.Web.UI;
using BLL.Master;
using DataAccess.DAL;

namespace AssetMobileApplication.Asset
{
    public partial class frmAssetVerification : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are rebuilt from the query string on every request, postbacks included;
        /// without those values iLocationId is 0 and sTask is null.
        /// </summary>
        public string sLocationName; public string sTask; public int iLocationId; public string sFormName = "frmAssetVerification";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["LocationId"] != null)
            {
                // URL-decoded before decryption; int.Parse throws if the decrypted text is not a
                // whole number.
                iLocationId = int.Parse(clsCommon.Decrypt(HttpUtility.UrlDecode(Request.QueryString["LocationId"])));
                // Session carries the id and task to GetAssetCode, a static method that cannot see
                // these fields.
                Session["VerificationLocationId"] = iLocationId;
            }
            if (Request.QueryString["LocationName"] != null)
            {
                sLocationName = clsCommon.Decrypt(HttpUtility.UrlDecode(Request.QueryString["LocationName"]));
            }
            if (Request.QueryString["Task"] != null)
            {
                sTask = clsCommon.Decrypt(HttpUtility.UrlDecode(Request.QueryString["Task"]));
                Session["VerificationTask"] = sTask;
            }
            if (!Page.IsPostBack)
            {
                // Binding an empty table once lets the grid render before any scan.
                DataTable dt = new DataTable();
                gvAssetDetails.DataSource = dt;
                gvAssetDetails.DataBind();
            }
        }
        private static string fncQuote(string value)
        {
            // Null becomes "" and each single quote is doubled, so A'1 becomes A''1 and stays one
            // quoted literal in both SQL text and DataTable.Select filters.
            return (value ?? "").Replace("'", "''");
        }
        protected void fncCheckDataForScanAssetCode()
        {
            DataTable dtdata = new DataTable();
            DataTable dt = new DataTable();
            try
            {
                // Only the row count of this task's and location's unverified assets is used.
                dt = clsDAL.GetDataFromDataTable("select AssetCode from tbl_M_Asset where Task='" + fncQuote(sTask) + "' and AssetVerification='N' and  LocationId="+ iLocationId+"");

                if (ViewState["ScanData"] != null)
                {
                    dtdata = (DataTable)ViewState["ScanData"];
                }
                // Equal counts mean the list holds as many rows as assets still pending, e.g. 4
                // and 4, or 0 and 0 before any scan. The "Save" text is what aftersave reads as
                // Completed, and nothing on this page sets it back.
                if (dtdata.Rows.Count == dt.Rows.Count)
                {
                    lnkSave.Text = "Save";
                }
            }
            catch(Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
        }
        protected void lnkAssetCodeScan_Click(object sender, EventArgs e)
        {
            DataTable dtVerification = new DataTable();
            DataTable dtTemp = new DataTable();
            int count = 0;
            int recno = 0;
            try
            {
                if(ViewState["ScanData"]!=null)
                {
                    // The scan list survives postbacks only in view state; before the first scan
                    // it is null and dtTemp stays an empty table without columns.
                    dtTemp = (DataTable)ViewState["ScanData"];
                }
                // Already verified codes are not found, so they fall into the Invalid Asset Code
                // branch.
                dtVerification = clsDAL.GetDataFromDataTable("select AssetCode,locationid,Task,Description from tbl_M_Asset where AssetVerification='N' and AssetCode='" + fncQuote(txtAssetCode.Text.Trim()) + "'");
                if (dtVerification.Rows.Count > 0)
                {
                    // Ids are compared as text; a code stored at another location is not added,
                    // and the client script fncUpdateLocationConfirmation runs instead.
                    if (dtVerification.Rows[0]["locationid"].ToString()==iLocationId.ToString())
                    {
                        // Only the stored task is trimmed; sTask is compared as decrypted.
                        if (dtVerification.Rows[0]["Task"].ToString().Trim() == sTask)
                        {
                            if (dtTemp.Rows.Count > 0)
                            {
                                // Any earlier row with this code makes the scan a duplicate, which
                                // is rejected.
                                foreach(DataRow row in dtTemp.Select("AssetCode ='" + fncQuote(txtAssetCode.Text.Trim()) + "'"))
                                {
                                    count =count+ 1;
                                }
                                if (count > 0)
                                {
                                    txtAssetCode.Text = "";
                                    txtAssetCode.Focus();
                                    JSAlert.Show("Asset Code Already Scanned");
                                }
                                else
                                {
                                    if (dtTemp.Columns.Count == 0)
                                    {
                                        dtTemp.Columns.Add("SNo", typeof(string));
                                        dtTemp.Columns.Add("AssetCode", typeof(string));
                                        dtTemp.Columns.Add("Description", typeof(string));
                                    }
                                    DataRow dtrow = dtTemp.NewRow();

                                    // One more than the rows listed, so with three rows the new
                                    // one is numbered "4".
                                    recno = dtTemp.Rows.Count +1 ;
                                    dtrow[0] = recno.ToString();
                                    dtrow[1] = dtVerification.Rows[0]["AssetCode"].ToString();
                                    dtrow[2] = dtVerification.Rows[0]["Description"].ToString();
                                    
                                    dtTemp.Rows.Add(dtrow);
                                    // Writing the table back keeps it for the next postback.
                                    ViewState["ScanData"] = dtTemp;
                                    gvAssetDetails.DataSource = dtTemp;
                                    gvAssetDetails.DataBind();
                                    txtAssetCode.Text = "";
                                    txtAssetCode.Focus();
                                    
                                }
                            }
                            else
                            {
                                // On the first scan the three columns are created here, and the
                                // first row gets number "1".
                                if (dtTemp.Columns.Count == 0)
                                {
                                    dtTemp.Columns.Add("SNo", typeof(string));
                                    dtTemp.Columns.Add("AssetCode", typeof(string));
                                    dtTemp.Columns.Add("Description", typeof(string));
                                }
                                DataRow dtrow = dtTemp.NewRow();

                                recno =dtTemp.Rows.Count + 1;
                                dtrow[0] = recno.ToString();
                                dtrow[1] = dtVerification.Rows[0]["AssetCode"].ToString();
                                dtrow[2] = dtVerification.Rows[0]["Description"].ToString();
                                dtTemp.Rows.Add(dtrow);
                                ViewState["ScanData"] = dtTemp;
                                gvAssetDetails.DataSource = dtTemp;
                                gvAssetDetails.DataBind();
                                txtAssetCode.Text = "";
                                txtAssetCode.Focus();
                            }
                        }
                        else
                        {
                            JSAlert.Show("Asset Code Does Not Belongs to Task..!!");
                        }
                    }
                    else
                    {
                        // The code stays in the box, where lnkUpdateLocation_Click reads it.
                        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncUpdateLocationConfirmation();", true);
                    }
                    // Runs for every found code, added or not, so the button text follows the
                    // list.
                    fncCheckDataForScanAssetCode();
                }
                else
                {
                    JSAlert.Show("Invalid Asset Code");
                    txtAssetCode.Focus();
                }
                
            }
            catch(Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
        }
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtVerification = new DataTable();
                if (ViewState["ScanData"] != null)
                {
                   
                    dtVerification = (DataTable)ViewState["ScanData"];
                    // On a false result the list stays in view state and nothing is shown.
                    if(clsMasters.SaveAssetVerification(sTask, iLocationId, dtVerification, Session["UserName"].ToString()))
                    {
                        aftersave();
                    }
                }
                else
                {
                    // Shown when no code has been accepted since the page opened.
                    JSAlert.Show("No data scanned");
                }
               
            }
            catch(Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public void aftersave()
        {
           
            DataTable dtcheckStatus = new DataTable();

            string Status = "";
            // The list and grid are cleared before redirecting; the status depends only on the
            // button text.
            this.ViewState["ScanData"] = null;
            gvAssetDetails.DataSource = dtcheckStatus;
            gvAssetDetails.DataBind();
            if (lnkSave.Text =="Save")
            {
                Status = "Completed";
                // Encrypted then URL-encoded, the reverse of how Page_Load reads its values.
                Status = HttpUtility.UrlEncode(clsCommon.Encrypt(Status));
                Response.Redirect("~/Asset/frmAssetTask.aspx?Status=" + Status);
            }
            else
            {
                Status = "Partial";
                Status = HttpUtility.UrlEncode(clsCommon.Encrypt(Status));
                Response.Redirect("~/Asset/frmAssetTask.aspx?Status=" + Status);
            }
        }
        protected void lnkUpdateLocation_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves the asset in the box to this page's location and task without adding it to
                // the scan list.
                if(clsDAL.ExecuteQuery("update tbl_M_Asset set LocationId ="+iLocationId +",task = '"+fncQuote(sTask)+"'Where AssetCode='"+ fncQuote(txtAssetCode.Text.Trim()) + "'"))
                {
                    JSAlert.Show("Asset Successfully Moved This Location");
                }

            }
            catch (Exception EX)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, EX);
            }
        }
        // The asset codes of the task and location this user opened last.
        [System.Web.Services.WebMethod(EnableSession = true)]
        public static string[] GetAssetCode(string prefix)
        {
            DataTable dtAssetCode = new DataTable();
            List<string> AssetCodes = new List<string>();
            try
            {
                // Missing session values become 0 and an empty string through Convert.
                dtAssetCode = clsMasters.fncGetAssetCode(prefix, Convert.ToInt32(HttpContext.Current.Session["VerificationLocationId"]), Convert.ToString(HttpContext.Current.Session["VerificationTask"]));
                for (int i = 0; i <= dtAssetCode.Rows.Count - 1; i++)
                {
                    AssetCodes.Add(string.Format("{0}", dtAssetCode.Rows[i]["AssetCode"].ToString()));
                }


            }
            catch (Exception ex)
            {
                // On failure the codes gathered so far, possibly none, are still returned.
                clsErrorLog.ErrIns.WriteLog("frmAssetVerification", MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                dtAssetCode.Dispose();
            }
            return AssetCodes.ToArray();

        }
    }
}
