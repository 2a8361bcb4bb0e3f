/*
 * Drives the delivery challan pages end to end through a signed-in SiteClient and checks the
 * results in the dispatch tables, the mail folder and the files on disk. SaveDC is the common
 * first step: it inserts two new assets, fills the entry form and saves two lines. Decide then
 * approves or rejects that challan, and FetchReturn takes an approved returnable one onto the
 * return page. Each test makes its own assets and challan and finds them by dispatch number, so no
 * test reads another's rows. The header Status is N after a save, Y after approval and C after
 * rejection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class DeliveryChallanTests
    {
        const string Entry = "DeliveryChallan/frmDCEntry.aspx";
        /// <summary>
        /// Dates are typed as day/month/year text, and the same string serves as dispatch and
        /// return date, so every challan made here is dated today and a one-day report range finds
        /// it.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("dd/MM/yyyy");
        /// <summary>
        /// A minimal body that starts with the %PDF marker; the refusal tests send these same bytes
        /// under a .txt name, so they test the file name's extension, not the content.
        /// </summary>
        static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");

        /// <summary>
        /// Inserts an asset with the code from Db.Unique, the name "Name " plus that code and the
        /// given unit price, then returns the code; the lookups and the line JSON both rely on that
        /// name pattern.
        /// </summary>
        static string NewAsset(decimal price)
        {
            string code = Db.Unique("DCA");
            Db.Execute("insert into tbl_M_Asset (AssetCode, AssetName, UnitPrice) values (@c, @n, @p)", ("@c", code), ("@n", "Name " + code), ("@p", price));
            return code;
        }

        /// <summary>Saves a DC of two assets (quantities 3 and 1) on the entry page, as its script builds the lines.</summary>
        static (string No, string[] Assets) SaveDC(SiteClient c, string type)
        {
            // Priced 100 and 50 to match the UnitPrice values written into the line JSON below.
            string[] assets = { NewAsset(100), NewAsset(50) };
            c.Get(Entry);
            // The dispatch number is read from the entry form before saving; it is the key every
            // later lookup, approval and report uses.
            string no = c.Text("txtDispatchNo");
            // Builds the JSON that is posted as the lines: the first asset with quantity 3 at 100,
            // the second with quantity 1 at 50, each with an empty VendorId and remark r, e.g.
            // [{"AssetCode":"X","AssetName":"Name
            // X","Quantity":3,"UnitPrice":100,"VendorId":"","Remarks":"r"},{...}].
            string lines = "[" + string.Join(",", assets.Select((a, i) => "{\"AssetCode\":\"" + a + "\",\"AssetName\":\"Name " + a
                + "\",\"Quantity\":" + (i == 0 ? 3 : 1) + ",\"UnitPrice\":" + (i == 0 ? 100 : 50) + ",\"VendorId\":\"\",\"Remarks\":\"r\"}")) + "]";
            // The lines go URL-escaped into the hidden hidXmlData field, and Bill To embeds the
            // dispatch number so the approval details can be matched to this challan.
            c.Set("txtDispatchDate", Today).Set("txtDispatchBy", "Tester").Select("ddlDCType", type).Set("txtDCReturnDate", Today)
             .Set("txtBillTo", "Bill " + no).Set("txtDeliveryAt", "Site").Set("hidXmlData", Uri.EscapeDataString(lines))
             .Attach("FileUpload1", Db.Unique("dc") + ".pdf", Pdf);
            c.Click("lnkSave");
            // Asserting the message here makes a failed save stop the caller at once rather than
            // later at a missing row.
            Assert.Contains("DC Generated Successfully...!", c.Messages());
            return (no, assets);
        }

        /// <summary>
        /// Opens the approval page fresh and posts the dispatch number with the chosen button,
        /// lnkDCApprove or lnkDCReject; callers read the outcome from the messages and from the
        /// header Status.
        /// </summary>
        static void Decide(SiteClient c, string no, string button)
        {
            c.Get("DeliveryChallan/frmDCApproval.aspx");
            c.Set("txtDispatchNo", no).Click(button);
        }

        [Fact]
        public void EntryFindsAssetsAndSavesDCWithTwoLines()
        {
            SiteClient c = SiteClient.SignedIn();
            string code = NewAsset(100);
            // The code lookup answers with pipe-separated fields: the code, the name, an empty
            // field, then the unit price 100.
            Assert.Contains(code + "|Name " + code + "||100", c.PageMethod(Entry, "GetAssetCodeForDCEntry", "{\"prefix\":\"" + code + "\"}"));
            Assert.Contains(code, c.PageMethod(Entry, "GetAssetNameForDCEntry", "{\"prefix\":\"Name " + code + "\"}"));

            // Snapshot of the mail files taken before the save, so Since returns only the mails
            // that came after it.
            string[] mails = MailBox.Names();
            var dc = SaveDC(c, "Returnable");
            Assert.Equal("Returnable", Db.Scalar("select DCType from tblDispatchHeader where DispatchNo=@n and Status='N'", ("@n", dc.No)));
            // 350 is 3 × 100 + 1 × 50, the quantity times unit price of the two lines, summed over
            // the Value column.
            Assert.Equal(350m, Db.Scalar("select sum(Value) from tblDispatchDetails where DispatchNo=@n", ("@n", dc.No)));
            // The mail lists both lines, and the given SQL marks them mailed, so no later save sends them again.
            string mail = Assert.Single(MailBox.Since(mails), m => m.Contains(dc.Assets[0]));
            Assert.Contains("Subject: Delivery Challan", mail);
            Assert.Contains(dc.Assets[1], mail);
            // The first and last positions of <table> match only when the mail holds a single
            // table, so both lines share one table.
            Assert.Equal(mail.IndexOf("<table"), mail.LastIndexOf("<table"));
            Assert.Equal(2, Db.Count("select count(*) from tblDCEntryMail where DispatchNo=@n and Mail='Y' and Type='DC'", ("@n", dc.No)));
            // The second challan uses new assets, so a second mail holding the first challan's
            // asset could only come from sending its lines again.
            SaveDC(c, "Returnable");
            Assert.Single(MailBox.Since(mails), m => m.Contains(dc.Assets[0]));
        }

        [Fact]
        public void EntryRefusesAnotherAttachmentType()
        {
            SiteClient c = SiteClient.SignedIn();
            string name = Db.Unique("dc") + ".txt";
            c.Get(Entry);
            // A .txt name carrying PDF bytes, posted with no other field filled; the save must
            // stop on the extension.
            c.Attach("FileUpload1", name, Pdf).Click("lnkSave");
            Assert.Contains("Xlsx,pdf Only Accepted!", c.Messages());
            // A refused upload must leave no file under the DCEntry files folder.
            Assert.False(File.Exists("/srv/assetmobile/Files/DCEntry/" + name));
        }

        [Fact]
        public void ApprovalShowsDetailsAndApproves()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = SaveDC(c, "Returnable");
            string page = "DeliveryChallan/frmDCApproval.aspx";
            // The search answers with the dispatch number twice, joined by a pipe.
            Assert.Contains(dc.No + "|" + dc.No, c.PageMethod(page, "SearchDispatchNoForDCApproval", "{\"prefix\":\"" + dc.No + "\"}"));
            // The details must carry the Bill To text that SaveDC set and the second line's asset
            // code.
            string details = c.PageMethod(page, "fncGetDetailsForDCApproval", "{\"DispatchNo\":\"" + dc.No + "\"}");
            Assert.Contains("Bill " + dc.No, details);
            Assert.Contains(dc.Assets[1], details);

            // Approval sets the header Status to Y; rejection in the next test sets C.
            Decide(c, dc.No, "lnkDCApprove");
            Assert.Contains("DC Approved Successfully..!", c.Messages());
            Assert.Equal("Y", Db.Scalar("select Status from tblDispatchHeader where DispatchNo=@n", ("@n", dc.No)));
        }

        [Fact]
        public void ApprovalRejects()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = SaveDC(c, "Non Returnable");
            Decide(c, dc.No, "lnkDCReject");
            Assert.Contains("DC Rejected..!", c.Messages());
            Assert.Equal("C", Db.Scalar("select Status from tblDispatchHeader where DispatchNo=@n", ("@n", dc.No)));
        }

        [Fact]
        public void PrintWritesThePdf()
        {
            SiteClient c = SiteClient.SignedIn();
            // Printing is tried on a challan that Decide has approved first.
            var dc = SaveDC(c, "Non Returnable");
            Decide(c, dc.No, "lnkDCApprove");
            string page = "DeliveryChallan/frmDCPrint.aspx";
            Assert.Contains(dc.No, c.PageMethod(page, "SearchDispatchNoForDCPrint", "{\"prefix\":\"" + dc.No + "\"}"));
            Assert.Contains(dc.Assets[0], c.PageMethod(page, "fncGetDetailsForDCPrint", "{\"DispatchNo\":\"" + dc.No + "\"}"));
            string pdf = "/srv/assetmobile/Files/DCPrint/" + dc.No + ".pdf";
            // The old file is removed first, so reading it after the click proves this print wrote
            // it; ReadAllText throws if the file is absent.
            File.Delete(pdf);

            c.Get(page);
            c.Set("txtDispatchNo", dc.No).Click("lnkDCPrint");
            Assert.Contains("DC Printed Successfully..!", c.Messages());
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            // PrintStatus Y marks the header as printed.
            Assert.Equal("Y", Db.Scalar("select PrintStatus from tblDispatchHeader where DispatchNo=@n", ("@n", dc.No)));
        }

        /// <summary>An approved returnable DC, fetched on the return page; the first line chosen with the given quantity.</summary>
        static (string No, string[] Assets) FetchReturn(SiteClient c, string qty)
        {
            var dc = SaveDC(c, "Returnable");
            Decide(c, dc.No, "lnkDCApprove");
            c.Get("DeliveryChallan/frmDCReturn.aspx");
            // The number must be findable by the return page's search before its details are
            // fetched.
            Assert.Contains(dc.No, c.PageMethod("DeliveryChallan/frmDCReturn.aspx", "fncSearchDispatchNoforDCReturn", "{\"prefix\":\"" + dc.No + "\"}"));
            // Fetching fills gvDCReturnDetails with the challan's lines; the second asset in the
            // grid shows both lines came back.
            c.Set("txtDCNo", dc.No).Click("btnFetchDCReturnDetails");
            Assert.Contains(dc.Assets[1], c.Text("gvDCReturnDetails"));
            // The form is filled but not saved, so each caller adds its own attachment or changed
            // asset code before clicking lnkSave.
            c.Set("txtReturnDispatchNo", dc.No).Set("txtAssetCode", dc.Assets[0]).Set("txtReturnQty", qty);
            return dc;
        }

        /// <summary>
        /// Counts the booked return rows of one challan; zero after a refused save shows nothing
        /// was written.
        /// </summary>
        static long Returns(string no)
        {
            return Db.Count("select count(*) from tblDispatchReturn where DispatchNo=@n", ("@n", no));
        }

        [Fact]
        public void ReturnBooksPartOfALineAndShowsTheBalance()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = FetchReturn(c, "2");
            // An upper-case .XLSX extension is accepted, so the extension check ignores case; the
            // bytes are still the PDF ones.
            c.Attach("FileUpload1", "back.XLSX", Pdf).Click("lnkSave");
            Assert.Contains("Asset Returned Successfully..!", c.Messages());
            var row = c.Doc.DocumentNode.SelectNodes("//table[contains(@id,'gvDCReturnDetails')]//tr").First(r => r.InnerText.Contains(dc.Assets[0]));
            // The three cells after the first three read 3.00, 2.00 and 1.00: the first line went
            // out with quantity 3, 2 are returned here and 1 remains.
            Assert.Equal(new[] { "3.00", "2.00", "1.00" }, row.SelectNodes("td").Skip(3).Take(3).Select(td => td.InnerText.Trim()));
            // The stored file name is the asset code followed by the uploaded name, e.g. the code
            // then back.XLSX.
            Assert.EndsWith(dc.Assets[0] + "back.XLSX", (string)Db.Scalar("select FileContent from tblDispatchReturn where DispatchNo=@n", ("@n", dc.No)));
        }

        [Fact]
        public void ReturnSavesWithoutAnAttachment()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = FetchReturn(c, "1");
            // With no file attached the return must still be booked as one row.
            c.Click("lnkSave");
            Assert.Contains("Asset Returned Successfully..!", c.Messages());
            Assert.Equal(1, Returns(dc.No));
        }

        [Fact]
        public void ReturnRefusesAnAssetCodeOutsideTheFolder()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = FetchReturn(c, "1");
            // The asset code forms the front of the stored file name, so a ../ prefix must be
            // refused before any row is written.
            c.Set("txtAssetCode", "../" + dc.Assets[0]).Attach("FileUpload1", "back.pdf", Pdf).Click("lnkSave");
            Assert.Contains("Invalid Asset Code!", c.Messages());
            Assert.Equal(0, Returns(dc.No));
        }

        [Fact]
        public void ReturnRefusesAnotherAttachmentType()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = FetchReturn(c, "1");
            c.Attach("FileUpload1", "back.txt", Pdf).Click("lnkSave");
            Assert.Contains("Xlsx,pdf Only Accepted!", c.Messages());
            Assert.Equal(0, Returns(dc.No));
        }

        [Fact]
        public void ReportListsTheDCByDatesAndExportsIt()
        {
            SiteClient c = SiteClient.SignedIn();
            var dc = SaveDC(c, "Non Returnable");
            string page = "DeliveryChallan/frmDCReport.aspx";
            // Both report lookups must find the new challan and its first asset.
            Assert.Contains(dc.No, c.PageMethod(page, "SearchDispatchNoForDCReport", "{\"prefix\":\"" + dc.No + "\"}"));
            Assert.Contains(dc.Assets[0], c.PageMethod(page, "SearchAssetCodeForDCReport", "{\"prefix\":\"" + dc.Assets[0] + "\"}"));

            c.Get(page);
            // Non Returnable type, the dispatch number and today as both ends of the range narrow
            // the grid to this challan's two lines.
            c.Select("ddlDCType", "Non Returnable").Set("txtDispatchNo", dc.No).Set("txtFromDate", Today).Set("txtToDate", Today).Click("lnkLoad");
            Assert.Contains(dc.Assets[0], c.Text("gvDCDetails"));
            Assert.Contains(dc.Assets[1], c.Text("gvDCDetails"));

            c.Click("btnExcelExport");
            using (XLWorkbook wb = new XLWorkbook(new MemoryStream(c.LastBytes)))
            {
                IXLWorksheet ws = wb.Worksheets.First();
                // The first sheet's first used row is the header, so used rows minus one gives the
                // two lines, and row 2 column 1 holds the dispatch number.
                Assert.Equal(2, ws.RowsUsed().Count() - 1);
                Assert.Equal(dc.No, ws.Cell(2, 1).GetString());
            }
        }
    }
}
