/*
 * Drives a page where a user looks up an asset request by its id, views its rows in a grid, and
 * accepts or rejects it. The first GET loads the grid through LoadInitialData. An accept or reject
 * that saves, or that finds nothing loaded, reloads it the same way. The fetch button instead
 * loads rows for the typed id. Whichever table was bound last is kept in
 * ViewState["RequestDetails"], and the accept and reject handlers only save when that table has
 * rows. A successful accept also calls fncSendmail, which mails a table of requests still flagged
 * 'N' and then passes those rows to USP_SetAssetRequestMailed. Each handler catches its own
 * exceptions, shows the message through JSAlert and writes it to the error log.
 */
using System;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Threading;
using System.Web.UI.HtmlControls;

using System.IO;
using Newtonsoft.Json;
using System.Configuration;
using DataAccess.BAL;
using System.Web.Services;
using System.Data;
using AssetMobileApplication.BLL.Master;
using System.Net.Mail;
using System.Net;
using System.Reflection;
using System.Transactions;
using System.Security.Cryptography;













namespace AssetMobileApplication.Asset
{
    public partial class AssetRequestApproval : System.Web.UI.Page
    {
        #region FormLevelVariable
        /// <summary>
        /// Passed to the error log as the form name by every handler except the static web method,
        /// which cannot read instance fields and passes its own name instead.
        /// </summary>
        private string sFormName = "AssetRequestApproval";
       string sConn = ConfigurationSettings.AppSettings["ConnectionStringServer"];
        /// <summary>
        /// Holds the result of the last approval save; each accept or reject handler resets it to
        /// false first, so a save that throws leaves it false.
        /// </summary>
        bool bStatus;
        string sTimer = ConfigurationSettings.AppSettings["Timer"];
        /// <summary>
        /// Filled by fncSendmail with the rows still flagged 'N' and read only there;
        /// btnFetchRequestDetails declares its own local dt that hides this field.
        /// </summary>
        DataTable dt;
        #endregion
        #region Default
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this, so the grid and ViewState["RequestDetails"] still hold what the
            // previous request bound when the click handlers read them.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        #endregion
        #region FncMethod
        /// <summary>
        /// Binds an empty table first, then replaces it with the result of the GetAllRequestDetails
        /// query for the trimmed textbox text; after an accept or reject the textbox has already
        /// been cleared, so that query receives an empty string.
        /// </summary>
        private void LoadInitialData()
        {
            DataTable dtRequestDetails = new DataTable();
            try
            {
                 txtRequestId.Attributes.Remove("readonly");
                gvRequestDetails.DataSource = dtRequestDetails;
                gvRequestDetails.DataBind();
                ViewState["RequestDetails"] = dtRequestDetails;

                txtRequestId.Attributes.Remove("readonly");
                gvRequestDetails.DataSource = dtRequestDetails;
                gvRequestDetails.DataBind();
                ViewState["RequestAllDetails"] = dtRequestDetails;

                // Overwrites the empty table stored above, so after this method
                // ViewState["RequestDetails"] holds the query result and the accept and reject
                // checks see its row count.
                dtRequestDetails = BLL.Master.clsAssetDetails.fncGetRequestDetails("GetAllRequestDetails", txtRequestId.Text.Trim());
                gvRequestDetails.DataSource = dtRequestDetails;
                gvRequestDetails.DataBind();
                ViewState["RequestDetails"] = dtRequestDetails;
            }

            catch (Exception Ex)
            {
                // Errors are shown and logged, not rethrown; if the query throws, the grid stays
                // bound to the empty table from the first bind.
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }
        #endregion
        #region Events
        protected void btnFetchRequestDetails_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                // Uses the GetRequestDetails mode for the trimmed id, not the GetAllRequestDetails
                // mode used on load, and stores the result so the accept and reject row checks
                // test these rows.
                dt = BLL.Master.clsAssetDetails.fncGetRequestDetails("GetRequestDetails", txtRequestId.Text.Trim());
                gvRequestDetails.DataSource = dt;
                gvRequestDetails.DataBind();
                ViewState["RequestDetails"] = dt;
            }
            catch (Exception Ex)
            {
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }
        #endregion
        #region WebMethods
        /// <summary>
        /// Static page method callable from client script with the typed prefix; being static it
        /// cannot touch controls, fields or ViewState.
        /// </summary>
        [WebMethod]
        public static string[] GetRequesId(string prefix)
        {
            DataTable dtRequestIds = new DataTable();
            List<string> sdata = new List<string>();
            try
            {
                dtRequestIds = BLL.Master.clsAssetDetails.fncSearchRequestId("SearchRequestId", prefix);
                for (int i = 0; i <= dtRequestIds.Rows.Count - 1; i++)
                {
                    // Each entry is the trimmed RequestId written twice around a pipe, so an id R7
                    // becomes "R7|R7".
                    sdata.Add(string.Format("{0}", dtRequestIds.Rows[i]["RequestId"].ToString().Trim()) + "|" + string.Format("{0}", dtRequestIds.Rows[i]["RequestId"].ToString().Trim()));
                }
                // ToArray runs before the finally block disposes the table, so the returned array
                // does not depend on it.
                return sdata.ToArray();
            }
            catch (Exception Ex)
            {
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("GetRequesId", MethodBase.GetCurrentMethod().Name, Ex);

            }
            finally
            {
                if (dtRequestIds != null)
                {
                    dtRequestIds.Dispose();
                }
            }
            // Reached only after an exception; returns whatever ids were added before it, possibly
            // none.
            return sdata.ToArray();
        }

