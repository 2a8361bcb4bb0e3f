/*
 * Lets a user pick an existing asset, load its stored fields and up to five linked documents into
 * the form, change them and write them back through BLL.Master.clsAssetDetails. The lists are
 * filled once on the first request. Choosing an asset code fills every control and keeps the
 * stored document paths in ViewState under the keys PDF to PDF4. lnkSave_Click reads those paths
 * back for any document slot that has no new upload, so an asset must be chosen before saving. The
 * download handlers query the asset again and send either the PDF or the stored Excel file. The
 * delete handlers remove a document by asset code and document name, and all handlers share state
 * only through the controls, ViewState and Session["UserName"].
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DBAccess;
using DataAccess.BAL;
using System.Security.Policy;
using ClosedXML.Excel;
using System.Data.SqlClient;
using System.Configuration;
using System.IO;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace AssetMobileApplication.Asset
{
    public partial class frmEditAsset : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text put at index 0 of each list, with the value "0".
        /// ddlCategory_SelectedIndexChanged inserts the same text as a literal but with the value
        /// "" instead.
        /// </summary>
        string sSelect = "--Select--";
        /// <summary>
        /// The download and delete handlers pass this as the form name to the error log.
        /// LoadInitialData, the category handlers and the asset-selection handler pass sFormName
        /// instead.
        /// </summary>
        private readonly string sfrmName;
        /// <summary>
        /// Form name written to the error log by LoadInitialData, both category handlers and
        /// ddlAssetCode_SelectedIndexChanged.
        /// </summary>
        private string sFormName = "frmAddAssets";
        frmAddAssets frmAddAssets = new frmAddAssets();
        /// <summary>
        /// The lists are bound only on the first request. On a postback they come back from view
        /// state, and binding them again here would reset the user's choices before the click and
        /// selection handlers read them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }
        /// <summary>
        /// Fills every dropdown from one DataSet, requested with the action "LoadData", whose
        /// tables are found by fixed position. Tables 0 to 8 hold department, category, location,
        /// subcategory, class, employee, brand, vendor and status. Tables 10 to 13 hold block,
        /// floor, room and cubical, and table 19 holds asset codes. Tables 9 and 14 to 18 are not
        /// read. The result must hold at least 20 tables: with fewer, Tables[19] throws at the
        /// first step, the catch logs it, and no list is bound.
        /// </summary>
        public void LoadInitialData()
        {
            // Replaced by the result of the call below. The empty DataSet only matters if that
            // call throws.
            DataSet ds = new DataSet();    
              
            try
            {
                // The second argument is empty because the full lookup set is not filtered by
                // anything.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                // Remove readonly attribute at runtime
                txtRateofDepreciation.Attributes.Remove("readonly");

                // A DataSet with no tables leaves every list empty and shows no message to the
                // user.
                if (ds.Tables.Count > 0)
                {
                    // Both the value and the text are AssetCode. For a real code,
                    // ddlAssetCode.Text (the selected value) and ddlAssetCode.SelectedItem.Text
                    // are therefore the same, which is why the handlers below use either one. They
                    // differ only on the placeholder, where the text is "--Select--" and the value
                    // is "0".
                    ddlAssetCode.DataSource = ds.Tables[19];
                    ddlAssetCode.DataValueField = "AssetCode";
                    ddlAssetCode.DataTextField = "AssetCode";
                    ddlAssetCode.DataBind();
                    // The placeholder is inserted after DataBind because DataBind replaces the
                    // whole item list, so an item inserted before it would be lost.
                    ddlAssetCode.Items.Insert(0, new ListItem(sSelect, "0"));
                    // Department, like most lists here, keeps the row Id as the value that is
                    // saved and shows Name as the text.
                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlCategory.DataSource = ds.Tables[1];
                    ddlCategory.DataValueField = "Id";
                    ddlCategory.DataTextField = "Name";
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlBlockName.DataSource = ds.Tables[10];
                    ddlBlockName.DataValueField = "Id";
                    ddlBlockName.DataTextField = "Name";
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlFloorName.DataSource = ds.Tables[11];
                    ddlFloorName.DataValueField = "Id";
                    ddlFloorName.DataTextField = "Name";
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlRoomNo.DataSource = ds.Tables[12];
                    ddlRoomNo.DataValueField = "Id";
                    ddlRoomNo.DataTextField = "Name";
                    ddlRoomNo.DataBind();
                    ddlRoomNo.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlSubCategory.DataSource = ds.Tables[3];
                    ddlSubCategory.DataValueField = "Id";
                    ddlSubCategory.DataTextField = "Name";
                    ddlSubCategory.DataBind();
                    ddlSubCategory.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlClass.DataSource = ds.Tables[4];
                    ddlClass.DataValueField = "Id";
                    ddlClass.DataTextField = "Name";
                    ddlClass.DataBind();
                    ddlClass.Items.Insert(0, new ListItem(sSelect, "0"));
                    // Employees show the EmpName column rather than Name.
                    ddlEmployee.DataSource = ds.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlBrand.DataSource = ds.Tables[6];
                    ddlBrand.DataValueField = "Id";
                    ddlBrand.DataTextField = "Name";
                    ddlBrand.DataBind();
                    ddlBrand.Items.Insert(0, new ListItem(sSelect, "0"));
                    // The vendor list and the AMC vendor list below are both bound to the same
                    // table 7.
                    ddlVendor.DataSource = ds.Tables[7];
                    ddlVendor.DataValueField = "Id";
                    ddlVendor.DataTextField = "Name";
                    ddlVendor.DataBind();
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlAMCvendor.DataSource = ds.Tables[7];
                    ddlAMCvendor.DataValueField = "Id";
                    ddlAMCvendor.DataTextField = "Name";
                    ddlAMCvendor.DataBind();
                    ddlAMCvendor.Items.Insert(0, new ListItem(sSelect, "0"));
                    // The status text comes from StatusName, and Id is the value saved with the
                    // asset.
                    ddlStatus.DataSource = ds.Tables[8];
                    ddlStatus.DataValueField = "Id";
                    ddlStatus.DataTextField = "StatusName";
                    ddlStatus.DataBind();
                    ddlStatus.Items.Insert(0, new ListItem(sSelect, "0"));
                    ddlCubical.DataSource = ds.Tables[13];
                    ddlCubical.DataValueField = "Id";
                    ddlCubical.DataTextField = "Name";
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, with no message to the user, so a failed load shows up
                // as empty lists.
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Reloads the subcategory list for the chosen category, sending the category's display
        /// text rather than its value. When nothing comes back, the list is cleared and holds only
        /// "--No Subcategories--", whose value is "". lnkSave_Click would then send "" as the
        /// subcategory.
        /// </summary>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem.Text is trimmed, so padding in a category name does not change the
                // lookup key.
                DataSet ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadSubCategory", ddlCategory.SelectedItem.Text.Trim());
                // The null, table-count and row-count checks send every kind of empty result to
                // the else branch rather than throwing.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    ddlSubCategory.DataSource = ds.Tables[0];
                    ddlSubCategory.DataValueField = "Id";
                    ddlSubCategory.DataTextField = "Name";
                    ddlSubCategory.DataBind();
                    // The placeholder here has the value "", not the "0" used by LoadInitialData.
                    // A save made with this placeholder selected therefore sends "" for the
                    // subcategory.
                    ddlSubCategory.Items.Insert(0, new ListItem("--Select--", ""));
                }
                else
                {
                    // Clear is needed here because no DataBind runs to replace the old items.
                    ddlSubCategory.Items.Clear();
                    ddlSubCategory.Items.Insert(0, new ListItem("--No Subcategories--", ""));
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user and also logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Works from the other direction: choosing a subcategory rebinds the category list with
        /// the category found for that subcategory's text, and selects it.
        /// </summary>
        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                // The "LoadCategory" action is looked up by the subcategory's display text.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadCategory", ddlSubCategory.SelectedItem.Text.Trim());
                // Tables[0] is read with no null or table-count check. An empty DataSet throws
                // here, and the catch shows and logs the error.
                if (ds.Tables[0].Rows.Count > 0)
                {                
                    ddlCategory.DataSource = ds.Tables[0];
                    // After this rebinding, the category values come from the Code column instead
                    // of Id. lnkSave_Click then sends ddlCategory.SelectedValue as that Code.
                    ddlCategory.DataValueField = "Code"; 
                    ddlCategory.DataTextField = "Name";
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, "0"));
                    // Index 1 is the first returned row, because index 0 is the placeholder
                    // inserted just above.
                    ddlCategory.SelectedIndex = 1;
                }
            }
            catch(Exception ex)
            {
                // Errors are shown to the user and logged with sFormName.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Accepts PDF and the four Excel Open XML extensions, ignoring case. For example,
        /// "Spec.PDF" gives ".pdf" and passes, while "notes.docx" fails. A null name becomes "" and
        /// has no extension, so it fails, as does a name with no extension at all.
        /// </summary>
        private static bool IsDocumentFile(string fileName)
        {
            string extension = Path.GetExtension(fileName ?? "").ToLowerInvariant();
            return extension == ".pdf" || extension == ".xlsx" || extension == ".xlsm" || extension == ".xltx" || extension == ".xltm";
        }
        /// <summary>
        /// Saves the edited asset in a fixed order. It first refuses assets that are already
        /// assigned, then reads the optional image and checks all five document uploads before any
        /// file is written. Next it builds one document row per slot, parses the number fields, and
        /// calls fncEditAssetDetails once with every value. Any exception, including a parse
        /// failure, a missing ViewState path or a missing session user, stops the save and shows
        /// the exception message.
        /// </summary>
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            // Stays null when no image is uploaded, and null is then what reaches
            // fncEditAssetDetails.
            byte[] fileContent = null;
            // The four yes/no choices are sent as the strings "0" or "1". Each starts at "0" and
            // becomes "1" only when its matching option is selected.
            string sMaintenancePlan = "0";
            string sselectAMClevel = "0";
            string swarrantyexpire = "0";
            string sComprehensiveAMC = "0";
            // The number fields default to 0, so an empty box is saved as 0 rather than rejected.
            int AMCamount = 0; int TotalCost = 0;
            int usefullife = 0; int salvagevalue = 0;
            int unitprice = 0; int purchaseprice = 0;
            decimal rate = 0;
            string unit = string.Empty;
            // Only one of the two date pairs is filled, depending on the maintenance plan, and the
            // other pair is sent as empty strings.
            string swarrantystrtdate = string.Empty;
            string swarrantyenddate = string.Empty;
            string AMCStrtDate = string.Empty;
            string AMCEndDate = string.Empty;

            string pdfp = string.Empty;
            string pdfp1 = string.Empty;
            string pdfp2 = string.Empty;
            string pdfp3 = string.Empty;
            string pdfp4 = string.Empty;
            // dtdoc carries the document list to fncEditAssetDetails. Every slot adds exactly one
            // row in one branch or the other, so the table always holds five rows when the call is
            // reached.
            DataTable dtdoc = new DataTable();
            DataTable dtTab1 = new DataTable();
            try
            {
                // Rows[0] is read directly, so an empty result throws, and the catch shows its
                // message. Only the exact string "Y" blocks the edit.
                string check = BLL.Master.clsAssetDetails.fncGetCheckForEdit(ddlAssetCode.SelectedItem.Text).Rows[0]["isAssigned"].ToString();
                if(check == "Y")
                {
                    JSAlert.Show("This Asset Cannot be Edit. Is Already Assigned");
                    return;
                }

                // All three columns are untyped strings. FileContent holds a file path on the
                // server, not the file's bytes.
                dtdoc.Columns.Add("AssetCode");
                dtdoc.Columns.Add("DocumentName");
                dtdoc.Columns.Add("FileContent");

                // The posted image bytes are copied into fileContent, sized by the posted
                // ContentLength.
                if (fuimage.HasFile && fuimage.PostedFile != null)
                {
                    HttpPostedFile documentfile = fuimage.PostedFile;
                    fileContent = new byte[documentfile.ContentLength];
                    documentfile.InputStream.Read(fileContent, 0, documentfile.ContentLength);
                }


                // All five uploads are checked before any SaveAs runs. A batch with a single wrong
                // file type therefore writes nothing to disk and changes nothing in the store.
                // Slots with no upload are skipped by HasFile.
                if ((FileUpload1.HasFile && !IsDocumentFile(FileUpload1.PostedFile.FileName)) ||
                    (FileUpload2.HasFile && !IsDocumentFile(FileUpload2.PostedFile.FileName)) ||
                    (FileUpload3.HasFile && !IsDocumentFile(FileUpload3.PostedFile.FileName)) ||
                    (FileUpload4.HasFile && !IsDocumentFile(FileUpload4.PostedFile.FileName)) ||
                    (FileUpload5.HasFile && !IsDocumentFile(FileUpload5.PostedFile.FileName)))
                {
                    JSAlert.Show("Only PDF or Excel documents can be uploaded.");
                    return;
                }

                //First Document

                string fileName = Path.GetFileName(FileUpload1.PostedFile.FileName);
                string fileExtension = Path.GetExtension(FileUpload1.PostedFile.FileName);
                // The FilePath setting is joined to the asset code and file name with no
                // separator, so the setting must end with a path separator. For example,
                // "D:\\Docs\\" with code "A100" and "spec.pdf" gives "D:\\Docs\\A100spec.pdf".
                string filePath = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
                if (FileUpload1.HasFile)
                {
                    // Prefixing the asset code keeps the same file name uploaded for two assets
                    // from landing on one path. Two uploads with the same name for one asset still
                    // share a path.
                    pdfp = filePath + ddlAssetCode.Text + fileName;
                    FileUpload1.SaveAs(pdfp);
                    // The row stores the label typed in txtDocument1 together with the saved path.
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument1.Text, pdfp);
                   
                }
                else
                {
                    // With no new upload, the path kept by ddlAssetCode_SelectedIndexChanged is
                    // reused. If no asset was chosen on this page, the ViewState entry is null,
                    // ToString throws, and the save stops with that message.
                    pdfp = this.ViewState["PDF"].ToString();
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument1.Text,pdfp);
                  
                }


                //Second Document

                string fileName1 = Path.GetFileName(FileUpload2.PostedFile.FileName);       
                // The second slot repeats the first: save the upload under FilePath plus asset
                // code, or reuse the ViewState path under "PDF1".
                string fileExtension1 = Path.GetExtension(FileUpload2.PostedFile.FileName);
                string filePath1 = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
                if (FileUpload2.HasFile)
                {
                    // The same FilePath, asset-code and file-name concatenation as the first slot,
                    // so the FilePath setting's trailing separator matters here too.
                    pdfp1 = filePath1 + ddlAssetCode.Text + fileName1;
                    FileUpload2.SaveAs(pdfp1);
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument2.Text, pdfp1);
                }
                else
                {
                    // Requires ViewState["PDF1"] from the asset selection, in the same way as the
                    // first slot.
                    pdfp1 = this.ViewState["PDF1"].ToString();
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument2.Text, pdfp1);  
                }


                //Third Document

                string fileName2 = Path.GetFileName(FileUpload3.PostedFile.FileName); 
                // The third slot pairs FileUpload3 with txtDocument3 and the ViewState key "PDF2".
                string fileExtension2 = Path.GetExtension(FileUpload3.PostedFile.FileName);
                string filePath2 = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
                if (FileUpload3.HasFile)
                {
                    pdfp2 = filePath2 + ddlAssetCode.Text + fileName2;
                    FileUpload3.SaveAs(pdfp2);
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument3.Text, pdfp2);               
                }
                else
                {
                    // The ViewState key is numbered one below the slot, so the third slot reads
                    // "PDF2".
                    pdfp2 = this.ViewState["PDF2"].ToString();
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument3.Text, pdfp2);   
                }


                //Fourth Document

                string fileName3 = Path.GetFileName(FileUpload4.PostedFile.FileName);        
                // The fourth slot pairs FileUpload4 with txtDocument4 and the ViewState key
                // "PDF3".
                string fileExtension3 = Path.GetExtension(FileUpload4.PostedFile.FileName);
                string filePath3 = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
                if (FileUpload4.HasFile)
                {
                    pdfp3 = filePath3 + ddlAssetCode.Text + fileName3;
                    FileUpload4.SaveAs(pdfp3);
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument4.Text, pdfp3);
                }
                else
                {
                    // A kept path for the fourth slot comes from "PDF3".
                    pdfp3 = this.ViewState["PDF3"].ToString();
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument4.Text, pdfp3);

                }


                //Fifth Document

                string fileName4 = Path.GetFileName(FileUpload5.PostedFile.FileName);
                // The fifth slot pairs FileUpload5 with txtDocument5 and the ViewState key "PDF4".
                string fileExtension4 = Path.GetExtension(FileUpload5.PostedFile.FileName);
                string filePath4 = System.Configuration.ConfigurationManager.AppSettings["FilePath"];
                if (FileUpload5.HasFile)
                {
                    pdfp4 = filePath4 + ddlAssetCode.Text + fileName4;
                    FileUpload5.SaveAs(pdfp4);
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument5.Text, pdfp4);
                }
                else
                {
                    // A kept path for the fifth slot comes from "PDF4". This completes the five
                    // rows in dtdoc.
                    pdfp4 = this.ViewState["PDF4"].ToString();
                    dtdoc.Rows.Add(ddlAssetCode.Text, txtDocument5.Text, pdfp4);
                }


                   // Only the exact value "Warranty", after trimming, counts as a warranty plan.
                   // Any other choice, or none, is sent as "0".
                   if (rbtMaintenancePlan.SelectedValue.Trim() == "Warranty")
                   {
                       sMaintenancePlan = "1";
                   }
                   // Any AMC level other than "AMC" is sent as "0".
                   if (ddlSelectAMClevel.SelectedValue == "AMC")
                   {
                       sselectAMClevel = "1";
                   }
                   // The warranty-expiry caution is "1" only for the trimmed value "Yes".
                   if (rbtWarrantyExpire.SelectedValue.Trim() == "Yes")
                   {
                       swarrantyexpire = "1";
                   }
                   if (txtAMCamount.Text.Trim() != "")
                   {
                       // Int32.Parse accepts only whole numbers, with no group separators. For
                       // example, "1500" parses, but "1500.50" or "1,500" throws a
                       // FormatException, which stops the save and shows the message.
                       AMCamount= Int32.Parse(txtAMCamount.Text.Trim());
                   }
                   if (txtTotalCost.Text.Trim() != "")
                   {
                       // Total cost follows the same whole-number rule, so fractional costs cannot
                       // be saved from this box.
                       TotalCost = Int32.Parse(txtTotalCost.Text.Trim()); 
                   }
                   if (txtUsefulLife.Text.Trim() != "")
                   {
                       usefullife = Int32.Parse(txtUsefulLife.Text.Trim());
                   }
                   if (txtSalvageValue.Text.Trim() != "")
                   {
                       salvagevalue = Int32.Parse(txtSalvageValue.Text.Trim());
                   }
                   if (txtRateofDepreciation.Text.Trim() != "")
                   {
                        // A trailing percent sign is allowed. "12.5%" splits to "12.5" and gives
                        // 12.5m, and "10" gives 10m. decimal.Parse uses the server's culture for
                        // the decimal separator.
                        rate = decimal.Parse(txtRateofDepreciation.Text.Trim().Split('%')[0]);
                   }
                // Prevent user from changing it later
                txtRateofDepreciation.Attributes.Add("readonly", "readonly");
                    if (txtUnit.Text.Trim() != "")
                   {
                    unit = txtUnit.Text.Trim();
                   }
                   if (txtUnitPrice.Text.Trim() != "")
                   {
                       // Unit price and purchase price are parsed as whole numbers, in the same
                       // way as the amounts above.
                       unitprice = Int32.Parse(txtUnitPrice.Text.Trim());
                   }
                   if (txtPurchasePrice.Text.Trim() != "")
                   {
                       purchaseprice = Int32.Parse(txtPurchasePrice.Text.Trim()); 
                   }
                   // Only the trimmed value "Comprehensive AMC" sets the flag to "1".
                   if (rbtAMClevel.SelectedValue.Trim() == "Comprehensive AMC")
                   {
                       sComprehensiveAMC = "1";
                   }
                   // The form has one pair of date boxes. Under a warranty plan they go to the
                   // warranty dates, otherwise to the AMC dates. ddlAssetCode_SelectedIndexChanged
                   // fills the same boxes by the same rule.
                   if (sMaintenancePlan == "1")
                   {
                       swarrantystrtdate = txtStartDate.Text.Trim();
                       swarrantyenddate = txtEndDate.Text.Trim();

                   }
                   else
                   {
                       AMCStrtDate = txtStartDate.Text.Trim() ;
                       AMCEndDate = txtEndDate.Text.Trim();

                   }
                // Values are passed in the fixed order the business method takes them. The asset
                // code is the selected text and the method is ddlMethod's text, while most lists
                // pass their selected value. Session["UserName"] must be set, or ToString throws
                // and the save stops. The dates are passed as the raw text of the boxes.
                bool bRet = BLL.Master.clsAssetDetails.fncEditAssetDetails(ddlAssetCode.SelectedItem.Text, txtAssetName.Text.Trim(),
                       ddlClass.SelectedValue.Trim(), ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(),
                       ddlDepartment.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(),
                       ddlBrand.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), txtModel.Text.Trim(), txtSerial.Text.Trim(),
                       ddlVendor.SelectedValue.Trim(), txtDateAcquired.Text.Trim(), ddlStatus.SelectedValue.Trim(), sMaintenancePlan,
                        swarrantystrtdate, swarrantyenddate,
                       swarrantyexpire, sselectAMClevel, ddlAMCvendor.SelectedValue.Trim(), AMCStrtDate, AMCEndDate, AMCamount,
                       sComprehensiveAMC, ddlMethod.SelectedItem.Text.Trim(), TotalCost, usefullife, salvagevalue, rate,
                       fileContent, Session["UserName"].ToString(), unit,unitprice, purchaseprice, ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoomNo.SelectedValue.Trim(),
                       dtdoc);
                // A false result shows nothing and leaves the form as it was.
                if (bRet == true)
                {
                    JSAlert.Show("Asset Updated Successfully");
                    // LoadInitialData binds every list again from fresh data. The text boxes are
                    // then emptied, but the ViewState document paths are left untouched.
                    LoadInitialData();
                    txtAssetName.Text = "";
                    txtUnit.Text = "";
                    txtUnitPrice.Text = "";
                    txtPurchasePrice.Text = "";
                    txtModel.Text = ""; txtSerial.Text = ""; txtAMCamount.Text = "";
                    txtTotalCost.Text = ""; txtUsefulLife.Text = ""; txtSalvageValue.Text = ""; txtRateofDepreciation.Text = ""; txtDateAcquired.Text = "";
                    txtDocument1.Text = ""; txtDocument2.Text = ""; txtDocument3.Text = ""; txtDocument4.Text = ""; txtDocument5.Text = "";
                    txtStartDate.Text = ""; txtEndDate.Text = ""; txtAMCamount.Text = ""; txtTotalCost.Text = "";

                }
             }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
            }
               
        }

        /// <summary>
        /// Sends the first slot's stored document. The path comes from Rows[0] of the "GetData"
        /// result, whatever name the box shows. A path ending in ".pdf" (any case) goes through
        /// PdfSharp into the response. Any other path is opened as an Excel workbook, and the
        /// stored file is sent as an attachment.
        /// </summary>
        protected void lnkDownload_Click1(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            // The lookup uses ddlAssetCode.Text, which is the selected value and equals the asset
            // code for a real selection.
            dtAssetDetails = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetData", ddlAssetCode.Text.Trim());
            // An empty name box is taken to mean there is no document in this slot, and the user
            // gets "No Files to Download.".
            if (txtDocument1.Text.Trim() != "")
            {
                // This read sits before the try, so the "GetData" result must have at least one
                // row, or the exception leaves the handler unlogged.
                string filepath = dtAssetDetails.Rows[0]["FileContent"].ToString().Trim();
                try
                {
                    string fileName = Path.GetFileName(filepath);
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // The file is opened from the stored path on the server's disk and
                        // re-saved into memory rather than streamed from disk as it is.
                        PdfDocument document = PdfReader.Open(filepath, PdfDocumentOpenMode.Modify);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // A PDF with zero pages is not saved, so the stream stays empty and a
                            // zero-length body is sent.
                            if (document.PageCount > 0)
                            {
                                document.Save(stream);
                            }
                            // Clear throws away the page markup already buffered, so the response
                            // body holds only the PDF bytes.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + fileName + "','_blank')"; ;
                            ClientScript.RegisterStartupScript(GetType(), "OpenPDF", script, true);
                            // Flush sends the PDF bytes. SuppressContent then stops the page from
                            // writing its own HTML after them.
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Any extension other than ".pdf" reaches this branch, so the upload check
                        // in lnkSave_Click is what limits it to Excel files.
                        using (XLWorkbook wb = new XLWorkbook(filepath))
                        {
                            ////Read the first Sheet from Excel file.
                            IXLWorksheet workSheet = wb.Worksheet(1);
                            //Create a new DataTable.
                            DataTable dt = new DataTable();
                            DataTable dtnew = new DataTable();
                            //Loop through the Worksheet rows.
                            bool firstRow = true;
                            int ColCount = 0;
                            int iCnt = 1;
                            // The number of rows read is the count of rows whose first cell is
                            // non-empty, read from row 1 on. If column A has values in rows 1 to 3
                            // and 5, the count is 4: rows 1 to 4 are read, including the blank row
                            // 4, and row 5 is not.
                            foreach (IXLRow row in workSheet.Rows(1, workSheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (firstRow)
                                {
                                    // Row 1 supplies the column names and fixes ColCount. A
                                    // repeated header text makes Columns.Add throw a
                                    // DuplicateNameException, and an empty header gets a default
                                    // column name.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dt.Columns.Add(cell.Value.ToString());
                                        ColCount += 1;
                                    }
                                    firstRow = false;
                                }
                                else
                                {
                                    // Each data row reads cells 1 to ColCount, so cells to the
                                    // right of the last header are ignored.
                                    int i = 0;
                                    //Add rows to DataTable.
                                    dt.Rows.Add();
                                    foreach (IXLCell cell in row.Cells(1, ColCount))
                                    {
                                        if (i == 0)
                                        {
                                            // The first column is overwritten with a running
                                            // number. For example, three data rows get 1, 2 and 3
                                            // whatever the sheet held there.
                                            dt.Rows[dt.Rows.Count - 1][i] = iCnt;
                                            iCnt++;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][i] = cell.Value.ToString();
                                        }
                                        i++;
                                    }
                                }
                                
                            }
                            // With data rows, dtnew becomes the same table as dt. With only a
                            // header row, dtnew stays the empty table with no columns.
                            if (dt.Rows.Count > 0)
                            {
                                dtnew = dt;
                                dtnew.AcceptChanges();
                            }
                            // This name becomes the worksheet name when the table is added to
                            // xlWB.
                            dtnew.TableName = "Document";
                            //Export the Excel file.
                            using (XLWorkbook xlWB = new XLWorkbook())
                            {
                                xlWB.Worksheets.Add(dtnew);
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                // The download is named after the stored file, including the
                                // asset-code prefix added when it was uploaded.
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // TransmitFile sends the stored workbook from disk as it is, and
                                // Response.End then ends the request.
                                Response.TransmitFile(filepath);
                                Response.End();
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    xlWB.SaveAs(stream);
                                    //Write the Excel file to the Stream and send it to Client.
                                    stream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();
                                }
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Failures are logged with sfrmName and not shown, so a failed download leaves
                    // the page as it was.
                    DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Shown when the first document box is empty.
                JSAlert.Show("No Files to Download.");
            }
        }

        /// <summary>
        /// Sends the second slot's document. Unlike lnkDownload_Click1, it finds the row whose
        /// DocumentName equals the box text, then branches on the extension into the same PDF or
        /// Excel handling.
        /// </summary>
        protected void lnkDownload_Click2(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            // The same "GetData" lookup as the first handler, keyed by the selected asset code.
            dtAssetDetails = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetData", ddlAssetCode.Text.Trim());
            // An empty second name box means there is nothing to download.
            if (txtDocument2.Text.Trim() != "")
            {
                try
                {
                    // The row is found by the name in the box: after a document is deleted the
                    // rows no longer follow the boxes.
                    string filepath = dtAssetDetails.Rows.Cast<DataRow>().First(r => r["DocumentName"].ToString().Trim() == txtDocument2.Text.Trim())["FileContent"].ToString().Trim();
                    // The file name and extension come from the stored path, not from the label
                    // shown in the box.
                    string fileName = Path.GetFileName(filepath);
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // As in the first slot, the PDF is read from the server path and re-saved
                        // into memory.
                        PdfDocument document = PdfReader.Open(filepath, PdfDocumentOpenMode.Modify);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // A PDF with zero pages leaves the stream empty.
                            if (document.PageCount > 0)
                            {
                                document.Save(stream);
                            }
                            // Clearing and then suppressing content keeps the page HTML out of the
                            // PDF response.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + fileName + "','_blank')"; ;
                            ClientScript.RegisterStartupScript(GetType(), "OpenPDF", script, true);
                            // Flush sends the bytes, and SuppressContent stops any further page
                            // output.
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Non-PDF paths are opened with ClosedXML as workbooks.
                        using (XLWorkbook wb = new XLWorkbook(filepath))
                        {
                            ////Read the first Sheet from Excel file.
                            IXLWorksheet workSheet = wb.Worksheet(1);
                            //Create a new DataTable.
                            DataTable dt = new DataTable();
                            DataTable dtnew = new DataTable();
                            //Loop through the Worksheet rows.
                            bool firstRow = true;
                            int ColCount = 0;
                            int iCnt = 1;
                            // The same row-count rule as the first handler: count the non-empty
                            // first cells, then read that many rows from row 1.
                            foreach (IXLRow row in workSheet.Rows(1, workSheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (firstRow)
                                {
                                    // The header row fixes the column names and ColCount for the
                                    // data rows.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dt.Columns.Add(cell.Value.ToString());
                                        ColCount += 1;
                                    }
                                    firstRow = false;
                                }
                                else
                                {
                                    int i = 0;
                                    //Add rows to DataTable.
                                    dt.Rows.Add();
                                    // Only the first ColCount cells of each data row are copied.
                                    foreach (IXLCell cell in row.Cells(1, ColCount))
                                    {
                                        if (i == 0)
                                        {
                                            // The first column is replaced with a counter starting
                                            // at 1.
                                            dt.Rows[dt.Rows.Count - 1][i] = iCnt;
                                            iCnt++;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][i] = cell.Value.ToString();
                                        }
                                        i++;
                                    }
                                }
                            }

                            // dtnew refers to dt only when at least one data row was read.
                            if (dt.Rows.Count > 0)
                            {
                                dtnew = dt;
                                dtnew.AcceptChanges();
                            }  


                            // The table name becomes the sheet name in the workbook built below.
                            dtnew.TableName = "Document";
                            //Export the Excel file.
                            using (XLWorkbook xlWB = new XLWorkbook())
                            {
                                xlWB.Worksheets.Add(dtnew);
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // The stored file itself is what TransmitFile sends to the client.
                                Response.TransmitFile(filepath);
                                Response.End();
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    xlWB.SaveAs(stream);
                                    //Write the Excel file to the Stream and send it to Client.
                                    stream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();
                                }
                            }   
                        }
                    }



                }
                catch (Exception ex)
                {
                    // Errors are logged only, with no message to the user.
                    DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Shown when the second box is empty.
                JSAlert.Show("No Files to Download.");
            }
        }
        /// <summary>
        /// Sends the third slot's document, found by matching the text of txtDocument3 against
        /// DocumentName, with the same PDF and Excel handling.
        /// </summary>
        protected void lnkDownload_Click3(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            // The document rows are fetched again on every click, so a document deleted in this
            // session is no longer found.
            dtAssetDetails = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetData", ddlAssetCode.Text.Trim()); 
            // An empty third box gives the "No Files to Download." message.
            if (txtDocument3.Text.Trim() != "")
            {
                try
                {
                    // First throws an InvalidOperationException when no row has this name, and the
                    // catch logs it. When names repeat, the first matching row wins.
                    string filepath = dtAssetDetails.Rows.Cast<DataRow>().First(r => r["DocumentName"].ToString().Trim() == txtDocument3.Text.Trim())["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filepath);
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // The PDF is loaded from the stored server path.
                        PdfDocument document = PdfReader.Open(filepath, PdfDocumentOpenMode.Modify);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // PDFs with no pages leave the stream empty.
                            if (document.PageCount > 0)
                            {
                                document.Save(stream);
                            }
                            // Clear drops the buffered page output before the PDF bytes are
                            // written.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + fileName + "','_blank')"; ;
                            ClientScript.RegisterStartupScript(GetType(), "OpenPDF", script, true);
                            // Flush sends the PDF, and SuppressContent keeps the page HTML out.
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Workbook handling matches the other slots.
                        using (XLWorkbook wb = new XLWorkbook(filepath))
                        {
                            ////Read the first Sheet from Excel file.
                            IXLWorksheet workSheet = wb.Worksheet(1);
                            //Create a new DataTable.
                            DataTable dt = new DataTable();
                            DataTable dtnew = new DataTable();
                            //Loop through the Worksheet rows.
                            bool firstRow = true;
                            int ColCount = 0;
                            int iCnt = 1;
                            // The number of rows read is the count of non-empty first cells,
                            // counted from row 1.
                            foreach (IXLRow row in workSheet.Rows(1, workSheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (firstRow)
                                {
                                    // The header cells become the DataTable columns.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dt.Columns.Add(cell.Value.ToString());
                                        ColCount += 1;
                                    }
                                    firstRow = false;
                                }
                                else
                                {
                                    int i = 0;
                                    //Add rows to DataTable.
                                    dt.Rows.Add();
                                    // Data cells are read up to ColCount only.
                                    foreach (IXLCell cell in row.Cells(1, ColCount))
                                    {
                                        if (i == 0)
                                        {
                                            // The counter replaces the first column's values with
                                            // 1, 2, 3 and so on.
                                            dt.Rows[dt.Rows.Count - 1][i] = iCnt;
                                            iCnt++;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][i] = cell.Value.ToString();
                                        }
                                        i++;
                                    }
                                }
                            }

                            // Without data rows, dtnew stays an empty table.
                            if (dt.Rows.Count > 0)
                            {
                                dtnew = dt;
                                dtnew.AcceptChanges();
                            }

                            // This slot names the sheet "document" in lower case, unlike the other
                            // four slots.
                            dtnew.TableName = "document";
                            //Export the Excel file.
                            using (XLWorkbook xlWB = new XLWorkbook())
                            {
                                xlWB.Worksheets.Add(dtnew);
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // The client receives the stored file through TransmitFile, and
                                // the request ends there.
                                Response.TransmitFile(filepath);
                                Response.End();
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    xlWB.SaveAs(stream);
                                    //Write the Excel file to the Stream and send it to Client.
                                    stream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();
                                }
                            }  
                        }
                    }



                }
                catch (Exception ex)
                {
                    // Failures are logged only.
                    DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Shown when the third box is empty.
                JSAlert.Show("No Files to Download.");
            }
        }
        /// <summary>
        /// Sends the fourth slot's document, found by matching the text of txtDocument4 against
        /// DocumentName.
        /// </summary>
        protected void lnkDownload_Click4(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            // Document rows are fetched again for the selected asset code.
            dtAssetDetails = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetData", ddlAssetCode.Text.Trim());
            // An empty fourth box means there is no document to send.
            if (txtDocument4.Text.Trim() != "")
            {
                try
                {
                    // An unmatched name makes First throw, and the catch logs it. Duplicate names
                    // resolve to the first row.
                    string filepath = dtAssetDetails.Rows.Cast<DataRow>().First(r => r["DocumentName"].ToString().Trim() == txtDocument4.Text.Trim())["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filepath);
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // The PDF is read from the stored path.
                        PdfDocument document = PdfReader.Open(filepath, PdfDocumentOpenMode.Modify);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // A PDF with zero pages is not saved into the stream.
                            if (document.PageCount > 0)
                            {
                                document.Save(stream);
                            }
                            // The buffered page output is cleared so that only the PDF goes out.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + fileName + "','_blank')"; ;
                            ClientScript.RegisterStartupScript(GetType(), "OpenPDF", script, true);
                            // Flush sends the PDF, and SuppressContent prevents the page HTML from
                            // following it.
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Other extensions are treated as workbooks.
                        using (XLWorkbook wb = new XLWorkbook(filepath))
                        {
                            ////Read the first Sheet from Excel file.
                            IXLWorksheet workSheet = wb.Worksheet(1);
                            //Create a new DataTable.
                            DataTable dt = new DataTable();
                            DataTable dtnew = new DataTable();
                            //Loop through the Worksheet rows.
                            bool firstRow = true;
                            int ColCount = 0;
                            int iCnt = 1;
                            // The row range is row 1 up to the count of non-empty first cells.
                            foreach (IXLRow row in workSheet.Rows(1, workSheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (firstRow)
                                {
                                    // The first row fixes the columns and their count.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dt.Columns.Add(cell.Value.ToString());
                                        ColCount += 1;
                                    }
                                    firstRow = false;
                                }
                                else
                                {
                                    int i = 0;
                                    //Add rows to DataTable.
                                    dt.Rows.Add();
                                    // Data rows are limited to ColCount cells.
                                    foreach (IXLCell cell in row.Cells(1, ColCount))
                                    {
                                        if (i == 0)
                                        {
                                            // The first column is renumbered from 1.
                                            dt.Rows[dt.Rows.Count - 1][i] = iCnt;
                                            iCnt++;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][i] = cell.Value.ToString();
                                        }
                                        i++;
                                    }
                                }
                            }

                            // dtnew stays empty unless data rows exist.
                            if (dt.Rows.Count > 0)
                            {
                                dtnew = dt;
                                dtnew.AcceptChanges();
                            }


                            // The table name becomes the worksheet name.
                            dtnew.TableName = "Document";
                            //Export the Excel file.
                            using (XLWorkbook xlWB = new XLWorkbook())
                            {
                                xlWB.Worksheets.Add(dtnew);
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // The stored file is sent as the attachment.
                                Response.TransmitFile(filepath);
                                Response.End();
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    xlWB.SaveAs(stream);
                                    //Write the Excel file to the Stream and send it to Client.
                                    stream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();
                                }
                            }  
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors are logged with sfrmName.
                    DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Shown when the fourth box is empty.
                JSAlert.Show("No Files to Download.");
            }
        }
        /// <summary>
        /// Sends the fifth slot's document, found by matching the text of txtDocument5 against
        /// DocumentName.
        /// </summary>
        protected void lnkDownload_Click5(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            // Fetches the same asset document rows as the other download handlers.
            dtAssetDetails = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetData", ddlAssetCode.Text.Trim());
            // An empty fifth box gives the "No Files to Download." message.
            if (txtDocument5.Text.Trim() != "")
            {
                try
                {
                    // First throws when no row matches, and the catch logs it. With repeated
                    // names, the first row is used.
                    string filepath = dtAssetDetails.Rows.Cast<DataRow>().First(r => r["DocumentName"].ToString().Trim() == txtDocument5.Text.Trim())["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filepath);
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // The PDF is loaded from disk at the stored path.
                        PdfDocument document = PdfReader.Open(filepath, PdfDocumentOpenMode.Modify);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // A document with no pages leaves the stream empty.
                            if (document.PageCount > 0)
                            {
                                document.Save(stream);
                            }
                            // Clearing the response keeps the page markup out of the PDF body.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + fileName + "','_blank')"; ;
                            ClientScript.RegisterStartupScript(GetType(), "OpenPDF", script, true);
                            // Flush sends the PDF, and SuppressContent keeps the page HTML out.
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Non-PDF files go through ClosedXML.
                        using (XLWorkbook wb = new XLWorkbook(filepath))
                        {
                            ////Read the first Sheet from Excel file.
                            IXLWorksheet workSheet = wb.Worksheet(1);
                            //Create a new DataTable.
                            DataTable dt = new DataTable();
                            DataTable dtnew = new DataTable();
                            //Loop through the Worksheet rows.
                            bool firstRow = true;
                            int ColCount = 0;
                            int iCnt = 1;
                            // The rows read run from row 1 up to the count of non-empty first
                            // cells.
                            foreach (IXLRow row in workSheet.Rows(1, workSheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (firstRow)
                                {
                                    // Header cells define the columns and ColCount.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dt.Columns.Add(cell.Value.ToString());
                                        ColCount += 1;
                                    }
                                    firstRow = false;
                                }
                                else
                                {
                                    int i = 0;
                                    //Add rows to DataTable.
                                    dt.Rows.Add();
                                    // Only cells 1 to ColCount are read from each data row.
                                    foreach (IXLCell cell in row.Cells(1, ColCount))
                                    {
                                        if (i == 0)
                                        {
                                            // The first column becomes a running number from 1.
                                            dt.Rows[dt.Rows.Count - 1][i] = iCnt;
                                            iCnt++;
                                        }
                                        else
                                        {
                                            dt.Rows[dt.Rows.Count - 1][i] = cell.Value.ToString();
                                        }
                                        i++;
                                    }
                                }
                            }

                            // dtnew refers to dt only when data rows were read.
                            if (dt.Rows.Count > 0)
                            {
                                dtnew = dt;
                                dtnew.AcceptChanges();
                            }


                            // The table name becomes the sheet name.
                            dtnew.TableName = "Document";
                            //Export the Excel file.
                            using (XLWorkbook xlWB = new XLWorkbook())
                            {
                                xlWB.Worksheets.Add(dtnew);
                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // TransmitFile sends the stored workbook.
                                Response.TransmitFile(filepath);
                                Response.End();
                                using (MemoryStream stream = new MemoryStream())
                                {
                                    xlWB.SaveAs(stream);
                                    //Write the Excel file to the Stream and send it to Client.
                                    stream.WriteTo(Response.OutputStream);
                                    Response.Flush();
                                    Response.End();
                                }
                            }     
                        }
                    }
                    

                }
                catch (Exception ex)
                {
                    // Failures are logged only.
                    DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }

            else
            {
                // Shown when the fifth box is empty.
                JSAlert.Show("No Files to Download.");
            }
        }
        /// <summary>
        /// Deletes the first slot's document, keyed by asset code and the name shown in the box. On
        /// success, the box is emptied and made editable so a new name can be typed for a
        /// replacement upload. ViewState["PDF"] keeps the old path, so a save with no new upload
        /// for this slot still sends that path, now with an empty name.
        /// </summary>
        protected void lnkDelete_Click1(object sender, EventArgs e)
        {
            try
            {
                // The trimmed box text is the key, so an empty box sends an empty name to the
                // delete.
                bool bRet = BLL.Master.clsAssetDetails.fncDeleteAssetDocument(ddlAssetCode.Text.Trim(), txtDocument1.Text.Trim());
                if (bRet == true)
                {
                    txtDocument1.Text = "";
                    txtDocument1.ReadOnly = false;
                    // With a false result, no message is shown and the box keeps its name.
                    JSAlert.Show("File Deleted succesfully.");
                }

            }
            catch (Exception ex)
            {
                // Exceptions are both shown and logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

        }
        /// <summary>
        /// Same as the first delete, for the second slot and txtDocument2. ViewState["PDF1"] is
        /// left as it was.
        /// </summary>
        protected void lnkDelete_Click2(object sender, EventArgs e)
        {
            try
            {
                bool bRet = BLL.Master.clsAssetDetails.fncDeleteAssetDocument(ddlAssetCode.Text.Trim(), txtDocument2.Text.Trim());
                // Only a true result clears the box.
                if (bRet == true)
                {
                    txtDocument2.Text = "";
                    txtDocument2.ReadOnly = false;
                    JSAlert.Show("File Deleted succesfully.");
                }

            }
            catch (Exception ex)
            {
                // Errors are shown and logged with sfrmName.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Same as the first delete, for the third slot and txtDocument3. ViewState["PDF2"] is left
        /// as it was.
        /// </summary>
        protected void lnkDelete_Click3(object sender, EventArgs e)
        {
            try
            {
                bool bRet = BLL.Master.clsAssetDetails.fncDeleteAssetDocument(ddlAssetCode.Text.Trim(), txtDocument3.Text.Trim());
                // Only a true result clears the box.
                if (bRet == true)
                {
                    txtDocument3.Text = "";
                    txtDocument3.ReadOnly = false;
                    JSAlert.Show("File Deleted succesfully.");
                }

            }
            catch (Exception ex)
            {
                // Errors are shown and logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Same as the first delete, for the fourth slot and txtDocument4. ViewState["PDF3"] is
        /// left as it was.
        /// </summary>
        protected void lnkDelete_Click4(object sender, EventArgs e)
        {
            try
            {
                bool bRet = BLL.Master.clsAssetDetails.fncDeleteAssetDocument(ddlAssetCode.Text.Trim(), txtDocument4.Text.Trim());
                // Only a true result clears the box.
                if (bRet == true)
                {
                    txtDocument4.Text = "";
                    txtDocument4.ReadOnly = false;
                    JSAlert.Show("File Deleted succesfully.");

                }
            }
            catch (Exception ex)
            {
                // Errors are shown and logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Same as the first delete, for the fifth slot and txtDocument5. ViewState["PDF4"] is left
        /// as it was.
        /// </summary>
        protected void lnkDelete_Click5(object sender, EventArgs e)
        {
            try
            {
                bool bRet = BLL.Master.clsAssetDetails.fncDeleteAssetDocument(ddlAssetCode.Text.Trim(), txtDocument5.Text.Trim());
                // Only a true result clears the box.
                if (bRet == true)
                {
                    txtDocument5.Text = "";
                    txtDocument5.ReadOnly = false;
                    JSAlert.Show("File Deleted succesfully.");
                }

            }
            catch (Exception ex)
            {
                // Errors are shown and logged.
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Fills the form for the chosen asset from the "GetDataforEdit" result. The asset fields
        /// come from row 0, and the first five rows each supply one document slot in row order. It
        /// also stores each slot's path in ViewState for lnkSave_Click. Any exception, for example
        /// a stored value missing from a dropdown, stops the filling part way and is only logged.
        /// </summary>
        protected void ddlAssetCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string Doc1 = ""; string Doc2 = ""; string Doc3 = ""; string Doc4 = ""; string Doc5 = "";
            try
            {
                // The boxes are emptied first so that names from a previous asset do not remain
                // when this asset has fewer documents.
                txtDocument1.Text = "";
                txtDocument2.Text = "";
                txtDocument3.Text = "";
                txtDocument4.Text = "";
                txtDocument5.Text = "";
                // SelectedItem.Text is the asset code. For the placeholder it is "--Select--",
                // which is expected to return no rows.
                dt = BLL.Master.clsAssetDetails.fncGetAssetDetails("GetDataforEdit", ddlAssetCode.SelectedItem.Text);
                if (dt.Rows.Count > 0)
                {
                    txtAssetName.Text = dt.Rows[0]["Description"].ToString().Trim();
                    // Setting SelectedValue to a value that is not in the list throws an
                    // ArgumentOutOfRangeException. The catch then logs it, and every field after
                    // this one stays unfilled.
                    ddlDepartment.SelectedValue = dt.Rows[0]["Department"].ToString().Trim();
                    ddlCategory.SelectedValue = dt.Rows[0]["Category"].ToString().Trim();
                    ddlSubCategory.SelectedValue = dt.Rows[0]["SubCategory"].ToString().Trim();
                    ddlLocation.SelectedValue = dt.Rows[0]["Location"].ToString().Trim();
                    ddlClass.SelectedValue = dt.Rows[0]["Class"].ToString().Trim();
                    ddlBrand.SelectedValue = dt.Rows[0]["Brand"].ToString().Trim();
                    ddlVendor.SelectedValue = dt.Rows[0]["VendorName"].ToString().Trim();
                    txtUnit.Text = dt.Rows[0]["Unit"].ToString().Trim();
                    txtUnitPrice.Text = dt.Rows[0]["UnitPrice"].ToString().Trim();
                    txtPurchasePrice.Text = dt.Rows[0]["PurchasePrice"].ToString().Trim();
                    txtModel.Text = dt.Rows[0]["Model"].ToString().Trim();
                    txtSerial.Text = dt.Rows[0]["SerialNo"].ToString().Trim();
                    // Dates are shown exactly as the stored value converts to text. lnkSave_Click
                    // sends the box text back unchanged.
                    txtDateAcquired.Text = dt.Rows[0]["DateAcquired"].ToString().Trim();
                    ddlStatus.SelectedValue = dt.Rows[0]["AssetStatus"].ToString().Trim();
                    // The rate is shown as it is stored. lnkSave_Click later accepts it with or
                    // without a trailing percent sign.
                    txtRateofDepreciation.Text = dt.Rows[0]["DepreciationRate"].ToString().Trim();
                    // Table for documents
                    if(dt.Rows.Count >= 1 && dt.Rows[0]["DocumentName"].ToString() != null)
                    {
                        txtDocument1.Text = dt.Rows[0]["DocumentName"].ToString().Trim();
                        // Doc1 to Doc5 hold the stored paths. Slots with no row keep "".
                        Doc1 = dt.Rows[0]["FileContent"].ToString().Trim();
                    }
                    if (dt.Rows.Count >= 2 && dt.Rows[1]["DocumentName"].ToString() != null)
                    {
                        txtDocument2.Text = dt.Rows[1]["DocumentName"].ToString().Trim();
                        Doc2 = dt.Rows[1]["FileContent"].ToString().Trim();
                    }
                    if (dt.Rows.Count >= 3 && dt.Rows[2]["DocumentName"].ToString() != null)
                    {
                        txtDocument3.Text = dt.Rows[2]["DocumentName"].ToString().Trim();
                        Doc3 = dt.Rows[2]["FileContent"].ToString().Trim();
                    }
                    if (dt.Rows.Count >= 4 && dt.Rows[3]["DocumentName"].ToString() != null)
                    {
                        txtDocument4.Text = dt.Rows[3]["DocumentName"].ToString().Trim();
                        Doc4 = dt.Rows[3]["FileContent"].ToString().Trim();
                    }
                    if (dt.Rows.Count >= 5 && dt.Rows[4]["DocumentName"].ToString() != null)
                    {
                        txtDocument5.Text = dt.Rows[4]["DocumentName"].ToString().Trim();
                        Doc5 = dt.Rows[4]["FileContent"].ToString().Trim();
                    }
                    // Only the file-name part of the stored path is kept and joined to the current
                    // FilePath setting. For example, a stored "...\\A100spec.pdf" becomes FilePath
                    // plus "A100spec.pdf". Because FilePath is always included, the string is
                    // non-empty whenever the setting is set. A slot with no document then stores
                    // just the folder path.
                    var fileName = Path.GetFileName(Doc1);
                    string pdfp = ConfigurationManager.AppSettings["FilePath"] + fileName;
                    if (!string.IsNullOrEmpty(pdfp))
                    {
                        // lnkSave_Click reads this key for the first slot when no new file is
                        // uploaded.
                        ViewState["PDF"] = pdfp;
                    }
                    var fileName1 = Path.GetFileName(Doc2);
                    string pdfp1 = ConfigurationManager.AppSettings["FilePath"] + fileName1;
                    if (!string.IsNullOrEmpty(pdfp1))
                    {
                        // The second slot's path, read by lnkSave_Click under "PDF1".
                        ViewState["PDF1"] = pdfp1;
                    }
                    var fileName2 = Path.GetFileName(Doc3);
                    string pdfp2 = ConfigurationManager.AppSettings["FilePath"] + fileName2;
                    if (!string.IsNullOrEmpty(pdfp2))
                    {
                        // The third slot's path, kept under "PDF2".
                        ViewState["PDF2"] = pdfp2;
                    }
                    var fileName3 = Path.GetFileName(Doc4);
                    string pdfp3 = ConfigurationManager.AppSettings["FilePath"] + fileName3;
                    if (!string.IsNullOrEmpty(pdfp3))
                    {
                        // The fourth slot's path, kept under "PDF3".
                        ViewState["PDF3"] = pdfp3;
                    }
                    var fileName4 = Path.GetFileName(Doc5);
                    string pdfp4 = ConfigurationManager.AppSettings["FilePath"] + fileName4;
                    if (!string.IsNullOrEmpty(pdfp4))
                    {
                        // The fifth slot's path, kept under "PDF4".
                        ViewState["PDF4"] = pdfp4;
                    }

                    // Bit columns convert to "True" or "False". The plan chosen here decides which
                    // stored date pair fills the shared date boxes, matching the rule in
                    // lnkSave_Click.
                    if (dt.Rows[0]["Warranty"].ToString().Trim() == "True")
                    {
                        rbtMaintenancePlan.SelectedValue = "Warranty";
                        txtStartDate.Text = dt.Rows[0]["WarrantyStartDate"].ToString().Trim();
                        txtEndDate.Text = dt.Rows[0]["WarrantyEndDate"].ToString().Trim();
                    }
                    else
                    {
                        rbtMaintenancePlan.SelectedValue = "Out of Warranty";
                        txtStartDate.Text = dt.Rows[0]["AMCStartDate"].ToString().Trim();
                        txtEndDate.Text = dt.Rows[0]["AMCEndDate"].ToString().Trim();
                    }
                    // Only "True" selects "Yes". False and DBNull both select "No".
                    if (dt.Rows[0]["WarrantyCaution"].ToString().Trim() == "True")
                    {
                        rbtWarrantyExpire.SelectedValue = "Yes";
                    }
                    else
                    {
                        rbtWarrantyExpire.SelectedValue = "No";
                    }
                    // Only "True" selects "AMC", and anything else selects "Non-AMC".
                    if (dt.Rows[0]["AMC"].ToString().Trim() == "True")
                    {
                        ddlSelectAMClevel.SelectedValue = "AMC";
                    }
                    else
                    {
                        ddlSelectAMClevel.SelectedValue = "Non-AMC";
                    }
                    // Unlike the SelectedValue assignments above, FindByValue returns null for an
                    // unknown vendor. IndexOf(null) gives -1, which clears the selection instead
                    // of throwing.
                    ddlAMCvendor.SelectedIndex = ddlAMCvendor.Items.IndexOf(ddlAMCvendor.Items.FindByValue(dt.Rows[0]["AMCVendor"].ToString().Trim()));
                    txtAMCamount.Text = dt.Rows[0]["AMCAmount"].ToString().Trim();
                    // A stored "True" selects "Comprehensive AMC", and any other value selects the
                    // non-comprehensive option.
                    if (dt.Rows[0]["ComprehensiveAMC"].ToString().Trim() == "True")
                    {
                        rbtAMClevel.SelectedValue = "Comprehensive AMC";
                    }
                    else
                    {
                        rbtAMClevel.SelectedValue = "Non-Comprehensive AMC";
                    }
                    // The stored method is matched against the values of ddlMethod, while
                    // lnkSave_Click sends its text. The two must match for a value to survive a
                    // round trip.
                    ddlMethod.SelectedValue = dt.Rows[0]["DepreciationMethod"].ToString().Trim();
                    txtTotalCost.Text = dt.Rows[0]["TotalCost"].ToString().Trim();
                    txtUsefulLife.Text = dt.Rows[0]["UsefulLife"].ToString().Trim();
                    txtSalvageValue.Text = dt.Rows[0]["SalvageValue"].ToString().Trim();
                    // The null and DBNull checks leave the preview untouched when no image is
                    // stored.
                    if (dt.Rows[0]["AssetImage"] != null && dt.Rows[0]["AssetImage"] != DBNull.Value)
                    {
                        byte[] bytes = (byte[])dt.Rows[0]["AssetImage"];
                        // The bytes are labelled as PNG whatever format they were uploaded in.
                        imgpreview.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(bytes, 0, bytes.Length);
                    }
                    // The preview script is registered even when no image was found, and then
                    // receives whatever ImageUrl already held.
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "script", "showpreviewNew(" + imgpreview.ImageUrl + ");", true);


                }
                else
                {
                    // No rows for the chosen code leads to a client popup, and the form fields are
                    // left as they were.
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Invalid Asset Code..!');", true);
                }
            }
            catch (Exception ex)
            {
                // Only logged, so a failure shows up as a partly filled form with no message.
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
