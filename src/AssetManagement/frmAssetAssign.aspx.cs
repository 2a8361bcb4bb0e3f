/*
 * Lets a user look up an asset by code and either assign it to an employee or update its current
 * assignment, then emails the employee. On the first request the employee and assigned-by lists
 * are filled. The fetch button rejects unknown, disposed or moved assets, fills the locked detail
 * boxes, and for an assigned asset loads the current assignment and switches the save link to
 * "Update". Picking an employee fills the place names and the hidden place ids. The save handler
 * reads those hidden ids and the link text, so a fetch and an employee choice or loaded assignment
 * must come before it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL.Master;
using DataAccess.BAL;
using DataAccess.DAL;
using DBAccess;


namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetAssign : System.Web.UI.Page
    {
        #region "Private Variable"
        /// <summary>
        /// Placeholder text for the first entry of each list, paired with the value "0" so that
        /// SelectedIndex 0 selects it.
        /// </summary>
        string sSelect = "--Select--";
        /// <summary>
        /// Holds the result of the last save, which lnkAssign_Click tests before it shows the
        /// message and sends mail.
        /// </summary>
        private bool bStatus;
        System.Data.DataTable dt, dt1;
        string sFormName = "frmAssetAssign";
        string sConn = System.Configuration.ConfigurationSettings.AppSettings["ConnectionStringServer"];
        string sTimer = System.Configuration.ConfigurationSettings.AppSettings["Timer"];
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request lets view state carry the list items and their
            // selection across postbacks; rebinding there would reset the lists before the click
            // handlers read the selected values.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        #region "User Defined Function"
        public void LoadInitialData()
        {
            DataSet dsDetails = new DataSet();
            try
            {
                // Unlocks the code box so a new asset code can be typed after a save or reset.
                txtAssetCode.Attributes.Remove("readonly");
                fncClearAllTextBox();
                // The "LoadData" call returns several tables, and their positions matter: table 5
                // feeds the employee list and table 9 the assigned-by list.
                dsDetails = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData","");
                // A non-empty set is not enough: tables 5 and 9 must also exist, or the indexing
                // throws and the catch below shows the message.
                if (dsDetails.Tables.Count > 0)
                {
                    ddlEmployee.DataSource = dsDetails.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlAssignedBy.DataSource = dsDetails.Tables[9];
                    ddlAssignedBy.DataValueField = "Id";
                    ddlAssignedBy.DataTextField = "UserName";
                    ddlAssignedBy.DataBind();
                    ddlAssignedBy.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception er)
            {
                // Each handler reports errors the same way: an alert with the message, and a log
                // entry keyed by form and method name.
                JSAlert.Show(er.Message);
                clsErrorLog.ErrIns.WriteLog(this.sFormName, MethodBase.GetCurrentMethod().Name, er);
            }
        }      
        protected void btnFetchAssetDetails_Click(object sender, EventArgs e)
        {
            DataTable dt                        = new DataTable();
            DataTable dt1                       = new DataTable();
            DataTable dtIsAssigned              = new DataTable();
            DataTable dtIsMoved                 = new DataTable();
            DataTable dtIsMoved1                = new DataTable();
            DataSet dsDetails                   = new DataSet();
            string   sAssetCode                 = "";
            try
            {
                sAssetCode = txtAssetCode.Text.Trim();


                // When an active assignment exists, the movement record decides whether the asset
                // may be fetched: a movement row with a false Status stops here with the code
                // cleared.
                dt = clsAssetDetails.fncGetAssetAssignmentDetails("AssetAssignmentDetails", sAssetCode); 
                if (dt != null && dt.Rows.Count > 0 && Convert.ToBoolean(dt.Rows[0]["Status"].ToString()))
                {
                        dt = new DataTable();
                        dt = clsAssetDetails.fncGetAssetMovementDetails(txtAssetCode.Text.Trim());   

                        if (dt != null && dt.Rows.Count > 0 && !Convert.ToBoolean(dt.Rows[0]["Status"].ToString()))
                        {
                            txtAssetCode.Text = "";
                            txtAssetCode.Focus();
                            JSAlert.Show("This Asset is Already Moved...!"); return;
                        }                    
                 }
                // Table 0 of this set holds the asset row; table 1 holds the isAssigned flag
                // together with DepartmentId and EmployeeId.
                dsDetails = clsAssetDetails.fncGetAssetDetailsforAssetAssigning(sAssetCode);      
                dt1 = new DataTable();
                dt1 = dsDetails.Tables[0];
                if (dt1.Rows.Count > 0)
                {
                    if(dt1.Rows[0]["AssetStatus"].ToString() == "4") // Asset Status - 4 Disposed
                    {
                            txtAssetCode.Text = "";
                            txtAssetCode.Focus();
                            JSAlert.Show("This Asset is Disposed...!");
                            // Hiding the save link keeps a disposed asset from being submitted
                            // with details left over from an earlier fetch.
                            lnkAssign.Visible = false; 
                            return;
                    }
                     

                    lnkAssign.Enabled = true;
                    lnkAssign.Visible = true;
                
                    // Both lists go back to the "0" placeholder, so a choice made for a previous
                    // asset does not carry over.
                    ddlEmployee.SelectedIndex = 0;
                    ddlAssignedBy.SelectedIndex = 0;

                    txtAssetName.Text = dt1.Rows[0]["Description"].ToString();
                    txtBrand.Text = dt1.Rows[0]["Brand"].ToString();
                    txtCategory.Text = dt1.Rows[0]["Category"].ToString();
                    txtDepartment.Text = dt1.Rows[0]["Department"].ToString();
                    // The employee box is filled from the asset row only when the GetEmployee
                    // lookup finds no rows; otherwise it keeps whatever it already held.
                    if(clsAssetDetails.fncGetEmployeeName("GetEmployee",sAssetCode).Rows.Count == 0)
                    {
                        txtEmployee.Text = dt1.Rows[0]["EmpName"].ToString();
                    }
                    txtModel.Text = dt1.Rows[0]["Model"].ToString();
                    txtSerial.Text = dt1.Rows[0]["SerialNo"].ToString();
                    txtVendor.Text = dt1.Rows[0]["Vendor"].ToString();
                    txtSubCategory.Text = dt1.Rows[0]["SubCategory"].ToString();
                    txtClass.Text = dt1.Rows[0]["Class"].ToString();
                    txtDateAcquired.Text = dt1.Rows[0]["DateAcquired"].ToString();
                    txtStatus.Text = dt1.Rows[0]["StatusName"].ToString();

                    // Locks the detail boxes, including the code box, so the shown details stay
                    // tied to the fetched code until the form is reset.
                    fncAddReadonlyProperty();

                    // Table 1 must have a row here, or the indexing throws and the catch shows the
                    // message.
                    if (dsDetails.Tables[1].Rows[0]["isAssigned"].ToString() == "Y")
                    {
                        divlblAssetAssignment.Visible = true;
                        lblAssetAssignment.Text = txtAssetCode.Text + " - " + txtAssetName.Text+" Is Already Assigned";
                        // lnkAssign_Click reads this text: "Update" makes it save with transaction
                        // type "U", and any other text saves as "I".
                        lnkAssign.Text = "Update";

                        dt = clsAssetDetails.fncGetAssetAssignmentDetails("AssetAssignmentDetails", sAssetCode);                                           
                        if (dt.Rows.Count > 0 )
                        {
                            if(Convert.ToBoolean(dt.Rows[0]["Status"].ToString()))
                            {
                                dtIsMoved1 = clsAssetDetails.fncGetAssetMovementDetails(txtAssetCode.Text.Trim());   

                                // The opposite Status from the first check: a movement row with a
                                // true Status marks the asset as moved, so the banner changes and
                                // the save link is hidden.
                                if (dtIsMoved1.Rows.Count > 0 && Convert.ToBoolean(dtIsMoved1.Rows[0]["Status"].ToString()))
                                {
                                    lblAssetAssignment.Text = txtAssetCode.Text + " - " + txtAssetName.Text+" Is Moved...";
                                    JSAlert.Show("This Asset is Moved...!"); 
                                    lnkAssign.Visible = false; 
                                    return;
                                }
                            }

                            // Setting Text on a DropDownList selects the item whose value matches,
                            // so the stored Employee and AssignedBy columns must hold ids found
                            // among the list values.
                            ddlEmployee.Text = dt.Rows[0]["Employee"].ToString().Trim();
                            ddlAssignedBy.Text = dt.Rows[0]["AssignedBy"].ToString().Trim();
                            txtComments.Text = dt.Rows[0]["Comments"].ToString().Trim();
                            txtDueDate.Text = dt.Rows[0]["AssignedDueDate"].ToString().Trim();                              
                            // The names go into the boxes and the ids into the hidden fields, so an
                            // update that keeps the employee saves the assignment's own places.
                            dt1 = clsAssetDetails.AssetAssigndetailsValues(sAssetCode);

                            // With no place row, the hidden ids keep whatever an earlier fetch or
                            // employee choice left in them.
                            if (dt1.Rows.Count > 0)
                            {                             
                                hiddepartmentIds.Value = dt1.Rows[0]["DepartmentId"].ToString().Trim();
                                hidlocationId.Value = dt1.Rows[0]["LocationId"].ToString().Trim();
                                hidblockId.Value = dt1.Rows[0]["BlockId"].ToString().Trim();
                                hidfloorId.Value = dt1.Rows[0]["FloorId"].ToString().Trim();
                                hidroomId.Value = dt1.Rows[0]["RoomId"].ToString().Trim();
                                hidcubicalId.Value = dt1.Rows[0]["CubicalId"].ToString().Trim();
                                ddlLocation.Text = dt1.Rows[0]["LocationName"].ToString().Trim();
                                ddlDepartment.Text = dt1.Rows[0]["DepartmentName"].ToString().Trim();
                                ddlBlockName.Text = dt1.Rows[0]["BlockName"].ToString().Trim();
                                ddlFloorName.Text = dt1.Rows[0]["FloorName"].ToString().Trim();                               
                                ddlRoom.Text = dt1.Rows[0]["RoomName"].ToString().Trim();
                                ddlCubical.Text = dt1.Rows[0]["CubicalName"].ToString().Trim(); 
                            }

                        }
                        else
                        {
                            // When the flag says assigned but no assignment row comes back, the
                            // department box gets the raw DepartmentId, the employee list is
                            // selected by EmployeeId, and the hidden place ids are left unchanged.
                            ddlDepartment.Text = dsDetails.Tables[1].Rows[0]["DepartmentId"].ToString().Trim();                            
                            ddlEmployee.Text = dsDetails.Tables[1].Rows[0]["EmployeeId"].ToString().Trim(); 
                        }

                    }
                    else
                    {                       
                        // An unassigned asset hides the banner and puts the link in insert mode.
                        divlblAssetAssignment.Visible = false; 
                        lnkAssign.Text = "Assign";
                    }

                }
                else
                { 
                    // No asset row means the code is unknown, so the box is cleared and refocused
                    // for another try.
                    txtAssetCode.Text = "";
                    txtAssetCode.Focus();
                    JSAlert.Show("Invalid Asset Code...!"); 
                }
            }          
            catch (Exception er) 
            {
                JSAlert.Show(er.Message);
                clsErrorLog.ErrIns.WriteLog(this.sFormName, MethodBase.GetCurrentMethod().Name, er);
            }
        }

        /// <summary>
        /// A static page method, so it runs without the page's controls or view state and gets only
        /// the typed prefix.
        /// </summary>
        [WebMethod]
        public static string[] GetAssetCodeForAssetAssigning(string prefix)  // for AutoComplete TextBox
        {
            DataTable dt = new DataTable();
            List<string> assetCodes = new List<string>();
            try
            {
                dt = clsAssetDetails.fncSearchAssetCodeForAssetAssigning("SearchAssetCode", prefix);                
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    // Each entry joins the trimmed code to itself with a pipe, for example
                    // "A1|A1", so the text part and the value part are the same code.
                    assetCodes.Add(string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["AssetCode"].ToString().Trim()));
                }
            }
            catch (Exception er)
            {
                JSAlert.Show(er.Message);
                clsErrorLog.ErrIns.WriteLog("GetAssetCodeForAssetAssigning", MethodBase.GetCurrentMethod().Name, er);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
            // After an error the array holds whatever codes were added before it, which is empty
            // when the search itself fails.
            return assetCodes.ToArray();
        }

        protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string employeeId = ddlEmployee.SelectedValue;


              // The selected id is sent as is, so choosing the "0" placeholder also calls the
              // procedure.
              DataSet response = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[]

                   {
                        new SqlParameter("@EmployeeId", employeeId)
                   }, "spGetEmployeeDepartmentInfo");


                // The first row of table 0 supplies both the names shown in the boxes and the
                // hidden ids that the save handler sends.
                if (response != null && response.Tables[0].Rows.Count>0)
                {
                    // Process the response to get department and location
                    DataRow drEmployee = response.Tables[0].Rows[0];


                    string departmentId = drEmployee["DepartmentId"].ToString();


                    string departmentName = drEmployee["DepartmentName"].ToString();
                    string LocationName = drEmployee["LocationName"].ToString();
                    string BlockName = drEmployee["BlockName"].ToString();
                    string FloorName = drEmployee["FloorName"].ToString();
                    string RoomName = drEmployee["RoomName"].ToString();
                    string cubicalName = drEmployee["cubicalName"].ToString();

                     hiddepartmentIds.Value = response.Tables[0].Rows[0]["DepartmentId"].ToString().Trim();
                     hidlocationId.Value = response.Tables[0].Rows[0]["LocationId"].ToString().Trim();
                     hidblockId.Value = response.Tables[0].Rows[0]["BlockId"].ToString().Trim();
                     hidfloorId.Value = response.Tables[0].Rows[0]["FloorId"].ToString().Trim();
                     hidroomId.Value = response.Tables[0].Rows[0]["RoomId"].ToString().Trim();
                     hidcubicalId.Value = response.Tables[0].Rows[0]["CubicalId"].ToString().Trim();



                    ddlDepartment.Text = departmentName;
                    ddlLocation.Text = LocationName;
                    ddlBlockName.Text = BlockName;
                    ddlFloorName.Text = FloorName;
                    ddlRoom.Text = RoomName;
                    ddlCubical.Text = cubicalName;
                }
                else
                {
                    // When no row comes back, only the department box is cleared; the other place
                    // boxes and all hidden ids keep their earlier values.
                    ddlDepartment.Text = string.Empty;
                }
            }
            catch (Exception)
            {
            }
        }

        protected void lnkAssign_Click(object sender, EventArgs e)
        {
            string trantype = "I";
            string sSessionUserName = "";
            string sMsg = "Asset is Assigned successfully..!";
            try
            {         
                // The session must hold "UserName"; without it ToString throws, and the catch
                // shows the message with nothing saved.
                sSessionUserName = Session["UserName"].ToString().Trim(); 
                if (lnkAssign.Text == "Update") { sMsg = "Asset Assign is Updated Successfully..!"; trantype = "U";}
                // Place ids come from the hidden fields, not from the text boxes, so the saved
                // places are those set by the last fetch or employee choice. The employee and
                // assigned-by ids are "0" when the placeholder is left selected.
                bStatus = clsAssetDetails.fncSaveAssetAssignings(trantype, txtAssetCode.Text.Trim(), this.hiddepartmentIds.Value, this.ddlEmployee.SelectedValue.Trim(), this.hidblockId.Value, this.hidfloorId.Value, this.hidcubicalId.Value, this.hidroomId.Value, this.txtAssignedDate.Text.Trim(), this.ddlAssignedBy.SelectedValue.Trim(), this.txtComments.Text.Trim(), this.txtDueDate.Text.Trim(), this.hidlocationId.Value, this.txtSerial.Text.Trim(), sSessionUserName);
                // A false result shows nothing, sends no mail and leaves the form as it is.
                if (bStatus)
                {
                    JSAlert.Show(sMsg);
                     // Mail goes out before the reset because fncSendmail reads the selected
                     // employee and the code box, which LoadInitialData clears.
                     fncSendmail();
                     LoadInitialData();
                }
            }
            catch (Exception er)
            {
                JSAlert.Show(er.Message);
                clsErrorLog.ErrIns.WriteLog(this.sFormName, MethodBase.GetCurrentMethod().Name, er);
            }
        }

        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing false skips ending the response at once, and the redirect brings a fresh
                // first request, so Page_Load reloads everything.
                Response.Redirect("~/AssetManagement/frmAssetAssign.aspx", false);
            }
            catch (Exception er)
            {
                clsErrorLog.ErrIns.WriteLog(this.sFormName, MethodBase.GetCurrentMethod().Name, er);
            }
        }

        private void fncClearAllTextBox()
        {
            // Clears the detail and place boxes, the due date and the comments; the hidden place
            // ids, txtAssignedDate and the list selections are not touched.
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
            txtComments.Text = sClear;

            ddlBlockName.Text = sClear;
            ddlLocation.Text = sClear;
            ddlDepartment.Text= sClear;
            ddlCubical.Text = sClear;
            ddlFloorName.Text = sClear;
            ddlRoom.Text = sClear;
            txtDueDate.Text = sClear;

            fncRemoveReadonlyProperty();
        }

        private void fncRemoveReadonlyProperty()
        {    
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
            ddlBlockName.Attributes.Remove("readonly");
        }

        private void fncAddReadonlyProperty()
        {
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


        private void fncSendmail()
        {
            try
            {
                // The selected value must parse as an integer; the placeholder gives 0, and a
                // failed parse goes to the outer catch with no mail sent.
                int employeeId = int.Parse(ddlEmployee.SelectedValue.Trim());

                string assetcode = txtAssetCode.Text.Trim();


                SqlParameter[] sqlParams = new SqlParameter[]
            {
                 new SqlParameter("@EmployeeId", SqlDbType.Int) { Value = employeeId },
                 new SqlParameter("@AssetCode", SqlDbType.VarChar, 50) { Value = assetcode }
             };
                string sSpName = "GetAssetDetailsWithEmployeeName";
             // The procedure joins the asset and the employee and returns the recipient's Email,
             // EmployeeName, AssetName and AssetCode.
             DataTable dt = clsDAL.GetDataFromDataTableWithSqlAdapter(sqlParams, sSpName);

                if (dt.Rows.Count == 0)
                {
                    // This throw goes to the outer catch, so a missing row skips the mail without
                    // affecting the save already reported.
                    throw new Exception("No asset assignments found for the selected employee.");
                }
                string FromAA = System.Configuration.ConfigurationManager.AppSettings["FromAA"]; // sender email
                string PasswordAA = System.Configuration.ConfigurationManager.AppSettings["PasswordAA"];
                string HostAA = System.Configuration.ConfigurationManager.AppSettings["HostAA"];
                int Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["PortAA"]);

                string toAddress = dt.Rows[0]["Email"].ToString().Trim();            
                string employeeName = dt.Rows[0]["EmployeeName"].ToString();
                string assetName = dt.Rows[0]["AssetName"].ToString();
                string assetCode = dt.Rows[0]["AssetCode"].ToString();
                string Titlesub = System.Configuration.ConfigurationManager.AppSettings["TitleAA"];
                // The configured template takes the employee name as {0}, the asset name as {1}
                // and the asset code as {2}.
                string body = string.Format(
                    System.Configuration.ConfigurationManager.AppSettings["EmailContentTemplate"], employeeName, assetName, assetCode);
               // ServicePointManager settings are process-wide, so this TLS 1.2 choice also
               // applies to other outgoing connections in the application.
               System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (MailMessage mailMessage = new MailMessage(
                    FromAA,
                      toAddress,
                     Titlesub, body))
                {
                    DateTime date = DateTime.Today;

                    // Replaces the subject given to the constructor with the configured title
                    // followed by today's date in dd-MM-yyyy form, in parentheses.
                    mailMessage.Subject = Titlesub + " (" + date.ToString("dd-MM-yyyy") + ")";

                    mailMessage.Body = body;
                    mailMessage.IsBodyHtml = true;


                    using (SmtpClient smtpClient = new SmtpClient(HostAA, Port))
                    {
                        // SSL is switched on and the configured sender address and password are
                        // used as the SMTP login.
                        smtpClient.EnableSsl = true;
                        smtpClient.Credentials = new NetworkCredential(FromAA, PasswordAA);
                    
                        try
                        {
                            smtpClient.Send(mailMessage);

                            mailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;

                            // Runs only after Send returns, and flags every assignment row whose
                            // Employee matches the id, not only the row for this asset.
                            clsDAL.GetDataFromDataTable("UPDATE tbl_T_AssetAssigning SET EmailStatus='Y' WHERE Employee = " + employeeId);
                        }
                        catch (SmtpException smtpExp)
                        {
                            Console.WriteLine("SMTP Exception: " + smtpExp.Message);
                            Console.WriteLine("Status Code: " +smtpExp.StatusCode);
                            // The rethrow passes the failure to the outer catch, which writes its
                            // message again.
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                
                // Mail failures are only written to the console; the caller has already shown its
                // success message and goes on to reset the form.
                Console.WriteLine("Exception: " + ex.Message);
                
            }
        }
               
        #endregion
    }
}
