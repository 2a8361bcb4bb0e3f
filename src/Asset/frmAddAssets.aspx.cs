/*
 * An ASP.NET Web Forms page for entering one asset record. On the first request it loads a
 * multi-table DataSet and binds its tables, by position, to the lookup dropdowns, and shows the
 * next asset code. Category and subcategory changes re-query each other's lists. Saving writes up
 * to five uploaded documents to disk, parses the numeric and flag fields, and sends everything,
 * including the image bytes and a table of document paths, to the business layer in one call.
 * Printing fills a label template file and sends it to the selected printer. Hidden fields hdn1 to
 * hdn5 keep each upload slot from being written twice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlClient;
using System.Configuration;
using iTextSharp.text.pdf;
using ClosedXML.Excel;

namespace AssetMobileApplication.Asset
{
    public partial class frmAddAssets : System.Web.UI.Page
    {
        /// <summary>
        /// Placeholder text shown at index 0 of every dropdown bound in LoadInitialData, with item
        /// value "0".
        /// </summary>
        string sSelect = "--Select--";
        string sFormName = "frmAddAssets";
        string errorDisplay;
        /// <summary>
        /// Column names used as DataValueField and DataTextField for most lookup tables. The
        /// employee, status, printer and template tables use their own columns.
        /// </summary>
        private const string Code = "Id"; 
        private const string Name = "Name";

        public object FileUploadexcel { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request lets later postbacks keep the user's selections
            // instead of rebinding and resetting them.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
            // These run on every request, after LoadInitialData. The attributes LoadInitialData
            // removes on the first request are therefore present again when the page renders.
            txtRateofDepreciation.Attributes.Add("readonly", "readonly");
            txtAssetCode.Attributes.Add("readonly", "readonly");
        }

        /// <summary>
        /// One "LoadData" call returns all lookup tables, read by fixed position: 0 department, 1
        /// category, 2 location, 4 class, 5 employee, 6 brand, 7 vendor (used for both vendor
        /// lists), 8 status, 10 block, 11 floor, 12 room, 13 cubical, 15 next asset code, 17
        /// printers, 18 templates. Reordering the tables on the data side shifts every binding
        /// here.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            try
            {
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                // This read comes before the table-count check. If table 15 or its first row is
                // missing, the exception goes to the catch, and no dropdown below gets bound.
                txtAssetCode.Text = ds.Tables[15].Rows[0]["NextAssetCode"].ToString().Trim();

                txtRateofDepreciation.Attributes.Remove("readonly");
                txtAssetCode.Attributes.Remove("readonly");
                if (ds.Tables.Count > 0)
                {
                    ddlDepartment.DataSource = ds.Tables[0];
                    ddlDepartment.DataValueField = Code;
                    ddlDepartment.DataTextField = Name;
                    ddlDepartment.DataBind();
                    // The placeholder is inserted after DataBind because binding replaces the item
                    // list. If the user makes no choice, "0" is the value saved.
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCategory.DataSource = ds.Tables[1];
                    ddlCategory.DataValueField = Code;
                    ddlCategory.DataTextField = Name;
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlLocation.DataSource = ds.Tables[2];
                    ddlLocation.DataValueField = Code;
                    ddlLocation.DataTextField = Name;
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBlockName.DataSource = ds.Tables[10];
                    ddlBlockName.DataValueField = Code;
                    ddlBlockName.DataTextField = Name;
                    ddlBlockName.DataBind();
                    ddlBlockName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlFloorName.DataSource = ds.Tables[11];
                    ddlFloorName.DataValueField = Code;
                    ddlFloorName.DataTextField = Name;
                    ddlFloorName.DataBind();
                    ddlFloorName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlRoomNo.DataSource = ds.Tables[12];
                    ddlRoomNo.DataValueField = Code;
                    ddlRoomNo.DataTextField = Name;
                    ddlRoomNo.DataBind();
                    ddlRoomNo.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlClass.DataSource = ds.Tables[4];
                    ddlClass.DataValueField = Code;
                    ddlClass.DataTextField = Name;
                    ddlClass.DataBind();
                    ddlClass.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlEmployee.DataSource = ds.Tables[5];
                    ddlEmployee.DataValueField = Code;
                    // The employee table shows its EmpName column rather than Name.
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBrand.DataSource = ds.Tables[6];
                    ddlBrand.DataValueField = Code;
                    ddlBrand.DataTextField = Name;
                    ddlBrand.DataBind();
                    ddlBrand.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlVendor.DataSource = ds.Tables[7];
                    ddlVendor.DataValueField = Code;
                    ddlVendor.DataTextField = Name;
                    ddlVendor.DataBind();
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, "0"));

                    // The AMC vendor list uses the same vendor table as ddlVendor, so both offer
                    // the same choices.
                    ddlAMCvendor.DataSource = ds.Tables[7];
                    ddlAMCvendor.DataValueField = Code;
                    ddlAMCvendor.DataTextField = Name;
                    ddlAMCvendor.DataBind();
                    ddlAMCvendor.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlStatus.DataSource = ds.Tables[8];
                    ddlStatus.DataValueField = Code;
                    ddlStatus.DataTextField = "StatusName";
                    ddlStatus.DataBind();
                    ddlStatus.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlPrinterName.DataSource = ds.Tables[17];
                    // PrintCode is the value lnkPrint_Click passes to the printing call.
                    ddlPrinterName.DataValueField = "PrintCode";
                    ddlPrinterName.DataTextField = "PrinterName";
                    ddlPrinterName.DataBind();
                    ddlPrinterName.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlTemplate.DataSource = ds.Tables[18];
                    ddlTemplate.DataValueField = "TemplateCode";
                    // The template code serves as both value and visible text.
                    ddlTemplate.DataTextField = "TemplateCode";
                    ddlTemplate.DataBind();
                    ddlTemplate.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCubical.DataSource = ds.Tables[13];
                    ddlCubical.DataValueField = Code;
                    ddlCubical.DataTextField = Name;
                    ddlCubical.DataBind();
                    ddlCubical.Items.Insert(0, new ListItem(sSelect, "0"));

                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged. No alert is shown, unlike the other handlers.
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Queries subcategories by the selected category's display text, not its Id value. When no
        /// rows come back, the list holds a single "--No Subcategories--" item with value "", and
        /// that empty string is what a save then sends as the subcategory.
        /// </summary>
        protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadSubCategory", ddlCategory.SelectedItem.Text.Trim());
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    ddlSubCategory.DataSource = ds.Tables[0];
                    ddlSubCategory.DataValueField = Code;
                    ddlSubCategory.DataTextField = Name;
                    ddlSubCategory.DataBind();
                    // This placeholder's value is "", not the "0" used for the dropdowns in
                    // LoadInitialData.
                    ddlSubCategory.Items.Insert(0, new ListItem("--Select--", ""));
                }
                else
                {
                    // Clearing is needed because this branch does not bind. Without it, the
                    // previous category's subcategories would remain.
                    ddlSubCategory.Items.Clear();
                    ddlSubCategory.Items.Insert(0, new ListItem("--No Subcategories--", ""));
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// Reverse lookup: uses the subcategory's text to rebind ddlCategory to the categories
        /// returned. No placeholder is inserted, so the list then holds only those rows. Unlike the
        /// category handler, ds.Tables[0] is read without checks, so an empty DataSet ends in the
        /// catch with an alert.
        /// </summary>
        protected void ddlSubCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                DataSet ds = new DataSet();
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadCategory", ddlSubCategory.SelectedItem.Text.Trim());
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlCategory.DataSource = ds.Tables[0];
                    ddlCategory.DataValueField = Code;
                    ddlCategory.DataTextField = Name;
                    ddlCategory.DataBind();
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        protected void lnkSave_Click(object sender, EventArgs e)
        {
            byte[] buffer = null;
            // Flags are passed as the strings "1" or "0". Numeric fields stay 0 when their boxes
            // are blank.
            string MaintenanceWarranty = "0", AMCwithoutWarranty = "0", WarrantyExpire = "0", ComprehensiveAMC = "0";
            int AmcAmount = 0, CurrentCost = 0, UsefulLife = 0, SalvageAmt = 0, UnitPrice = 0, PurchasePrice = 0;
            decimal DepreciRate;
            DepreciRate = 0;
            string Unit = string.Empty;
            string WarrantyStart = string.Empty;
            string WarrantyEnd = string.Empty;
            string AmcStart = string.Empty;
            string AmcEnd = string.Empty;
            string PDF1 = string.Empty;
            string PDF2 = string.Empty;
            string PDF3 = string.Empty;
            string PDF4 = string.Empty;
            string PDF5 = string.Empty;
            // One row per document saved in this click. FileContent holds the saved file's path on
            // disk, not its bytes.
            DataTable dt = new DataTable();

            try
            {
                dt.Columns.Add("AssetCode");
                dt.Columns.Add("DocumentName");
                dt.Columns.Add("FileContent");
                // Reads the posted image into buffer. With no image, buffer stays null and is
                // passed to the save call as null.
                if (fuimage.HasFile && fuimage.PostedFile != null)
                {
                    HttpPostedFile postedFile = fuimage.PostedFile;
                    buffer = new byte[postedFile.ContentLength];
                    postedFile.InputStream.Read(buffer, 0, postedFile.ContentLength);
                }

                // "0" means slot 1 has not been written yet. Once saved, it becomes "1", so later
                // clicks skip this slot and add no second row for it.
                if (hdn1.Value == "0")
                {

                    string fileName = Path.GetFileName(FileUpload1.PostedFile.FileName);
                    string fileExtension = Path.GetExtension(FileUpload1.PostedFile.FileName);
                    string defaultFilepath = ConfigurationManager.AppSettings["FilePath"];
                    if (FileUpload1.HasFile)
                    {
                        // The path is the FilePath setting, then the asset code, then the file
                        // name, with no separator added. For example, "D:\Docs\" + "A0012" +
                        // "inv.pdf" gives "D:\Docs\A0012inv.pdf", so the setting must end with a
                        // separator.
                        PDF1 = BuildDocumentPath(defaultFilepath, txtAssetCode.Text, fileName);
                        FileUpload1.SaveAs(PDF1);
                        dt.Rows.Add(txtAssetCode.Text, txtDocument1.Text, PDF1);
                        // The ViewState keys are offset from the slot numbers: slot 1 uses "PDF",
                        // slot 2 "PDF1", and so on, up to slot 5 using "PDF4".
                        ViewState["PDF"] = PDF1;
                        hdn1.Value = "1";
                    }
                }

                if (hdn2.Value == "0")
                {

                    string fileName = Path.GetFileName(FileUpload2.PostedFile.FileName);
                    string fileExtension = Path.GetExtension(FileUpload2.PostedFile.FileName);
                    string defaultFilepath = ConfigurationManager.AppSettings["FilePath"];
                    if (FileUpload2.HasFile)
                    {
                        PDF2 = BuildDocumentPath(defaultFilepath, txtAssetCode.Text, fileName);
                        FileUpload2.SaveAs(PDF2);
                        dt.Rows.Add(txtAssetCode.Text, txtDocument2.Text, PDF2);
                        ViewState["PDF1"] = PDF2;
                        hdn2.Value = "1";
                    }
                }

                if (hdn3.Value == "0")
                {

                    string fileName = Path.GetFileName(FileUpload3.PostedFile.FileName);
                    string fileExtension = Path.GetExtension(FileUpload3.PostedFile.FileName);
                    string defaultFilepath = ConfigurationManager.AppSettings["FilePath"];
                    if (FileUpload3.HasFile)
                    {
                        PDF3 = BuildDocumentPath(defaultFilepath, txtAssetCode.Text, fileName);
                        FileUpload3.SaveAs(PDF3);
                        dt.Rows.Add(txtAssetCode.Text, txtDocument3.Text, PDF3);
                        ViewState["PDF2"] = PDF3;
                        hdn3.Value = "1";
                    }
                }

                if (hdn4.Value == "0")
                {

                    string fileName = Path.GetFileName(FileUpload4.PostedFile.FileName);
                    string fileExtension = Path.GetExtension(FileUpload4.PostedFile.FileName);
                    string defaultFilepath = ConfigurationManager.AppSettings["FilePath"];
                    if (FileUpload4.HasFile)
                    {
                        PDF4 = BuildDocumentPath(defaultFilepath, txtAssetCode.Text, fileName);
                        FileUpload4.SaveAs(PDF4);
                        dt.Rows.Add(txtAssetCode.Text, txtDocument4.Text, PDF4);
                        ViewState["PDF3"] = PDF4;
                        hdn4.Value = "1";
                    }
                }

                if (hdn5.Value == "0")
                {

                    string fileName = Path.GetFileName(FileUpload5.PostedFile.FileName);
                    string fileExtension = Path.GetExtension(FileUpload5.PostedFile.FileName);
                    string defaultFilepath = ConfigurationManager.AppSettings["FilePath"];
                    if (FileUpload5.HasFile)
                    {
                        PDF5 = BuildDocumentPath(defaultFilepath, txtAssetCode.Text, fileName);
                        FileUpload5.SaveAs(PDF5);
                        dt.Rows.Add(txtAssetCode.Text, txtDocument5.Text, PDF5);
                        ViewState["PDF4"] = PDF5;
                        hdn5.Value = "1";
                    }
                }

                if (rbtMaintenancePlan.SelectedValue.Trim() == "Warranty") { MaintenanceWarranty = "1"; } else { }

                if (ddlSelectAMClevel.SelectedValue == "AMC") { AMCwithoutWarranty = "1"; } else { }

                if (rbtWarrantyExpire.SelectedValue.Trim() == "Yes") { WarrantyExpire = "1"; } else { }

                // Int32.Parse accepts only whole numbers, so "1500.50" throws a FormatException.
                // The catch shows it, and the save call is skipped. Files written above stay on
                // disk.
                if (txtAMCamount.Text.Trim() != "") { AmcAmount = System.Int32.Parse(txtAMCamount.Text.Trim()); } else { }

                if (txtTotalCost.Text.Trim() != "") { CurrentCost = System.Int32.Parse(txtTotalCost.Text.Trim()); } else { }

                if (txtUsefulLife.Text.Trim() != "") { UsefulLife = System.Int32.Parse(txtUsefulLife.Text.Trim()); } else { }

                if (txtSalvageValue.Text.Trim() != "") { SalvageAmt = System.Int32.Parse(txtSalvageValue.Text.Trim()); } else { }

                // Text before the first '%' is parsed, so "12.5%" gives 12.5. A value without '%'
                // parses as is.
                if (txtRateofDepreciation.Text.Trim() != "") { DepreciRate = System.Decimal.Parse(txtRateofDepreciation.Text.Trim().Split('%')[0]); } else { }

                // Re-added because LoadInitialData and Page_Load handle this attribute per
                // request. The box stays read-only after the save postback.
                txtRateofDepreciation.Attributes.Add("readonly", "readonly");

                if (txtUnit.Text.Trim() != "") { Unit = txtUnit.Text.Trim(); } else { }

                if (txtUnitPrice.Text.Trim() != "") { UnitPrice = System.Int32.Parse(txtUnitPrice.Text.Trim()); } else { }

                if (txtPurchasePrice.Text.Trim() != "") { PurchasePrice = System.Int32.Parse(txtPurchasePrice.Text.Trim()); } else { }

                if (rbtAMClevel.SelectedValue.Trim() == "Comprehensive AMC") { ComprehensiveAMC = "1"; } else { }

                // The single pair of date boxes goes either to the warranty dates, when the plan
                // is Warranty, or to the AMC dates. The other pair is sent as empty strings.
                if (MaintenanceWarranty == "1")
                {
                    WarrantyStart = txtStartDate.Text.Trim();
                    WarrantyEnd = txtEndDate.Text.Trim();
                }
                else
                {
                    AmcStart = txtStartDate.Text.Trim();
                    AmcEnd = txtEndDate.Text.Trim();
                }

                // Everything is saved in one call. The depreciation method is sent as its display
                // text, not its value. Session["UserName"] must be set, or ToString throws into
                // the catch. dt is sent even when it has no rows.
                if (BLL.Master.clsAssetDetails.fncSaveAssetDetails(txtAssetCode.Text.Trim(), txtAssetName.Text.Trim(), ddlClass.SelectedValue.Trim(), ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(), ddlDepartment.SelectedValue.Trim(), ddlEmployee.SelectedValue.Trim(), ddlLocation.SelectedValue.Trim(), ddlBrand.SelectedValue.Trim(), ddlCubical.SelectedValue.Trim(), txtModel.Text.Trim(), txtSerial.Text.Trim(), ddlVendor.SelectedValue.Trim(), txtDateAcquired.Text.Trim(), ddlStatus.SelectedValue.Trim(), MaintenanceWarranty, WarrantyStart, WarrantyEnd, WarrantyExpire, AMCwithoutWarranty, ddlAMCvendor.SelectedValue.Trim(), AmcStart, AmcEnd, AmcAmount, ComprehensiveAMC, ddlMethod.SelectedItem.Text.Trim(), CurrentCost, UsefulLife, SalvageAmt, DepreciRate, buffer, Session["UserName"].ToString(), Unit, UnitPrice, PurchasePrice,ddlBlockName.SelectedValue.Trim(), ddlFloorName.SelectedValue.Trim(), ddlRoomNo.SelectedValue.Trim(), dt))
                {
                    // A false return gives no message.
                    DataAccess.BAL.JSAlert.Show("Asset Saved Successfully");
                }

            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Joins asset code and file name, and rejects the result if it contains a directory part.
        /// Path.GetFileName keeps only what follows the last separator, so code "A/1" with "x.pdf"
        /// yields "1x.pdf", which differs from the joined name and throws. lnkSave_Click's catch
        /// then shows "Invalid document name.". basePath itself is not checked.
        /// </summary>
        private static string BuildDocumentPath(string basePath, string assetCode, string fileName)
        {
            string name = assetCode + fileName;
            if (name != Path.GetFileName(name))
            {
                throw new InvalidOperationException("Invalid document name.");
            }
            return basePath + name;
        }

        protected void lnkPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The PRNPath1 setting names a template file whose placeholder tokens are replaced
                // with the current form values.
                string content = System.IO.File.ReadAllText(ConfigurationManager.AppSettings["PRNPath1"]);

                // Replace is case-sensitive and matches "@Serial Number" including its space. With
                // no location chosen, "--Select--" is printed.
                content = content.Replace("@AssetCode", txtAssetCode.Text).Replace("@AssetName", txtAssetName.Text).Replace("@Serial Number", txtSerial.Text)
                    .Replace("@Location", ddlLocation.SelectedItem.Text);
                // The filled template goes to the printer whose PrintCode is selected. A false
                // return shows nothing.
                if (BLL.Master.clsAssetDetails.fncSavePrint(content, ddlPrinterName.SelectedValue.Trim()))
                {

                    DataAccess.BAL.JSAlert.Show("Printed Successfully");
                }
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// Builds a one-table HTML block with the image and four text fields, then converts it into
        /// Assetcode.pdf in the PDFSaveFilePath folder. Any existing file is overwritten. hdnCheck
        /// becomes "1" only after the PDF is closed.
        /// </summary>
        private void CreatePdfWithImageAndData(string imagePath, string Assetcode, string AssetName, string Location, string Employee)
        {
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            string directoryPath = ConfigurationManager.AppSettings["PDFSaveFilePath"];
            string pdfFileName = Path.Combine(directoryPath, Assetcode + ".pdf");

            try
            {
                // Because pdfFileName is already combined, combining again leaves it unchanged
                // when the setting is an absolute path. Path.Combine returns its second argument
                // when that one is rooted.
                if (File.Exists(Path.Combine(directoryPath, pdfFileName)))
                {
                    File.Delete(Path.Combine(directoryPath, pdfFileName));
                }

                // Positional slots {0} to {4} take the image path, code, name, location and
                // employee, in the order of the arguments after the string.
                string htmlContent = String.Format(@"
 <html>
 <head>
   </head>
<body>
<body translate='no' >  

<table style='justify-content:center;display:flex; border-collapse: separate;'>
  <tr >
<td>
<img src='{0}' width='50' height='50' />
</td>
<td style='padding-left: -160px; width:30'>
 <p>Asset Code : {1}</p>
 <p>Asset Name : {2}</p>
 <p>Location   : {3}</p>
 <p>Employee   : {4}</p>

 </td>
</tr>

</table>

</body>
</html>   
", imagePath, Assetcode, AssetName, Location, Employee);
                string pdfFilePath = Path.Combine(directoryPath, Assetcode + ".pdf");
                iTextSharp.text.Document doc = new iTextSharp.text.Document();
                // Create a PdfWriter instance and specify the output file
                PdfWriter.GetInstance(doc, new FileStream(pdfFilePath, FileMode.Create));
                doc.Open();
                // Read HTML content
                StringReader sr = new StringReader(htmlContent);
                // Parse HTML content into the PDF document using HtmlParser
                iTextSharp.text.html.simpleparser.HtmlWorker htmlparser = new iTextSharp.text.html.simpleparser.HtmlWorker(doc);
                // HtmlWorker handles only simple HTML, so layout styles in the markup may not
                // carry into the PDF.
                htmlparser.Parse(sr);
                // Close the document
                doc.Close();


                // Reached only when writing succeeded. DocumentException and IOException are
                // written to standard error and leave hdnCheck unchanged. Other exceptions
                // propagate to the caller.
                hdnCheck.Value = "1";

            }
            catch (iTextSharp.text.DocumentException ex)
            {
                Console.Error.WriteLine("DocumentException: " + ex.Message);
            }
            catch (IOException ex)
            {
                Console.Error.WriteLine("IOException: " + ex.Message);
            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// Blanks eleven text boxes. The asset code, dates, document names, uploads and all
        /// dropdowns keep their values.
        /// </summary>
        private void fncClearAllTextBoxes()
        {
            string sBlank = "";
            try
            {
                this.txtAssetName.Text = sBlank;
                this.txtUnit.Text = sBlank;
                this.txtUnitPrice.Text = sBlank;
                this.txtPurchasePrice.Text = sBlank;
                this.txtModel.Text = sBlank;
                this.txtSerial.Text = sBlank;
                this.txtAMCamount.Text = sBlank;
                this.txtTotalCost.Text = sBlank;
                this.txtUsefulLife.Text = sBlank;
                this.txtSalvageValue.Text = sBlank;
                this.txtRateofDepreciation.Text = sBlank;
            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