        #endregion
        #region Events
        /// <summary>
        /// The row check only tests that some table was loaded; the save itself is keyed on the
        /// current textbox text, trimmed.
        /// </summary>
        protected void lnkAccept_Click(object sender, EventArgs e)
        {
            bStatus = false;
            DataTable dtRequestDetails = new DataTable();
            try
            {
                dtRequestDetails = (DataTable)ViewState["RequestDetails"];
                if (dtRequestDetails != null && dtRequestDetails.Rows.Count > 0)
                {
                    // A false result skips the message, mail and reload, leaving the textbox and
                    // grid as they were.
                    bStatus = BLL.Master.clsAssetDetails.fncSaveAssetRequestApproval("Approval", txtRequestId.Text.Trim(), "Accepted");
                    if (bStatus == true)
                    {
                        // Clearing before LoadInitialData makes the reload query run with an empty
                        // id.
                        txtRequestId.Text = "";
                        JSAlert.Show("Asset Request Accepted Successfully..!");
                        // fncSendmail catches its own exceptions, so a failed mail still lets the
                        // reload below run.
                        fncSendmail();
                        LoadInitialData();
                    }
                }
                else
                {
                    // With nothing loaded, no save is attempted; the id is cleared and the grid
                    // reloaded.
                    txtRequestId.Text = "";
                    JSAlert.Show("There is no data for Approval..!");
                    LoadInitialData();
                }
            }

            catch (Exception Ex)
            {
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }

        /// <summary>
        /// Same flow as lnkAccept_Click with status Rejected, except that no mail is sent after a
        /// successful save.
        /// </summary>
        protected void lnkReject_Click(object sender, EventArgs e)
        {
            bStatus = false;
            DataTable dtRequestDetails = new DataTable();
            try
            {
                dtRequestDetails = (DataTable)ViewState["RequestDetails"];
                if (dtRequestDetails != null && dtRequestDetails.Rows.Count > 0)
                {
                    bStatus = BLL.Master.clsAssetDetails.fncSaveAssetRequestApproval("Approval", txtRequestId.Text.Trim(), "Rejected");
                    if (bStatus == true)
                    {
                        txtRequestId.Text = "";
                        JSAlert.Show("Asset Request Rejected..!");
                        LoadInitialData();
                    }
                }
                else
                {
                    txtRequestId.Text = "";
                    JSAlert.Show("There is no data for Approval..!");
                    LoadInitialData();
                }
            }

            catch (Exception Ex)
            {
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
               // Passing false skips Response.End, so no ThreadAbortException is raised and the
               // catch is not hit by the redirect itself; the page then loads as a fresh GET,
               // which clears the form.
               Response.Redirect("~/Asset/AssetRequestApproval.aspx",false );
               
            }
            catch (Exception Ex)
            {
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }

        /// <summary>
        /// Builds an HTML table of requests whose ApproveStatus is 'N', mails it using the SMTP
        /// settings in appSettings, and then sets the ApproveStatus of those requests to 'Y'.
        /// </summary>
        private void fncSendmail()
        {

            try
            {
                // Selects every request still flagged 'N', with no filter on the id just accepted,
                // so the mail covers all pending rows.
                dt = DataAccess.DAL.clsDAL.GetDataFromDataTable("select RequestId,AssetName,AssetBrand,RequestBy,RequestDepartment,RequestQty,RequestDate from tblAssetRequest where ApproveStatus='N'");

                // With no matching rows this loop body never runs, so no mail is sent and the
                // status procedure is not called.
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    string fromA = "";
                    string ToA = "";
                    string PasswordA = "";
                    string HostA = "";
                    string TitleA = "";
                    fromA = ConfigurationSettings.AppSettings["FromA"];
                    PasswordA = ConfigurationSettings.AppSettings["PasswordA"];
                    HostA = ConfigurationSettings.AppSettings["HostA"];
                    // A missing PortA key makes ToString throw and a non-numeric value makes
                    // Convert.ToInt32 throw; either lands in the catch before any mail is built.
                    int PortA = Convert.ToInt32(ConfigurationSettings.AppSettings["PortA"].ToString());
                    ToA = ConfigurationSettings.AppSettings["ToA"];
                    TitleA = ConfigurationSettings.AppSettings["TitleA"];

                    string sBody = "Your Requested Asset is Approved!  <br> <br> <br> ";
                    string sCellsBody = "<B>" + sBody + "</B> <br>";
                    string sData = "";


                    // sData is reassigned at the top of each pass and every pass builds the same
                    // table from all rows, so the markup left after the loop is one table.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        sData = "<table style='background-color :#ebfaeb' border ='1'>" + "<col width='100'>" + "<col width='200'>" + "<col width='100'>" + "<tr " + "style='background-color :#5cd65c'>";
                        //Header Row

                        //Column
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // Header cells come from the column names in select order, RequestId
                            // through RequestDate, seven in all.
                            sData = sData + "<TH style ='text-align:center;'><B>" + dt.Columns[j].ToString() + "</B></TH>";

                        }
                        sData = sData + "</tr>";
                        sData += "<tr>";
                        //Rows
                        for (int k1 = 0; k1 < dt.Rows.Count; k1++)
                        {
                            string Row = "";
                            for (int j = 0; j < dt.Columns.Count; j++)
                            {

                                Row = Row + "<TD style ='text-align:center;'> " + dt.Rows[k1][j].ToString() + " </TD>";
                            }
                            // For 2 rows and 7 columns this adds 14 TD cells spread over two rows
                            // after the header row.
                            sData = sData + Row + "</tr>" + " <br>" + "<tr>";

                        }

                    }
                    // The bold heading text comes first, followed by the table markup.
                    sCellsBody = sCellsBody + sData;

                    using (MemoryStream Ms = new MemoryStream())
                    {
                        byte[] PDFByte = Ms.ToArray();
                        Ms.Close();
                        using (MailMessage mm = new MailMessage(fromA, ToA))
                        {
                            // The subject is TitleA followed by today's date in parentheses,
                            // formatted as two-digit day, two-digit month and four-digit year.
                            mm.Subject = TitleA + "(" + DateTime.Today.ToString("dd-MM-yyyy") + ")";
                            mm.Body = sCellsBody;
                            mm.IsBodyHtml = true;

                            SmtpClient smtp = new SmtpClient();
                            smtp.Host = HostA;
                            // SSL is always on, and the sender address doubles as the SMTP user
                            // name with PasswordA as its password.
                            smtp.EnableSsl = true;
                            smtp.Port = PortA;
                            NetworkCredential NetworkCred = new NetworkCredential();
                            NetworkCred.UserName = fromA;
                            NetworkCred.Password = PasswordA;
                            smtp.Credentials = NetworkCred;
                            smtp.Send(mm);
                            mm.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                            // This runs only after Send returns. A failed send throws first,
                            // leaving ApproveStatus unchanged. The mail lists every row of dt,
                            // so just those are marked and no second mail is sent.
                            DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@Mode", "Approve"), new System.Data.SqlClient.SqlParameter("@Requests", dt) }, "USP_SetAssetRequestMailed");
                            // break leaves the outer k loop, disposing mm and Ms on the way out.
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // A mail or status-update error is reported and logged here instead of reaching
                // lnkAccept_Click, whose approval save has already succeeded by then.
                JSAlert.Show(Ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, Ex);

            }
        }
        #endregion
    }
}
