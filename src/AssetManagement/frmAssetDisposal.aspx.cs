/*
 * Lets a user look up one asset by code, see its details and record its disposal with a date,
 * price, remarks, disposing user and an optional PDF or XLSX attachment. Fetch fills read-only
 * text boxes from the asset record and disables Save when the asset is already disposed. Save
 * first checks that the built attachment path stays inside the configured disposal folder, stores
 * the upload there, and then calls the disposal save. On success it mails a table of every
 * disposal still marked unsent and resets the form. A static page method supplies asset codes for
 * prefix search.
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
using System.Configuration;
using DBAccess;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetDisposal : System.Web.UI.Page
    {
        #region Intialization
        private string sSelect = "--Select--";
        /// <summary>
        /// Error-log entries from this page are filed under this string.
        /// </summary>
        private string sFormName = "frmAssetAssign";
        /// <summary>
        /// Both values are read from appSettings each time the page object is created, which
        /// happens on every request.
        /// </summary>
        private string sConn = System.Configuration.ConfigurationSettings.AppSettings["ConnectionStringServer"];
        private string sTimer = System.Configuration.ConfigurationSettings.AppSettings["Timer"];
        private bool bStatus;
        /// <summary>
        /// Page-level table used only by fncSendmail; the local dt declared in other methods hides
        /// it.
        /// </summary>
        DataTable dt;
        #endregion

        #region Page Events

        /// <summary>
        /// This event call when page loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET; postbacks keep the list items and the text already
            // entered.
            if (!IsPostBack)
            {
                LoadInitialData();
               
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// This Event Integrate Method To Pull Asset Details By Asset Code.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnFetchAssetDetails_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                // Looks the asset up by the trimmed code with action "GetData"; only the first
                // returned row is used.
                dt = AssetMobileApplication.BAL.clsAssetManagement.fncGetAssetDetails("GetData", txtAssetCode.Text.Trim());
                if (dt.Rows.Count > 0)
                {
                    // The status text is compared exactly, after trimming, against "Disposed".
                    if (dt.Rows[0]["AssetStatus"].ToString().Trim() == "Disposed")
                    {
                        JSAlert.Show("This Asset is Already Disposed....");
                        // Disabling Save stops this page from recording a second disposal of the
                        // asset; the detail boxes are left as they were.
                        lnkSave.Enabled = false;
                    }
                    else
                    {
                        // Save is re-enabled here, since an earlier fetch of a disposed asset may
                        // have turned it off.
                        lnkSave.Enabled = true;
                        txtAssetName.Text = dt.Rows[0]["Description"].ToString();
                        txtBrand.Text = dt.Rows[0]["Brand"].ToString();
                        txtCategory.Text = dt.Rows[0]["Category"].ToString();
                        txtEmployee.Text = dt.Rows[0]["Employee"].ToString();
                        txtDepartment.Text = dt.Rows[0]["Department"].ToString();
                        txtModel.Text = dt.Rows[0]["Model"].ToString();
                        txtSerial.Text = dt.Rows[0]["SerialNo"].ToString();
                        txtVendor.Text = dt.Rows[0]["VendorName"].ToString();
                        txtSubCategory.Text = dt.Rows[0]["SubCategory"].ToString();
                        txtClass.Text = dt.Rows[0]["Class"].ToString();
                        txtDateAcquired.Text = dt.Rows[0]["DateAcquired"].ToString();
                        txtStatus.Text = dt.Rows[0]["AssetStatus"].ToString();
                        // Marks the filled boxes, the code included, read-only in the browser so
                        // the details shown stay tied to the fetched code.
                        fncAddReadonlyProperty();
                    }
                }
                else
                {
                    // An unknown code empties the box and returns the cursor to it for a new
                    // entry.
                    txtAssetCode.Text = "";
                    txtAssetCode.Focus();
                    JSAlert.Show("Invalid Asset Code...!");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This Method Load Initial Data
        /// </summary>
        private void LoadInitialData()
        {
            DataTable dt = new DataTable();
            try
            {
                // Clears and unlocks the asset boxes first, so after a save the form is ready for
                // the next code; disposal date, price and the Disposed By choice are not reset
                // here.
                fncClearAllTextBox();
                // Action "Load" returns the users offered as Disposed By, with Id as value and
                // UserName as text.
                dt = AssetMobileApplication.BAL.clsAssetManagement.fncLoadDataforAssetDisposal("Load");
                // With no rows, the list is not rebound and keeps the items it already had.
                if (dt.Rows.Count > 0)
                {
                    ddlDisposedBy.DataSource = dt;
                    ddlDisposedBy.DataValueField = "Id";
                    ddlDisposedBy.DataTextField = "UserName";
                    ddlDisposedBy.DataBind();
                    ddlDisposedBy.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// This Event Integrate Method To Save The Asset Disposal
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            // Stays empty when no file is posted, and the save call then receives an empty
            // attachment path.
            String Attachments = System.String.Empty;
            bStatus = false;
            try
            {
                
                // The file name and extension are read even when no file is posted; FileName is
                // empty then.
                String filename = System.IO.Path.GetFileName(FileUpload1.FileName);
                
                // Lowercased so that ".PDF" and ".pdf" pass the same check.
                string sfileext = System.IO.Path.GetExtension(FileUpload1.FileName).ToLowerInvariant();
                
                // Folder prefix for stored attachments, read from appSettings on each save.
                String locationPath = System.Configuration.ConfigurationManager.AppSettings["DisposalPath"];
                
                if (FileUpload1.HasFile)
                {
                    // Only these two extensions pass; anything else returns before the save, so no
                    // disposal is recorded.
                    if (sfileext != ".pdf" && sfileext != ".xlsx")
                    {
                        JSAlert.Show("Xlsx,pdf Only Accepted!");
                        return;
                    }
                    // The path is built by plain concatenation: folder, asset code, then file
                    // name, with no separator between code and name. For example, folder C:\Disp\,
                    // code A17 and file bill.pdf give C:\Disp\A17bill.pdf.
                    Attachments = locationPath + txtAssetCode.Text + filename;
                    // Because the asset code is part of the path, a code that leads out of the
                    // folder, for example one containing "..\", fails this check, and the alert
                    // points at the asset code.
                    if (!fncIsInsideFolder(locationPath, Attachments))
                    {
                        JSAlert.Show("Invalid Asset Code...!");
                        return;
                    }
                    // The file is written before the database call, so it is already on disk
                    // whatever the save returns.
                    FileUpload1.SaveAs(Attachments);
                }

                // Text inputs are trimmed; "0" is passed when no Disposed By user was chosen, and
                // a missing session user name makes ToString throw into the catch.
                bStatus = AssetMobileApplication.BAL.clsAssetManagement.fncSaveAssetDisposal(txtAssetCode.Text.Trim(), txtDisposalDate.Text.Trim(), ddlDisposedBy.SelectedValue.Trim(), txtDisposalPrice.Text.Trim(), txtRemarks.Text.Trim(), Session["UserName"].ToString().Trim(), Attachments);
                if (bStatus)
                {
                    JSAlert.Show("Asset Dispossed..!");
                    // Mail is sent only after a successful save; a mail failure is caught inside
                    // fncSendmail and does not undo the disposal.
                    fncSendmail();
                    // Reloading clears and unlocks the asset fields for the next entry.
                    LoadInitialData();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Checks that a file path resolves inside the folder of the configured base path.
        /// </summary>
        private static bool fncIsInsideFolder(string basePath, string path)
        {
            // Appending "_" before taking the directory makes a trailing separator matter:
            // "C:\Disp\" yields folder C:\Disp, while "C:\Disp" without it yields C:\, so Disp
            // acts as a file-name prefix.
            string baseDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath((basePath ?? "") + "_"));
            // The separator is added back so that C:\Disp cannot also match a sibling folder such
            // as C:\Disposal.
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += System.IO.Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves ".." segments, so the test runs against the real target
            // location.
            string fullPath = System.IO.Path.GetFullPath(path);
            // Case is ignored when comparing, as Windows paths are case-insensitive.
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

       /// <summary>
       /// This Event Integrate Method For The Mail.
       /// </summary>
        private void fncSendmail()
        {
            try
            {
                // Pending disposals are rows with EmailStatus 'N', joined to the user table for
                // the disposing user's name; the six selected columns become the mail table's
                // columns in this order.
                dt = clsDAL.GetDataFromDataTable("select AssetCode,Name,b.UserName as DisposedBy ,DisposedDate,DisposedPrice,Description as Remarks from  tbl_T_AssetDisposal a inner join tbl_M_User b on a.DisposedBy=b.Id where EmailStatus='N'");

                // The outer loop runs once per pending row, and each pass builds and sends a mail
                // that covers every pending row. After the update, dt holds that call's result,
                // and the next bound check reads its row count.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    string MailFrom = "";
                    string MailTo = "";
                    string sPassword = "";
                    string sHost = "";
                    // Sender, password, host, port, recipient and subject all come from
                    // appSettings; a missing or non-numeric PortD throws, and the catch logs it
                    // before anything is sent.
                    MailFrom = ConfigurationSettings.AppSettings["FromD"];
                    sPassword = ConfigurationSettings.AppSettings["PasswordD"];
                    sHost = ConfigurationSettings.AppSettings["HostD"];
                    int iPort = Convert.ToInt32(ConfigurationSettings.AppSettings["PortD"].ToString());
                    MailTo = ConfigurationSettings.AppSettings["ToD"];
                    string sSubject = ConfigurationSettings.AppSettings["TitleD"];
                    string Body;
                    string sMessage = "A user has Disposed the following asset:  <br> <br> <br> ";
                    Body = "<B>" + sMessage + "</B> <br>";
                    string strTable = "";

                    // Each pass restarts strTable, so only the text built in the last pass is
                    // kept.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The header row is built from the column names, in query order.
                        strTable = "<table style='background-color :#ebfaeb' border ='1'><col width='100'><col width='200'><col width='100'><tr style='background-color :#5cd65c'>";
                        for (int k = 0; k < dt.Columns.Count; k++)
                        {
                            strTable = strTable + "<TH style ='text-align:center;'><B>" + dt.Columns[k].ToString() + "</B></TH>";
                        }
                        strTable += "</tr><tr>";
                        for (int l = 0; l < dt.Rows.Count; l++)
                        {
                            string Row = "";
                            for (int k = 0; k < dt.Columns.Count; k++)
                            {
                                Row = Row + "<TD style ='text-align:center;'> " + dt.Rows[l][k].ToString() + " </TD>";
                            }
                            // Each data row is closed and followed by a <br> and a new <tr>
                            // opening.
                            strTable = strTable + Row + "</tr> <br><tr>";
                        }
                    }
                    // The table already lists every row, so it goes into the body once.
                    Body += strTable;
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        ms.ToArray();
                        ms.Close();
                        using (System.Net.Mail.MailMessage mm = new System.Net.Mail.MailMessage(MailFrom, MailTo))
                        {
                            DateTime today = DateTime.Today;
                            // The subject gets today's date appended in parentheses, as
                            // day-month-year with hyphens.
                            mm.Subject = sSubject + "(" + today.ToString("dd-MM-yyyy") + ")";
                            mm.Body = Body;

                            mm.IsBodyHtml = true;
                            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                            smtp.Host = sHost;
                            // SSL is always on, and the sender address is also used as the SMTP
                            // user name.
                            smtp.EnableSsl = true;
                            System.Net.NetworkCredential NetworkCred = new System.Net.NetworkCredential();
                            NetworkCred.UserName = MailFrom;
                            NetworkCred.Password = sPassword;
                            smtp.UseDefaultCredentials = false;
                            smtp.Credentials = NetworkCred;
                            smtp.Port = iPort;
                            // If Send throws, the update below is skipped, so the rows stay 'N'
                            // and are listed again in the next disposal's mail.
                            smtp.Send(mm);
                            mm.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnSuccess;
                            // The update has no WHERE clause, so it marks every disposal row as
                            // mailed, not only the rows just listed.
                            dt = clsDAL.GetDataFromDataTable("update tbl_T_AssetDisposal set EmailStatus='Y'");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// This Event Integrate Method For Pull The Asset Code.
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static string[] SearchAssetCodeForAssetDisposal(string prefix)
        {
            // This is a static page method, so it has no page instance and works only from the
            // typed prefix.
            DataTable dt = new DataTable();
            List<string> assetCodes = new List<string>();
            try
            {
                dt = AssetMobileApplication.BAL.clsAssetManagement.fncSearchAssetCodeForAssetDisposal("SearchAssetCode", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                     // Each entry is the trimmed code twice, joined by '|'; for example, code A17
                     // gives "A17|A17".
                     assetCodes.Add(string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()));
                }
                return assetCodes.ToArray();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                // Logged under this fixed label, since a static method cannot read the instance
                // field sFormName.
                clsErrorLog.ErrIns.WriteLog("frmAssetAssign", MethodBase.GetCurrentMethod().Name, ex);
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
        /// This Event Integrate Method For Clearing All Fields.
        /// </summary>
        private void fncClearAllTextBox()
        {
            // Resets the asset lookup boxes and remarks, then removes the readonly attribute so
            // the code box accepts typing again.
            string sClear = "";
            txtAssetCode.Text = sClear;
            txtAssetName.Text = sClear;
            txtBrand.Text = sClear;
            txtCategory.Text = sClear;
            txtDepartment.Text = sClear;
            txtEmployee.Text = sClear;
            txtModel.Text = sClear;
            txtSerial.Text = sClear;
            txtVendor.Text = sClear;
            txtSubCategory.Text = sClear;
            txtClass.Text = sClear;
            txtDateAcquired.Text = sClear;
            txtStatus.Text = sClear;
            txtRemarks.Text = sClear;
            fncRemoveReadonlyProperty();
        }
        /// <summary>
        /// This Event Integrate Method For Remove Readonly.
        /// </summary>
        private void fncRemoveReadonlyProperty()
        {
            // Removes the HTML readonly attribute that fncAddReadonlyProperty adds to the same
            // thirteen boxes.
            txtAssetCode.Attributes.Remove("readonly");
            txtAssetName.Attributes.Remove("readonly");
            txtBrand.Attributes.Remove("readonly");
            txtCategory.Attributes.Remove("readonly");
            txtDepartment.Attributes.Remove("readonly");
            txtEmployee.Attributes.Remove("readonly");
            txtModel.Attributes.Remove("readonly");
            txtSerial.Attributes.Remove("readonly");
            txtVendor.Attributes.Remove("readonly");
            txtSubCategory.Attributes.Remove("readonly");
            txtClass.Attributes.Remove("readonly");
            txtDateAcquired.Attributes.Remove("readonly");
            txtStatus.Attributes.Remove("readonly");
        }

        /// <summary>
        /// This Event Integrate Method For ADD Readonly.
        /// </summary>
        private void fncAddReadonlyProperty()
        {
            // Adds readonly as a rendered HTML attribute: it blocks typing in the browser but
            // leaves the TextBox ReadOnly property unchanged, and readonly inputs are still posted
            // back.
            txtAssetCode.Attributes.Add("readonly", "readonly");
            txtAssetName.Attributes.Add("readonly", "readonly");
            txtBrand.Attributes.Add("readonly", "readonly");
            txtCategory.Attributes.Add("readonly", "readonly");
            txtDepartment.Attributes.Add("readonly", "readonly");
            txtEmployee.Attributes.Add("readonly", "readonly");
            txtModel.Attributes.Add("readonly", "readonly");
            txtSerial.Attributes.Add("readonly", "readonly");
            txtVendor.Attributes.Add("readonly", "readonly");
            txtSubCategory.Attributes.Add("readonly", "readonly");
            txtClass.Attributes.Add("readonly", "readonly");
            txtDateAcquired.Attributes.Add("readonly", "readonly");
            txtStatus.Attributes.Add("readonly", "readonly");
        }
        #endregion
    }
}
