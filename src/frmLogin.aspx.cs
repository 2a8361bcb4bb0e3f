/*
 * Signs a user in and prepares the session that the master page and other pages read, then sends
 * any due delivery challan reminder mail. btnSignIn_Click checks that both fields are filled and
 * looks the user up. It stores the user name, id, group id, picture path and allowed form table in
 * the session, then schedules the redirect to the dashboard. Because that redirect does not end
 * the response, fncSendMail still runs in the same request, reading today's unsent reminder rows,
 * mailing them as an HTML table and marking them sent.
 */
using System;
using DataAccess.BAL;
using DBAccess;
using System.Reflection;
using System.Configuration;
using System.Data.SqlClient;
using DataAccess.DAL;
using System.Data;
using System.Net.Mail;
using System.IO;
using System.Net;
using System.Web;
namespace AssetMobileApplication
{
    public partial class frmLogin : System.Web.UI.Page
    {
        string sFormName = "frmLogin";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Focus goes to the user name box on every request, including postbacks.
            txtUserName.Focus();  
        }

        protected void btnSignIn_Click(object sender, EventArgs e)
        {
            DataTable dtTemp=new DataTable ();
           
            try
            {
                // Both inputs are compared after trimming, so whitespace alone counts as empty.
                if (txtUserName.Text.Trim() != "" && txtPassword.Text.Trim() != "")
                {
                    dtTemp = BLL.Master.clsMasters.fncGetDataforLogin(txtUserName.Text.Trim(), txtPassword.Text.Trim());
                    // Any returned row means a match; only the first row is read.
                    if (dtTemp.Rows.Count > 0)
                    {
                        Session["UserName"] = dtTemp.Rows[0]["UserName"].ToString().Trim();
                        Session["UserId"] = dtTemp.Rows[0]["Id"].ToString().Trim();
                        Session["UserGroupId"] = dtTemp.Rows[0]["UserGroupId"].ToString().Trim();
                        // Set to an empty string before the check so the master page's ToString
                        // call always finds a value; it is replaced only by a non-blank stored
                        // path.
                        Session["UserImage"] = "";
                        if (dtTemp.Rows[0]["UserImage"].ToString().Trim() != null && dtTemp.Rows[0]["UserImage"].ToString().Trim() != "")
                        {
                            Session["UserImage"] = dtTemp.Rows[0]["UserImage"].ToString().Trim();
                        }

                        // The form table is fetched by the user's group and decides which menu
                        // entries the master page shows.
                        Session["Forms"] = BLL.Master.clsMasters.fncGetForms(Session["UserGroupId"].ToString());
                        // Passing false keeps the request running, so the reminder mail below is
                        // sent before the browser follows the redirect.
                        Response.Redirect("~/DashBord/frmDashBord.aspx",false);

                        // Send the delivery challan reminder mail
                        fncSendMail();
                    }
                    else
                    {
                        ToastAlert.Error("Incorrect UserName/Password...");
                    }
                }
                else if (txtUserName.Text.Trim() == "")
                {
                    ToastAlert.Error("Please Enter Your User Name...");
                }
                else if (txtPassword.Text.Trim() == "")
                {
                    // A missing password gets the same message as a failed match.
                    ToastAlert.Error("Incorrect UserName/Password...");
                }
            }
            catch (Exception ex)
            {
                // Every exception during sign-in shows this one fixed alert and, unlike the other
                // handlers, is not written to the error log.
                JSAlert.Show("Please Check Config File");
            }
            finally
            {
                // The null check matters only if the lookup returns null; otherwise the table is
                // disposed on every path.
                if (dtTemp != null)
                {
                    dtTemp.Dispose();
                }
            }
        }
        #region "Email"
        private void fncSendMail()
        {
            DataTable dtDCMail = new DataTable();
            try
            {
                // Today's date as day-month-year with dashes, the layout SQL Server's style 105
                // produces, so the query can compare it with RemainderDate converted the same way.
                string dDate = DateTime.Now.ToString("dd-MM-yyyy");
                // Only rows not yet mailed (Mail='N') whose reminder falls on today are read.
                dtDCMail = clsDAL.GetDataFromDataTable("select DispatchNo,PartNo,PartName,HSNCode,Quantity,Value from tblDCEntryMail where Mail='N' and convert(varchar, RemainderDate, 105) = convert(varchar,  '" + dDate + "', 105) ");
               
                for (int k = 0; k < dtDCMail.Rows.Count; k++)
                {
                    string EFrom = "";
                    string ETo = "";
                    string EPwd = "";
                    string Host = "";
                    string MailBody = "";
                    string Subject = "";
                    // Sender, password, SMTP host, port and recipient all come from appSettings; a
                    // missing Port key throws on ToString and the catch logs it without sending.
                    EFrom = ConfigurationSettings.AppSettings["From"];
                    EPwd = ConfigurationSettings.AppSettings["Password"];
                    Host = ConfigurationSettings.AppSettings["Host"];
                    int Port = Convert.ToInt32(ConfigurationSettings.AppSettings["Port"].ToString());
                    ETo = ConfigurationSettings.AppSettings["To"];
                    Subject = "Delivery Challan Remainder";
                    MailBody = "A user has Put DC Enry the following asset:  <br> <br> <br> ";
                    string MailHtml = "<B>" + MailBody + "</B> <br>";
                    string htmlTable = "";


                    if (dtDCMail.Rows.Count > 0)
                    {
                        // The table has a header row of the column names followed by one row per
                        // reminder; the three col elements size only the first three columns.
                        htmlTable = "<table style='background-color :#ebfaeb' border ='1'>" +
                        "<col width='100'>" +
                        "<col width='200'>" +
                        "<col width='100'>" +
                        "<tr style='background-color :#5cd65c'>";
                        for (int j = 0; j < dtDCMail.Columns.Count; j++)
                        {
                            htmlTable = htmlTable + "<TH style ='text-align:center;'><B>" + dtDCMail.Columns[j].ToString() + "</B></TH>";
                        }
                        htmlTable += "</tr><tr>";
                        for (int k1 = 0; k1 < (dtDCMail.Rows.Count); k1++)
                        {
                            string htmlRow = "";
                            for (int k2 = 0; k2 < (dtDCMail.Columns.Count); k2++)
                            {
                                htmlRow = htmlRow + "<TD style ='text-align:center;'> " + dtDCMail.Rows[k1][k2].ToString() + " </TD>";
                            }
                            // Each row is closed and a new tr opened, so the last tr opened here
                            // is the one closed just before the table ends.
                            htmlTable = htmlTable + htmlRow + "</tr> <br>" + "<tr>";
                        }
                        htmlTable += "</tr></table>" +
                            "<br> <br> Please check the availability of this asset and take appropriate action.";
                        MailHtml = MailHtml + htmlTable;
                    }
                    using (MemoryStream pdfStreamReport = new MemoryStream())
                    {
                        pdfStreamReport.ToArray();
                        pdfStreamReport.Close();
                        using (MailMessage mailMessage = new MailMessage(EFrom, ETo))
                        {
                            DateTime now = DateTime.Today;
                            // The subject carries today's date in the same day-month-year layout.
                            mailMessage.Subject = Subject + "(" + now.ToString("dd-MM-yyyy") + ")";
                            mailMessage.Body = MailHtml;
                            mailMessage.IsBodyHtml = true;
                            // SSL is always on; the port is set below from configuration.
                            SmtpClient smtpClient = new SmtpClient()
                            {
                                Host = Host,
                                EnableSsl = true
                            };
                            NetworkCredential credentials = new NetworkCredential();
                            credentials.UserName = EFrom;
                            credentials.Password = EPwd;
                            smtpClient.UseDefaultCredentials = true;
                            smtpClient.Credentials = credentials;
                            smtpClient.Port = Port;
                            smtpClient.Send(mailMessage);
                            mailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                            // After a send, every matching unsent row for today is flipped to 'Y',
                            // so later sign-ins the same day find nothing left to mail.
                            dtDCMail = clsDAL.GetDataFromDataTable("update tblDCEntryMail set Mail='Y' where Mail='N' and convert(varchar, RemainderDate, 105) = convert(varchar, '" + dDate + "', 105)");
                        }
                    }
                }
            }
            catch (Exception ex)
            {                
                // Mail failures are only logged; by now the session has been filled and the
                // redirect set.
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
