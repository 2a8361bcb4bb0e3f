/*
 * Looks up an asset by the code typed or scanned into txtAssetCodeScan, shows its details, image
 * and up to five attached document names, and serves those documents, a printed label and a
 * service-history link. On a first request Page_Load fills the printer and template drop-downs
 * from one call to clsAssetDetails.fncLoadInitialDataforAssetDetails. The scan handler calls
 * fncGetAssetDetails("GetData", code), fills the labels from row 0 and the five document boxes
 * from rows 0 to 4. The print, service-history and download handlers run on later postbacks and
 * read the text box, labels and document boxes the scan filled, so a scan must come first. Each
 * download handler queries the same code again and streams the file whose path sits in the row
 * that matches its button.
 */
using BLL;
using DBAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Configuration;
using ClosedXML.Excel;
using System.Linq;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using DataAccess.BAL;
using System.Web.UI;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.html.simpleparser;
using CrystalDecisions.CrystalReports.Engine;
using Microsoft.SqlServer.Server;
using BLL.Master;
using Document = iTextSharp.text.Document;
using Paragraph = iTextSharp.text.Paragraph;
using ListItem = System.Web.UI.WebControls.ListItem;

namespace AssetMobileApplication.Asset
{
    public partial class frmMainPage : System.Web.UI.Page
    {
        /// <summary>
        /// Form name passed to clsErrorLog as the first argument in every catch, so logged errors
        /// can be traced to this page.
        /// </summary>
        public const string sfrmName = "frmMainPage";
        /// <summary>
        /// Placeholder text put at index 0 of each drop-down, paired with the value "0".
        /// </summary>
        private string sSelect = "--Select--";
        public object DialogResult { get; private set; }
        public object ExcelReader { get; private set; }

