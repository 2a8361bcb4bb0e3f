/*
 * Drives the delivery challan entry form. The first GET loads the next DC number and the
 * department and DC type lists, and two page methods serve asset autocomplete. Save checks an
 * optional .xlsx or .pdf attachment, stores it under DCEntryPath, and passes the header fields
 * plus the decoded hidden item data to fncSaveDC. After a successful save it reloads the initial
 * data, mails the pending DC entries and clears the inputs. Cancel and Clear redirect to the same
 * page so it loads fresh. Errors are logged through clsErrorLog, and most handlers also show the
 * message through JSAlert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using DataAccess.BAL;
using System.Configuration;
using ClosedXML.Excel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Web.UI.HtmlControls;
using System.Reflection;
using Newtonsoft.Json;
using System.Web.Services;

namespace AssetMobileApplication.DeliveryChallan
{
    public partial class frmDCEntry : System.Web.UI.Page
    {
        /// <summary>
        /// Result of the last fncSaveDC call; reset to false at the start of Save.
        /// </summary>
        private bool bStatus;
        private string sSelect = "--Select--";
        /// <summary>
        /// Log source name used by the instance handlers and fncSendMail.
        /// </summary>
        private string sFormName = "frmDCEntry";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET loads the data; postbacks keep the dropdown items and selections
            // from view state, and reloading would reset the selections before Save reads them.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            bStatus = false;
            DataSet dsResult = new DataSet();

            string filePath = string.Empty;
            string sXmlData = "";
            // Stays null unless the DC type is "Returnable", so other types send null rather than
            // whatever the return-date box holds.
            string sReturnDate = null;
            // Fixed at "0" and passed as the vendor argument; hdVendorId is not read here.
            string sVendorID = "0";
            string sUserName = "";

            try
            {
                // If the session has no UserName, ToString throws, the catch shows the message,
                // and nothing is saved.
                sUserName = Session["UserName"].ToString().Trim();
                // The hidden field holds URL-encoded text, e.g. "%3Citem%3E" decodes to "<item>",
                // before it goes to fncSaveDC as the item data.
                sXmlData = HttpUtility.UrlDecode(hidXmlData.Value);
                if (ddlDCType.SelectedValue.Trim() == "Returnable")
                {
                    sReturnDate = txtDCReturnDate.Text.Trim();
                }
               
                // GetFileName drops any client-side directory part, e.g. "C:\docs\dc.pdf" gives
                // "dc.pdf".
                var fileName = Path.GetFileName(FileUpload1.PostedFile.FileName);
                string fileExtension = Path.GetExtension(FileUpload1.PostedFile.FileName);

                string serverPath = ConfigurationManager.AppSettings["DCEntryPath"];

                if (FileUpload1.HasFile)
                {
                    // The extension check ignores case, so ".PDF" passes while ".xls" or ".docx"
                    // shows an alert and returns before anything is saved.
                    if (fileExtension.ToLowerInvariant() != ".xlsx" && fileExtension.ToLowerInvariant() != ".pdf")
                    {
                        JSAlert.Show("Xlsx,pdf Only Accepted!");
                        return;
                    }
                    // The stored name is the asset code text followed by the file name, e.g.
                    // "A100" + "dc.pdf" gives "A100dc.pdf"; if the asset code contains a path
                    // separator, GetFileName returns a shorter name and the upload is rejected.
                    string storedName = txtAssetCode.Text + fileName;
                    if (storedName != Path.GetFileName(storedName))
                    {
                        JSAlert.Show("Invalid file name.");
                        return;
                    }
                    // The server path is joined by plain concatenation, so DCEntryPath must end
                    // with a separator.
                    filePath = serverPath + storedName;
                    FileUpload1.SaveAs(filePath);
                }
                // Arguments are positional and must match fncSaveDC's parameter order; without an
                // upload, filePath stays an empty string.
                bStatus = AssetMobileApplication.BAL.clsDeliveryChallan.fncSaveDC(
                                                                                              txtDispatchNo.Text.Trim(),
                                                                                              txtDispatchDate.Text.Trim(),
                                                                                              txtTruckNo.Text.Trim(),
                                                                                              ddlDCType.SelectedValue.Trim(),
                                                                                              txtBillTo.Text.Trim(),
                                                                                              txtDeliveryAt.Text.Trim(),
                                                                                              sReturnDate,
                                                                                              ddlDepartment.SelectedValue.Trim(),
                                                                                              txtBillGSTNo.Text.Trim(),
                                                                                              txtDeliveryGSTNo.Text.Trim(),
                                                                   sVendorID,
                                                                                          txtElectronicReference.Text.Trim(),
                                                                   txtDCRemarks.Text.Trim(),
                                                                   "0",
                                                                   sXmlData,
                                                                   sUserName,
                                                                   txtDispatchBy.Text.Trim(),
                                                                   filePath
                                                                               );
                // LoadInitialData runs before the clear so that the next DC number is fetched;
                // fncClearAllTextBox does not touch txtDispatchNo, so the new number stays on
                // screen.
                if (bStatus == true)
                {
                    JSAlert.Show("DC Generated Successfully...!");

                    LoadInitialData();
                    fncSendMail();
                    fncClearAllTextBox();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
        }
        /// <summary>
        /// Each row becomes "AssetCode|AssetName|VendorId|UnitPrice" with trimmed parts, e.g.
        /// "A100|Drill|12|450.00"; no match or an error gives an empty array.
        /// </summary>
        [WebMethod]
        public static string[] GetAssetCodeForDCEntry(string prefix)
        {


            DataTable dt = new DataTable();
            List<string> assets = new List<string>();
            try
            {
                dt = AssetMobileApplication.BAL.clsDeliveryChallan.fncSearchAssetCodeForDCEntry("SearchAsset", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    assets.Add(string.Format("{0}|{1}|{2}|{3}", dt.Rows[i]["AssetCode"].ToString().Trim(), dt.Rows[i]["AssetName"].ToString().Trim(), dt.Rows[i]["VendorId"].ToString().Trim(), dt.Rows[i]["UnitPrice"].ToString().Trim()));
                   
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("GetAssetCodeForAssetAssigning", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
            }
            return assets.ToArray();

        }

        /// <summary>
        /// Same output format as the code search, but the rows come from the asset-name search; the
        /// BAL is passed the same "SearchAsset" action.
        /// </summary>
        [WebMethod]
        public static string[] GetAssetNameForDCEntry(string prefix)
        {

            DataTable dt = new DataTable();
            List<string> assets = new List<string>();
            try
            {
                dt = AssetMobileApplication.BAL.clsDeliveryChallan.fncSearchAssetNameForDCEntry("SearchAsset", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    assets.Add(string.Format("{0}|{1}|{2}|{3}", dt.Rows[i]["AssetCode"].ToString().Trim(), dt.Rows[i]["AssetName"].ToString().Trim(), dt.Rows[i]["VendorId"].ToString().Trim(), dt.Rows[i]["UnitPrice"].ToString().Trim()));

                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("GetAssetCodeForAssetAssigning", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
            }
            return assets.ToArray();

        }

        protected void lnkDCCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // endResponse is false, so the request is not aborted with ThreadAbortException;
                // the browser then makes a fresh GET, which reruns LoadInitialData and resets the
                // form.
                Response.Redirect("~/DeliveryChallan/frmDCEntry.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Expects the "Load" dataset in this order: table 0 with NextDCNo in its first row, table
        /// 1 with department Name values, and table 2 with DCType values.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsResult = new DataSet();
            DataTable dtResult = new DataTable();

            try
            {
                // The readonly attribute keeps the browser from editing the number, so its value
                // comes only from NextDCNo.
                txtDispatchNo.Attributes.Add("readonly", "readonly");
                txtDCReturnDate.Enabled = false;
                dsResult = AssetMobileApplication.BAL.clsDeliveryChallan.fncLoadInitialDataforDCEntry("Load");
                if (dsResult.Tables.Count > 0)
                {
                    // Only Tables.Count > 0 is checked; if there are fewer than three tables or
                    // table 0 has no rows, the exception is only logged, with no alert, and the
                    // form is left partly filled.
                    txtDispatchNo.Text = dsResult.Tables[0].Rows[0]["NextDCNo"].ToString().Trim();

                    ddlDepartment.DataSource = dsResult.Tables[1];
                    ddlDepartment.DataValueField = "Name";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    // The placeholder is inserted at index 0 after binding, so a selected value of
                    // "0" means nothing was chosen.
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlDCType.DataSource = dsResult.Tables[2];
                    ddlDCType.DataValueField = "DCType";
                    ddlDCType.DataTextField = "DCType";
                    ddlDCType.DataBind();
                    ddlDCType.Items.Insert(0, new ListItem(sSelect, "0"));
                }

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Both date boxes are reset to today in dd/MM/yyyy format rather than blanked;
        /// txtDispatchNo is left as it is.
        /// </summary>
        private void fncClearAllTextBox()
        {
            string sClear = "";
            string sToday = "";
            sToday = DateTime.Now.ToString("dd/MM/yyyy");

            txtDispatchDate.Text = sToday;
            txtDispatchBy.Text = sClear;
            txtDCReturnDate.Text = sToday;
            txtBillTo.Text = sClear;
            txtDeliveryAt.Text = sClear;
            txtTruckNo.Text = sClear;
            txtBillGSTNo.Text = sClear;
            txtDeliveryGSTNo.Text = sClear;
            txtRemarks.Text = sClear;
            txtAssetCode.Text = sClear;
            txtAssetName.Text = sClear;
            txtElectronicReference.Text = sClear;
            txtDCRemarks.Text = sClear;
         
            ddlDepartment.ClearSelection();
            ddlDCType.ClearSelection();
            // A string enumerates as its characters, so binding to "" replaces the department
            // items with none, placeholder included; ddlDCType keeps its items with only the
            // selection cleared.
            ddlDepartment.DataSource = "";
            ddlDepartment.DataBind();
        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/DeliveryChallan/frmDCEntry.aspx", false);
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Reads the rows of tblDCEntryMail with Mail='N' and Type='DC', builds an HTML table of
        /// them, sends it over SMTP with SSL using the Dc settings, and then marks those rows as
        /// mailed.
        /// </summary>
        void fncSendMail()
        {
            DataTable dtSend = new DataTable();

            try
            {
                // The selected column names become the header cells of the mail table.
                dtSend = DataAccess.DAL.clsDAL.GetDataFromDataTable("select DispatchNo,PartNo,PartName,HSNCode,Quantity,Value from tblDCEntryMail where Mail='N' and Type='DC' ");
                for (int i = 0; i < dtSend.Rows.Count; i++)
                {
                    string strFrom = "";
                    string strTo = "";
                    string strPwd = "";
                    string strHost = "";
                    string strSubject = "";

                    strFrom = ConfigurationSettings.AppSettings["FromDc"];
                    strPwd = ConfigurationSettings.AppSettings["PasswordDc"];
                    // Settings are read again for each row; PortDc must be present and parse as an
                    // Int32, or the conversion throws and the catch stops all mailing.
                    strHost = ConfigurationSettings.AppSettings["HostDc"];
                    /* Configured to send the Mail */
                    Int32 iPort = Convert.ToInt32(ConfigurationSettings.AppSettings["PortDc"].ToString());
                    strTo = ConfigurationSettings.AppSettings["ToDc"];
                    strSubject = ConfigurationSettings.AppSettings["TitleDc"];
             
                    string strInfo = "A user has Put DC Enry the following asset:  <br> <br> <br> ";


                    string strHead = "<B>" + strInfo + "</B> <br>" ;
                    string strBody = "";

                    {
                        // Each message lists every pending row in dtSend, not just row i: one
                        // header row of column names, then one table row per data row.
                        strBody = "<table style='background-color :#ebfaeb' border ='1'><col width='100'><col width='200'><col width='100'><tr style='background-color :#5cd65c'>";
                        for (int j = 0; j < dtSend.Columns.Count; j++)
                        {
                            strBody += "<TH style ='text-align:center;'><B>" + dtSend.Columns[j].ToString() + "</B></TH>";
                        }
                        strBody += "</tr><tr>";
                        for (int iRow = 0; iRow < dtSend.Rows.Count; iRow++)
                        {
                            string sRow = "";
                            for (int k = 0; k < dtSend.Columns.Count; k++)
                            {
                                sRow += "<TD style ='text-align:center;'> " + dtSend.Rows[iRow][k].ToString() + " </TD>";
                            }
                            strBody += sRow + "</tr> <br><tr>";
                        }
                        strBody += "</tr></table> <br> <br> Please check the availability of this asset and take appropriate action.";
                        strHead += strBody;
                    }
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        memoryStream.ToArray();
                        memoryStream.Close();
                        // The From address doubles as the SMTP user name, paired with PasswordDc.
                        using (System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage(strFrom, strTo)) // 2 PARAMETER IS AT LEAST REQUIRED ADDRESS FROM AND TO
                        {
                            DateTime today = DateTime.Today;

                            // Today's date is appended to the subject in parentheses in dd-MM-yyyy
                            // format.
                            mailMessage.Subject = strSubject + "(" + today.ToString("dd-MM-yyyy") + ")"; //SUB
                            mailMessage.Body = strHead; //BODY
                            mailMessage.IsBodyHtml = true;
                            System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                            smtpClient.Host = strHost;
                            smtpClient.EnableSsl = true;


                            System.Net.NetworkCredential networkCredential = new System.Net.NetworkCredential();
                            networkCredential.UserName = strFrom;
                            networkCredential.Password = strPwd;

                            smtpClient.Credentials = networkCredential; // NET CRED ASSIGNED HERE
                            smtpClient.Port = iPort;
                            smtpClient.Send(mailMessage);
                            mailMessage.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnSuccess;
                            // This runs only after Send returns, so a failed send leaves the rows
                            // at 'N' for the next save; dtSend then holds whatever the update call
                            // returns, and the loop bound is checked against that table.
                            dtSend = DataAccess.DAL.clsDAL.GetDataFromDataTable("update tblDCEntryMail set Mail='Y' where Mail='N' and Type='DC'");
                        } /* Done the necessary configuration*/
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including SMTP errors, is shown and logged; the DC itself has
                // already been saved by then.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }


}
