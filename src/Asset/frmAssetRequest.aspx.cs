/*
 * Records an asset request and emails the pending requests. On first load, LoadInitialData fetches
 * the next request id and fills the department and brand lists. lnkSendRequest_Click saves the
 * form; on success it sends mail, clears the boxes and reloads to get a fresh id. fncSendmail
 * gathers every request whose EmailStatus is 'N', not only the one just saved, into one HTML
 * table. It sends that table through SMTP using settings from configuration and passes the same
 * rows to a stored procedure. fncAssetNameValidation checks a typed asset name and selects its
 * brand in the list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using System.Net.Mail;
using System.Net;
using System.Configuration;
using System.IO;

namespace AssetMobileApplication.Asset
{
    public partial class frmAssetRequest : System.Web.UI.Page
    {
        string sFormName = "frmAssetRequest";
        string sSelect = "--Select--";
        string sConn = ConfigurationSettings.AppSettings["ConnectionStringServer"];
        string sTimer = ConfigurationSettings.AppSettings["Timer"]; bool bStatus;
        /// <summary>
        /// Holds the pending requests read by fncSendmail; the same table is passed to the stored
        /// procedure, so the mail and the update cover the same rows.
        /// </summary>
        private DataTable dt;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
            // Runs on every request, postbacks included, so the generated id stays read-only.
            txtRequestId.Attributes.Add("readonly", "readonly");

        }
        //Load the initial Data
        public void LoadInitialData()
        {
            DataSet dsData = new DataSet();

            try
            {
                dsData = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetRequest("", "");
               
                if (dsData != null && dsData.Tables.Count > 0)
                {
                    // Row 0 of table 0 gives the id for the next request; an empty table 0 throws
                    // here, and the catch logs it with the lists left unbound.
                    txtRequestId.Text = dsData.Tables[0].Rows[0]["RequestId"].ToString().Trim();
  
                    // The department value and text are both the name, so the name is what gets
                    // saved; the brand list uses id as its value.
                    ddlRequestDepartment.DataSource = dsData.Tables[1]; ddlRequestDepartment.DataValueField = "Name"; ddlRequestDepartment.DataTextField = "Name"; ddlRequestDepartment.DataBind(); ddlRequestDepartment.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlAssetBrand.DataSource = dsData.Tables[2]; ddlAssetBrand.DataValueField = "id"; ddlAssetBrand.DataTextField = "Name"; ddlAssetBrand.DataBind(); ddlAssetBrand.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }        
        protected void lnkSendRequest_Click(object sender, EventArgs e)
        {
            bStatus = false;
            string sUserName = "";
            string sAssetBrand = "";
            try
            {
                sUserName = Session["UserName"].ToString().Trim();
                // An empty quantity is stored as "0".
                if (txtQty.Text == "")
                {
                    txtQty.Text = "0";
                }
                // The brand's shown text, not its id value, is what gets saved.
                sAssetBrand = ddlAssetBrand.SelectedItem.ToString().Trim();
                bStatus = BLL.Master.clsAssetDetails.fncSaveAssetRequestDetails(txtRequestId.Text.Trim(),txtAssetName.Text.Trim(),sAssetBrand, txtRequestBy.Text.Trim(), ddlRequestDepartment.SelectedValue.Trim(), txtQty.Text.Trim(), txtRemarks.Text.Trim(), sUserName);
                if (bStatus)
                {
                    DataAccess.BAL.JSAlert.Show("Asset Request Send Successfully..!");
                    // Mailing, clearing and reloading only follow a successful save; a mail
                    // failure is caught inside fncSendmail, so the clear and reload still run.
                    fncSendmail();
                    fncClearData();
                    LoadInitialData();
                   
                }
            }
          
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Asset/frmAssetRequest.aspx", false);
            }
            catch (System.Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void fncClearData()
        {
            // Dropdowns are not touched here; the LoadInitialData call that follows rebinds them.
            txtRequestId.Text = ""; txtAssetName.Text = ""; txtRequestBy.Text = ""; txtQty.Text = ""; txtRemarks.Text = "";
        }

        protected void lnkAssetCodeScan_Click(object sender, EventArgs e)
        {
            //check whether valid asset name
            fncAssetNameValidation();
        }
        private void fncSendmail()
        {
            try
            {
                // Reads every row with EmailStatus 'N', so requests left unmailed by an earlier
                // failed send go out with this one.
                dt = DataAccess.DAL.clsDAL.GetDataFromDataTable("select RequestId,AssetName,AssetBrand,RequestBy,RequestDepartment,RequestQty,RequestDate from tblAssetRequest where EmailStatus='N'");
                // The loop body builds and sends one mail covering all rows, and the break below
                // then leaves the loop, so at most one mail is sent per call; an empty result
                // sends none.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string FromMail = "";
                    string ToMail = "";
                    string Password = "";
                    string Host = "";
                    string Title = "";
                    string Heading = "";
                    FromMail = System.Configuration.ConfigurationSettings.AppSettings["From"];
                  
                    Password = System.Configuration.ConfigurationSettings.AppSettings["Password"];
                    Host = System.Configuration.ConfigurationSettings.AppSettings["Host"];
                    // A missing or non-numeric Port setting throws here and ends the method
                    // through the catch.
                    int Port =  Convert.ToInt32(ConfigurationSettings.AppSettings["Port"].ToString());
                    ToMail = System.Configuration.ConfigurationSettings.AppSettings["To"];
                    Title = System.Configuration.ConfigurationSettings.AppSettings["Title"];
                    Heading = "A user has requested the following asset:  <br> <br> <br> ";
                 
                    string sAllRecords = "<B>" + Heading + "</B> <br>";
                    string sTableRow = "";
                    // sTableRow is rebuilt from scratch on each pass, so the body ends with one
                    // table: a header row of column names and one row for each pending request.
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {

                        sTableRow = "<table style='background-color :#ebfaeb' border ='1'><col width='100'><col width='200'><col width='100'><tr style='background-color :#5cd65c'>";
                        for (int c = 0; c < dt.Columns.Count; c++)
                        {

                            sTableRow = sTableRow + "<TH style ='text-align:center;'><B>" + dt.Columns[c].ToString() + "</B></TH>";
                        }
                        sTableRow += "</tr><tr>";

                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            string sRowData = "";
                            for (int c = 0; c < dt.Columns.Count; c++)
                            {

                                // Cells are taken by column position, in the order of the select
                                // list above.
                                sRowData = sRowData + "<TD style ='text-align:center;'> " + dt.Rows[k][c].ToString() + " </TD>";
                            }
                            ;
                            sTableRow = sTableRow + sRowData + "</tr> <br><tr>";
                        }
                        sTableRow += "</tr></table> <br> <br> Please check the availability of this asset and take appropriate action.";
                    }
                    sAllRecords += sTableRow;

                    using (MemoryStream stream = new MemoryStream())
                    {
                        //Converting the Stream to byte array
                        byte[] bytes = stream.ToArray();

                        //Closing the stream
                        stream.Close();

                        //sending email using credentials
                        using (System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage(FromMail, ToMail))
                        {
                            // The subject is the Title setting followed by today's date, in
                            // day-month-year form, in brackets.
                            mail.Subject = Title + "(" + DateTime.Today.ToString("dd-MM-yyyy") + ")";

                            mail.Body = sAllRecords;
                            mail.IsBodyHtml = true;
                            // SSL is on, and the From address with the Password setting serves as
                            // the login.
                            SmtpClient Client = new SmtpClient { Host = Host, Port = Port,EnableSsl= true };
                            System.Net.NetworkCredential ntwd = new System.Net.NetworkCredential();
                            ntwd.UserName = FromMail;
                            ntwd.Password = Password;
                            Client.Credentials = ntwd;
                            Client.Send(mail);
                            mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
                            // The mail lists every row of dt, so just those are marked mailed
                            // and no second mail is sent.
                            DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@Mode", "Email"), new System.Data.SqlClient.SqlParameter("@Requests", dt) }, "USP_SetAssetRequestMailed");
                            // Leaves the outer loop right after the first send.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        // Validation 
        protected bool fncAssetNameValidation()
        {
            // Starts as true and is set to false when the lookup finds no row or throws.
            bool bStatus = true;
            DataSet dsData = new DataSet();
            try
            {                
                // For a known asset name, the "Check" lookup returns rows with the brand text in
                // the Name column.
                dsData = BLL.Master.clsAssetDetails.fncGetDataforAssetNameTransfer("Check", txtAssetName.Text.Trim());
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    if (dsData.Tables[0].Rows.Count < 0)
                    {
                        bStatus = false;
                        txtAssetName.Text = ""; txtAssetName.Focus();
                    }
                    else
                    {
                        // Selects the brand whose text matches; if none does, FindByText returns
                        // null, IndexOf returns -1, and the list is left with no selection.
                        ddlAssetBrand.SelectedIndex = ddlAssetBrand.Items.IndexOf(ddlAssetBrand.Items.FindByText(dsData.Tables[0].Rows[0]["Name"].ToString()));
                    }
                }
                else
                {
                    // An unknown name clears the box and puts focus back on it for re-entry.
                    bStatus = false;
                    txtAssetName.Text = ""; txtAssetName.Focus();
                    DataAccess.BAL.JSAlert.Show("Invalid Asset Name..!");
                }
                return bStatus;
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                bStatus = false;
                return bStatus;
            }
        }
    }
}