        /// <summary>
        /// Runs on every request. The drop-downs are bound only on the first one, and their items
        /// are expected to carry over to postbacks. The readonly attributes are added each time,
        /// postback or not.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
            // The document boxes are filled only by the scan handler. The download handlers test
            // them for emptiness, so marking them readonly in the browser keeps a typed name from
            // unlocking a slot that has no row behind it.
            txtDocument1.Attributes.Add("readonly", "readonly");
            txtDocument2.Attributes.Add("readonly", "readonly");
            txtDocument3.Attributes.Add("readonly", "readonly");
            txtDocument4.Attributes.Add("readonly", "readonly");
            txtDocument5.Attributes.Add("readonly", "readonly");
        }
        /// <summary>
        /// Loads the printer and template lists from one DataSet and reads only tables 17 and 18.
        /// If the set holds at least one table but fewer than 19, the table indexer throws. The
        /// exception is logged and the drop-downs stay unbound. If table 18 alone is absent, the
        /// printer list is bound and the template list is not.
        /// </summary>
        public void LoadInitialData()
        {
            DataSet dsLoadInitialData = new DataSet();
            try
            {
                // The "LoadData" operation with an empty second argument returns the shared lookup
                // tables for the page.
                dsLoadInitialData = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");

                // An empty DataSet skips binding entirely and leaves both drop-downs without
                // items, not even the placeholder.
                if (dsLoadInitialData.Tables.Count > 0)
                {
                    // PrintCode becomes the item value and later reaches fncSavePrint as
                    // SelectedValue. PrinterName is what the user sees.
                    ddlPrinterName.DataSource = dsLoadInitialData.Tables[17];
                    ddlPrinterName.DataValueField = "PrintCode";
                    ddlPrinterName.DataTextField = "PrinterName";
                    ddlPrinterName.DataBind();
                    // Inserted after DataBind because binding rebuilds the item list and would
                    // drop an item added earlier. Until the user picks a printer, SelectedValue is
                    // "0".
                    ddlPrinterName.Items.Insert(0, new ListItem(sSelect, "0"));

                    // TemplateCode serves as both value and display text, so the list shows the
                    // raw codes.
                    ddlTemplate.DataSource = dsLoadInitialData.Tables[18];
                    ddlTemplate.DataValueField = "TemplateCode";
                    ddlTemplate.DataTextField = "TemplateCode";
                    ddlTemplate.DataBind();
                    ddlTemplate.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged and not shown to the user, so the page still renders
                // with whatever was bound before the exception.
                clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Looks up the typed or scanned asset code and fills the detail panel. Asset fields come
        /// from row 0 only. Each row, including row 0, supplies one document name, in row order.
        /// </summary>
        protected void lnkAssetCodeScan_Click(object sender, EventArgs e)
        {
            // Replaced by the query result below. The new table only gives the variable a value
            // before the try.
            DataTable dtAssetDetails = new DataTable();
            try
            {
                // Clear previous document values
                txtDocument1.Text = "";
                txtDocument2.Text = "";
                txtDocument3.Text = "";
                txtDocument4.Text = "";
                txtDocument5.Text = "";

                // The code is trimmed before the lookup, so a scanner that appends spaces still
                // matches. The download handlers trim it the same way when they query again.
                dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());

                // Zero rows means the code is unknown and goes to the else branch. One or more
                // rows shows the panel.
                if (dtAssetDetails.Rows.Count > 0)
                {
                    // Makes the detail panel visible. The markup and the unknown-code branch hide
                    // it with display:none.
                    divAssetDetails.Style.Add("display", "block");
                    // Every label is HTML-encoded before display. The print and service-history
                    // handlers decode the label text back. For example, a description A&B is
                    // stored as A&amp;B and decoded to A&B again.
                    lblAssetName.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Description"].ToString().Trim());
                    lblDepartment.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Department"].ToString().Trim());
                    lblCategory.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Category"].ToString().Trim());
                    lblSubCategory.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["SubCategory"].ToString().Trim());
                    lblLocation.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Location"].ToString().Trim());
                    lblBlock.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Block"].ToString().Trim());
                    lblFloor.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Floor"].ToString().Trim());
                    lblRoom.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Room"].ToString().Trim());
                    lblClass.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Class"].ToString().Trim());
                    lblEmployee.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Employee"].ToString().Trim());
                    lblBrand.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Brand"].ToString().Trim());
                    lblCubic.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Cubical"].ToString().Trim());
                    lblVendor.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["VendorName"].ToString().Trim());
                    lblUnit.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Unit"].ToString().Trim());
                    lblUnitPrice.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["UnitPrice"].ToString().Trim());
                    lblPurchasePrice.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["PurchasePrice"].ToString().Trim());
                    lblModel.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["Model"].ToString().Trim());
                    lblSerial.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["SerialNo"].ToString().Trim());
                    // Date columns are turned into text with ToString, which uses the server
                    // thread's current culture. The date format shown therefore follows the
                    // server's settings, not the browser's.
                    lblDateAcquired.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["DateAcquired"].ToString().Trim());
                    lblStatus.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["AssetStatus"].ToString().Trim());
                    lblWarrantyStartDate.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["WarrantyStartDate"].ToString().Trim());
                    lblWarrantyEndDate.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["WarrantyEndDate"].ToString().Trim());
                    lblCautionwhileWarrantyExpires.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["WarrantyCaution"].ToString().Trim());
                    lblRateDep.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["DepreciationRate"].ToString().Trim());

                    // Row n-1 fills box n, and only the first five rows count. For example, three
                    // rows with names fill boxes 1 to 3, while boxes 4 and 5 keep the empty text
                    // set at the top. A row with an empty DocumentName leaves its box empty, and
                    // the matching download button then reports that there are no files.
                    if (dtAssetDetails.Rows.Count >= 1 && dtAssetDetails.Rows[0]["DocumentName"].ToString() != "")
                        txtDocument1.Text = dtAssetDetails.Rows[0]["DocumentName"].ToString().Trim();
                    if (dtAssetDetails.Rows.Count >= 2 && dtAssetDetails.Rows[1]["DocumentName"].ToString() != "")
                        txtDocument2.Text = dtAssetDetails.Rows[1]["DocumentName"].ToString().Trim();
                    if (dtAssetDetails.Rows.Count >= 3 && dtAssetDetails.Rows[2]["DocumentName"].ToString() != "")
                        txtDocument3.Text = dtAssetDetails.Rows[2]["DocumentName"].ToString().Trim();
                    if (dtAssetDetails.Rows.Count >= 4 && dtAssetDetails.Rows[3]["DocumentName"].ToString() != "")
                        txtDocument4.Text = dtAssetDetails.Rows[3]["DocumentName"].ToString().Trim();
                    if (dtAssetDetails.Rows.Count >= 5 && dtAssetDetails.Rows[4]["DocumentName"].ToString() != "")
                        txtDocument5.Text = dtAssetDetails.Rows[4]["DocumentName"].ToString().Trim();
                    
                    // A bit column turns into "True" or "False" through ToString. Only an exact
                    // "True" gives the AMC label. "False", DBNull (which gives an empty string)
                    // and any other text all fall to the else branch.
                    if (dtAssetDetails.Rows[0]["AMC"].ToString().Trim() == "True")
                        lblAMClevel.Text = "AMC";
                    else
                        lblAMClevel.Text = "Nan-AMC";

                    // The AMC vendor, amount and dates are shown whatever the AMC flag is. An
                    // asset without AMC simply shows whatever the row holds, often empty.
                    lblAMCVendor.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["AMCVendor"].ToString().Trim());
                    lblAMCAmount.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["AMCAmount"].ToString().Trim());
                    lblAMCStartDate.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["AMCStartDate"].ToString().Trim());
                    lblAMCEndDate.Text = HttpUtility.HtmlEncode(dtAssetDetails.Rows[0]["AMCEndDate"].ToString().Trim());

                    // Same exact "True" comparison as the AMC flag, applied to the
                    // comprehensive-contract flag.
                    if (dtAssetDetails.Rows[0]["ComprehensiveAMC"].ToString().Trim() == "True")
                        lblAMCType.Text = "Comprehensive AMC";
                    else
                        lblAMCType.Text = "Nan-Comprehensive AMC";

                    // When the field is DBNull, ToString gives an empty string, so the preview of
                    // an earlier asset is cleared. The ToString null test never holds. A non-empty
                    // field that is not a byte array makes the cast throw, and the error is only logged.
                    if (dtAssetDetails.Rows[0]["AssetImage"].ToString() != "" && dtAssetDetails.Rows[0]["AssetImage"].ToString() != null)
                    {
                        byte[] imageData = (Byte[])dtAssetDetails.Rows[0]["AssetImage"];
                        // The image bytes are put inline as a base64 data URL, so the picture
                        // travels inside the page and needs no separate request. The MIME type is
                        // fixed to PNG whatever the stored bytes are.
                        imgpreview.ImageUrl = "data:image/png;base64," + Convert.ToBase64String(imageData, 0, imageData.Length);
                    }
                    else
                        imgpreview.ImageUrl = "";
                }
                else
                {
                    // An unknown code hides the details of any earlier asset, as the markup
                    // does. The attribute is set whole: on a postback Mono's Style still holds
                    // the markup's display:none, so Style.Add of that value writes nothing.
                    divAssetDetails.Attributes["style"] = "display:none";
                    // Calls the client function fncPopupMessageBox once the page has loaded.
                    // Registering again with the same type and key "script" during this request
                    // adds nothing.
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Invalid Asset Code..!');", true);
                    return;
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged. The user gets no message, and the labels may be left
                // partly filled from the failed row.
                clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Page method that client script calls with an asset code to get the image for a modal
        /// dialog. It returns a list with one base64 string without the data: prefix, so the caller
        /// must add it. On any failure it returns an empty list. For example, an unknown code
        /// leaves no rows, Rows[0] throws, the error is logged and [] is returned.
        /// </summary>
        [WebMethod]
        public static List<string> GetImage(string AssetCode)  // For Model dialog Image display
        {
            DataTable dtAssetDetails = new DataTable();
            string imageUrl = string.Empty;
            List<string> lstImages = new List<string>();
            try
            {
                dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", AssetCode);
                // A DBNull image makes this cast throw, and the catch turns that into the
                // empty-list result.
                Byte[] imageData = (Byte[])dtAssetDetails.Rows[0]["AssetImage"];
                imageUrl = Convert.ToBase64String(imageData, 0, imageData.Length);
                lstImages.Add(imageUrl);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // The finally block runs on both paths. The table is disposed only after its bytes
                // have been copied into the base64 string.
                if (dtAssetDetails != null)
                    dtAssetDetails.Dispose();
            }
            return lstImages;
        }
        /// <summary>
        /// Fills a label template with the asset's values and sends it to the chosen printer. It
        /// needs an earlier scan, because the name, serial and location come from the labels the
        /// scan filled.
        /// </summary>
        protected void lnkPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // The template path comes from the PRNPath1 app setting. If the setting is absent,
                // ReadAllText gets null and throws, and the catch shows that message.
                string content = File.ReadAllText(ConfigurationManager.AppSettings["PRNPath1"]);
                // The asset code comes straight from the text box, not from the looked-up row. If
                // the box is edited after a scan without scanning again, the code and the label
                // fields can belong to different assets.
                content = content.Replace("@AssetCode", txtAssetCodeScan.Text);
                content = content.Replace("@AssetName", HttpUtility.HtmlDecode(lblAssetName.Text));
                // The placeholder contains a space, so the template must spell it exactly as
                // "@Serial Number". The replacements run in sequence on the same string.
                content = content.Replace("@Serial Number", HttpUtility.HtmlDecode(lblSerial.Text));
                content = content.Replace("@Location", HttpUtility.HtmlDecode(lblLocation.Text));

                // fncSavePrint gets the filled template and the printer's PrintCode, which is "0"
                // when no printer was chosen. Only a true result shows a message. A false result
                // shows nothing.
                if (clsAssetDetails.fncSavePrint(content,ddlPrinterName.SelectedValue.Trim()))
                { 
                      JSAlert.Show("Printed Successfully");
                }
            }
            catch (Exception ex)
            {
                // Here, unlike the scan handler, the exception text is shown to the user as well
                // as logged.
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Builds a one-table HTML snippet with an image and four text lines, then renders it
        /// through iTextSharp's HtmlWorker into &lt;PDFSaveFilePath&gt;\&lt;Assetcode&gt;.pdf. On
        /// success it sets hdnCheck to "1" for the client side. The asset code is also the file
        /// name, so each code keeps at most one PDF, and a new call replaces it.
        /// </summary>
        void CreatePdfWithImageAndData(string imagePath, string Assetcode, string AssetName, string Location, string Employee)
        {
            Document doc = new Document();
            string path =ConfigurationManager.AppSettings["PDFSaveFilePath"];
            // Path.Combine joins the configured folder and the code. For example, folder Out and
            // code A1 give Out\A1.pdf.
            string pdffilename = Path.Combine(path, Assetcode + ".pdf");

            try
            {
                // Any earlier PDF for this code is removed before it is written again.
                if (File.Exists(Path.Combine(path, pdffilename)))
                {
                    File.Delete(Path.Combine(path, pdffilename));
                }

                // Arguments {0} to {4} are put in positional order: image source, code, name,
                // location, employee. The template holds no other braces. A literal brace added
                // later would have to be doubled, or string.Format throws.
                string html = string.Format(@"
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
<td style='padding-left: -170px; width:30'>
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
                string pdfPath = Path.Combine(path, Assetcode + ".pdf");
                Document pdfDoc = new Document();
                // FileMode.Create creates the file or truncates an existing one. The writer ties
                // pdfDoc to that stream, so content parsed below lands in the file.
                PdfWriter.GetInstance(pdfDoc, new FileStream(pdfPath, FileMode.Create));
                // The document must be opened before HtmlWorker adds elements to it, and closed
                // afterwards to finish the file.
                pdfDoc.Open();
                var sr = new StringReader(html);

                HtmlWorker htmlworker = new HtmlWorker(pdfDoc);
                // HtmlWorker turns the parsed HTML elements into PDF content added to pdfDoc. It
                // handles only simple HTML, so layout styles in the template may not show.
                htmlworker.Parse(sr);
                pdfDoc.Close();
                // Set only after Close returns. Any exception skips it and leaves the hidden field
                // as it was.
                hdnCheck.Value = "1";
            }
            catch (iTextSharp.text.DocumentException de)
            {
                // Only document and I/O errors are caught, and they are written to standard error
                // rather than the error log. Any other exception type reaches the caller.
                Console.Error.WriteLine("DocumentException: " + de.Message);
            }
            catch (IOException ioe)
            {
                Console.Error.WriteLine("IOException: " + ioe.Message);
            }
            finally
            {
                // Closes doc, the Document created at the top. The PDF itself is written and
                // closed through pdfDoc.
                doc.Close();
            }
        }
        /// <summary>
        /// Opens the service-history page for the scanned asset, passing its code and name in the
        /// query string.
        /// </summary>
        protected void lnkServiceType_Click(object sender, EventArgs e)
        {
            try
            {
                // Both values are URL-encoded, and the name is HTML-decoded first so the label's
                // encoded form is not sent. For example, A&B is held in the label as A&amp;B,
                // decoded to A&B and sent as A%26B.
                Response.Redirect("frmServiceHistory.aspx?Assetcode=" + HttpUtility.UrlEncode(txtAssetCodeScan.Text) + "&AssetName=" + HttpUtility.UrlEncode(HttpUtility.HtmlDecode(lblAssetName.Text)) + "");
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Serves document slot 1. It runs the asset query again with the current text box value,
        /// outside the try, so a failing query is not caught here.
        /// </summary>
        protected void lnkDownload_Click1(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());
            // The test is on the box the scan filled, not on the new query result. An empty box,
            // from no scan or an empty DocumentName, shows the alert instead.
            if (txtDocument1.Text.Trim() != "")
            {
                // Row 0 of the asset query holds the path of document 1. The button number maps to
                // the row index: button n reads row n-1, the same row that filled txtDocument n
                // during the scan. A missing row throws inside the try and is logged.
                try
                {
                    // FileContent holds a server file path. GetFileName keeps only its last part,
                    // so docs\manual.pdf gives manual.pdf for the header and script.
                    string filePath = dtAssetDetails.Rows[0]["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filePath);

                    // A file whose extension is .pdf, in any case, is sent as a PDF; any other
                    // goes to the spreadsheet branch.
                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        // PdfSharp opens the file from disk and parses it. A file that is not a
                        // valid PDF throws, and the catch logs it.
                        PdfSharp.Pdf.PdfDocument pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfDocumentOpenMode.Modify);

                        using (MemoryStream stream = new MemoryStream())
                        {
                            // With zero pages nothing is saved, so an empty PDF response body is
                            // sent.
                            if (pdfDocument.PageCount > 0)
                            {
                                pdfDocument.Save(stream);
                            }
                            // Clear drops the page output buffered so far, so the response body
                            // holds only the PDF bytes written next. Charset is set to empty so no
                            // charset is added to the content type.
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            // With no attachment token, the browser may show the PDF inline. The
                            // name only suggests a file name.
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            // The script is registered on a response whose body has already been
                            // replaced by the PDF bytes. The bytes are flushed and the rest of the
                            // response suppressed, so the page (and the script) is not sent after
                            // them; Response.End's abort would pass through the catch below.
                            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileName) + "','_blank')";
                            ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script, true);
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        // Any extension other than .pdf is opened as a workbook with ClosedXML. A
                        // file that is not a valid workbook throws, and the catch logs it.
                        using (XLWorkbook workbook = new XLWorkbook(filePath))
                        {
                            var worksheet = workbook.Worksheet(1);
                            DataTable dtSheet = new DataTable();
                            DataTable DtTable = new DataTable();
                            DataTable DtTable1 = new DataTable();
                            // FirstRow marks the header row. colCount records its width, and
                            // icount is the serial number written into the first column of each
                            // data row.
                            bool FirstRow = true;
                            int colCount = 0;
                            int icount = 1;

                            // Reads rows 1 to N, where N is the number of used rows whose first
                            // cell is not empty. For example, if column A is filled in rows 1, 2
                            // and 4, N is 3: blank row 3 is read and row 4 is left out.
                            foreach (var row in worksheet.Rows(1, worksheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (FirstRow)
                                {
                                    // Each used header cell becomes a column. A repeated header
                                    // name makes Columns.Add throw. An empty one gets a default
                                    // name such as Column1.
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dtSheet.Columns.Add(cell.Value.ToString());
                                        colCount++;
                                    }
                                    FirstRow = false;
                                }
                                else
                                {
                                    int j = 0;
                                    // A new empty row is added first, and then filled through the
                                    // last row index.
                                    dtSheet.Rows.Add();
                                    // Only the first colCount cells are read, so data rows never
                                    // have more values than the header has columns.
                                    foreach (IXLCell cell in row.Cells(1, colCount))
                                    {
                                        // The first column's sheet value is replaced by a running
                                        // serial. For example, header No, Item, Qty and data row
                                        // 7, Desk, 2 become 1, Desk, 2.
                                        if (j == 0)
                                        {
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = icount;
                                            icount = icount + 1;
                                        }
                                        else
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = cell.Value.ToString();

                                        j++;
                                    }
                                }
                            }
                            // A header-only sheet leaves DtTable as the empty new table with no
                            // columns, not dtSheet with its header columns.
                            if (dtSheet.Rows.Count > 0)
                            {
                                DtTable = dtSheet;
                                DtTable.AcceptChanges();
                            }
                            // DtTable1 points to the same table object. Its name, Document,
                            // becomes the worksheet name when the table is added to the new
                            // workbook.
                            DtTable1 = DtTable;
                            DtTable1.TableName = "Document";

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                // Worksheets.Add with a DataTable builds a sheet whose first row
                                // holds the column names.
                                wb.Worksheets.Add(DtTable1);

                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                // TransmitFile sends the file at filePath from disk without
                                // loading it into memory. Response.End then ends the request.
                                Response.TransmitFile(filePath);
                                Response.End();

                                using (MemoryStream stream = new MemoryStream())
                                {
                                    wb.SaveAs(stream);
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
                    // This slot only logs the error. Slots 3 to 5 also show the message in an
                    // alert.
                    clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Shown when slot 1 has no document name, either because the asset has no first
                // document or because no scan has run yet.
                DataAccess.BAL.JSAlert.Show("No Files to Download.");
            }
        }

        /// <summary>
        /// Same steps as slot 1 for document slot 2: it tests txtDocument2 and reads FileContent
        /// from row 1.
        /// </summary>
        protected void lnkDownload_Click2(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());
            if (txtDocument2.Text.Trim() != "")
            {
                try
                {
                    // Row index 1 matches the scan, which filled txtDocument2 from row 1.
                    string filePath = dtAssetDetails.Rows[1]["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filePath);

                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        PdfSharp.Pdf.PdfDocument pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfDocumentOpenMode.Modify);

                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (pdfDocument.PageCount > 0)
                            {
                                pdfDocument.Save(stream);
                            }
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            // The file name is escaped for a JavaScript string, so a quote in it
                            // cannot end the literal.
                            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileName) + "','_blank')";
                            ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script, true);
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        using (XLWorkbook workbook = new XLWorkbook(filePath))
                        {
                            var worksheet = workbook.Worksheet(1);
                            DataTable dtSheet = new DataTable();
                            DataTable DtTable = new DataTable();
                            DataTable DtTable1 = new DataTable();
                            bool FirstRow = true;
                            int colCount = 0;
                            int icount = 1;

                            // Same row range rule as slot 1: N counts used rows with a non-empty
                            // first cell.
                            foreach (var row in worksheet.Rows(1, worksheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (FirstRow)
                                {
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dtSheet.Columns.Add(cell.Value.ToString());
                                        colCount++;
                                    }
                                    FirstRow = false;
                                }
                                else
                                {
                                    int j = 0;
                                    dtSheet.Rows.Add();
                                    foreach (IXLCell cell in row.Cells(1, colCount))
                                    {
                                        if (j == 0)
                                        {
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = icount;
                                            icount = icount + 1;
                                        }
                                        else
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = cell.Value.ToString();

                                        j++;
                                    }
                                }
                            }
                            if (dtSheet.Rows.Count > 0)
                            {
                                DtTable = dtSheet;
                                DtTable.AcceptChanges();
                            }
                            DtTable1 = DtTable;
                            DtTable1.TableName = "Document";

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                wb.Worksheets.Add(DtTable1);

                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                Response.TransmitFile(filePath);
                                Response.End();

                                using (MemoryStream stream = new MemoryStream())
                                {
                                    wb.SaveAs(stream);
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
                    // As in slot 1, the error is only logged and the user sees nothing.
                    clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                DataAccess.BAL.JSAlert.Show("No Files to Download.");
            }
        }

        /// <summary>
        /// Same steps as slot 1 for document slot 3: it tests txtDocument3 and reads row 2.
        /// </summary>
        protected void lnkDownload_Click3(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());
            if (txtDocument3.Text.Trim() != "")
            {
                try
                {
                    // Row index 2 matches the scan, which filled txtDocument3 from row 2. If the
                    // new query returns fewer than three rows, the indexer throws, and the catch
                    // shows and logs that error.
                    string filePath = dtAssetDetails.Rows[2]["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filePath);

                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        PdfSharp.Pdf.PdfDocument pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfDocumentOpenMode.Modify);

                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (pdfDocument.PageCount > 0)
                            {
                                pdfDocument.Save(stream);
                            }
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileName) + "','_blank')";
                            ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script, true);
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        using (XLWorkbook workbook = new XLWorkbook(filePath))
                        {
                            var worksheet = workbook.Worksheet(1);
                            DataTable dtSheet = new DataTable();
                            DataTable DtTable = new DataTable();
                            DataTable DtTable1 = new DataTable();
                            bool FirstRow = true;
                            int colCount = 0;
                            int icount = 1;

                            // The sheet is read into dtSheet with the same header and
                            // serial-number rules as slot 1.
                            foreach (var row in worksheet.Rows(1, worksheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (FirstRow)
                                {
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dtSheet.Columns.Add(cell.Value.ToString());
                                        colCount++;
                                    }
                                    FirstRow = false;
                                }
                                else
                                {
                                    int j = 0;
                                    dtSheet.Rows.Add();
                                    foreach (IXLCell cell in row.Cells(1, colCount))
                                    {
                                        if (j == 0)
                                        {
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = icount;
                                            icount = icount + 1;
                                        }
                                        else
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = cell.Value.ToString();

                                        j++;
                                    }
                                }
                            }
                            if (dtSheet.Rows.Count > 0)
                            {
                                DtTable = dtSheet;
                                DtTable.AcceptChanges();
                            }
                            DtTable1 = DtTable;
                            DtTable1.TableName = "Document";

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                wb.Worksheets.Add(DtTable1);

                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                Response.TransmitFile(filePath);
                                Response.End();

                                using (MemoryStream stream = new MemoryStream())
                                {
                                    wb.SaveAs(stream);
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
                    // From this slot on, the exception text is shown in an alert as well as
                    // logged.
                    DataAccess.BAL.JSAlert.Show(ex.Message);
                    clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                DataAccess.BAL.JSAlert.Show("No Files to Download.");
            }
        }

        /// <summary>
        /// Same steps as slot 1 for document slot 4: it tests txtDocument4 and reads row 3.
        /// </summary>
        protected void lnkDownload_Click4(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());
            if (txtDocument4.Text.Trim() != "")
            {
                try
                {
                    // Row index 3 matches the scan, which filled txtDocument4 from row 3.
                    string filePath = dtAssetDetails.Rows[3]["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filePath);

                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        PdfSharp.Pdf.PdfDocument pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfDocumentOpenMode.Modify);

                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (pdfDocument.PageCount > 0)
                            {
                                pdfDocument.Save(stream);
                            }
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileName) + "','_blank')";
                            ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script, true);
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        using (XLWorkbook workbook = new XLWorkbook(filePath))
                        {
                            var worksheet = workbook.Worksheet(1);
                            DataTable dtSheet = new DataTable();
                            DataTable DtTable = new DataTable();
                            DataTable DtTable1 = new DataTable();
                            bool FirstRow = true;
                            int colCount = 0;
                            int icount = 1;

                            // Same row range rule as slot 1.
                            foreach (var row in worksheet.Rows(1, worksheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (FirstRow)
                                {
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dtSheet.Columns.Add(cell.Value.ToString());
                                        colCount++;
                                    }
                                    FirstRow = false;
                                }
                                else
                                {
                                    int j = 0;
                                    dtSheet.Rows.Add();
                                    foreach (IXLCell cell in row.Cells(1, colCount))
                                    {
                                        if (j == 0)
                                        {
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = icount;
                                            icount = icount + 1;
                                        }
                                        else
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = cell.Value.ToString();

                                        j++;
                                    }
                                }
                            }
                            if (dtSheet.Rows.Count > 0)
                            {
                                DtTable = dtSheet;
                                DtTable.AcceptChanges();
                            }
                            DtTable1 = DtTable;
                            DtTable1.TableName = "Document";

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                wb.Worksheets.Add(DtTable1);

                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                Response.TransmitFile(filePath);
                                Response.End();

                                using (MemoryStream stream = new MemoryStream())
                                {
                                    wb.SaveAs(stream);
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
                    DataAccess.BAL.JSAlert.Show(ex.Message);
                    clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                // Same alert as the other slots, but with a lowercase "download".
                DataAccess.BAL.JSAlert.Show("No Files to download.");
            }
        }

        /// <summary>
        /// Same steps as slot 1 for document slot 5, the last one the scan fills: it tests
        /// txtDocument5 and reads row 4.
        /// </summary>
        protected void lnkDownload_Click5(object sender, EventArgs e)
        {
            DataTable dtAssetDetails = new DataTable();
            dtAssetDetails = clsAssetDetails.fncGetAssetDetails("GetData", txtAssetCodeScan.Text.Trim());
            if (txtDocument5.Text.Trim() != "")
            {
                try
                {
                    // Row index 4 matches the scan, which filled txtDocument5 from row 4. Rows
                    // after the fifth have no box or button.
                    string filePath = dtAssetDetails.Rows[4]["FileContent"].ToString().Trim();
                    string fileName = Path.GetFileName(filePath);

                    if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        PdfSharp.Pdf.PdfDocument pdfDocument = PdfSharp.Pdf.IO.PdfReader.Open(filePath, PdfDocumentOpenMode.Modify);

                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (pdfDocument.PageCount > 0)
                            {
                                pdfDocument.Save(stream);
                            }
                            Response.Clear();
                            Response.Buffer = true;
                            Response.Charset = "";
                            Response.ContentType = "application/pdf";
                            Response.AddHeader("content-disposition", "filename=" + fileName ?? "");
                            stream.WriteTo(Response.OutputStream);
                            string script = "window.open('" + HttpUtility.JavaScriptStringEncode(fileName) + "','_blank')";
                            ClientScript.RegisterStartupScript(this.GetType(), "OpenPDF", script, true);
                            Response.Flush();
                            Response.SuppressContent = true;
                        }
                    }
                    else
                    {
                        using (XLWorkbook workbook = new XLWorkbook(filePath))
                        {
                            var worksheet = workbook.Worksheet(1);
                            DataTable dtSheet = new DataTable();
                            DataTable DtTable = new DataTable();
                            DataTable DtTable1 = new DataTable();
                            bool FirstRow = true;
                            int colCount = 0;
                            int icount = 1;

                            // Same row range rule as slot 1.
                            foreach (var row in worksheet.Rows(1, worksheet.Rows().Count(r => r.Cell(1).Value.ToString() != "")))
                            {
                                //Use the first row to add columns to DataTable.
                                if (FirstRow)
                                {
                                    foreach (IXLCell cell in row.Cells())
                                    {
                                        dtSheet.Columns.Add(cell.Value.ToString());
                                        colCount++;
                                    }
                                    FirstRow = false;
                                }
                                else
                                {
                                    int j = 0;
                                    dtSheet.Rows.Add();
                                    foreach (IXLCell cell in row.Cells(1, colCount))
                                    {
                                        if (j == 0)
                                        {
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = icount;
                                            icount = icount + 1;
                                        }
                                        else
                                            dtSheet.Rows[dtSheet.Rows.Count - 1][j] = cell.Value.ToString();

                                        j++;
                                    }
                                }
                            }
                            if (dtSheet.Rows.Count > 0)
                            {
                                DtTable = dtSheet;
                                DtTable.AcceptChanges();
                            }
                            DtTable1 = DtTable;
                            DtTable1.TableName = "Document";

                            using (XLWorkbook wb = new XLWorkbook())
                            {
                                wb.Worksheets.Add(DtTable1);

                                Response.Clear();
                                Response.Buffer = true;
                                Response.Charset = "";
                                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                                Response.TransmitFile(filePath);
                                Response.End();

                                using (MemoryStream stream = new MemoryStream())
                                {
                                    wb.SaveAs(stream);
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
                    // The message is shown and logged, as in slots 3 and 4.
                    DataAccess.BAL.JSAlert.Show(ex.Message);
                    clsErrorLog.ErrIns.WriteLog(sfrmName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            else
            {
                DataAccess.BAL.JSAlert.Show("No Files to Download.");
            }
        }
    }
}
