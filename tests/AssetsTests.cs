/*
 * Exercises the asset master pages through a signed-in SiteClient and then checks the page text,
 * download replies and table rows. The pages cover adding and editing assets, main-page lookup by
 * code, document download, image upload, Excel import, barcode printing and service history.
 * Category and InsertAsset create fixture rows directly with SQL, while AddAsset and EditName go
 * through the forms. Scan looks a code up on the main page. Before any add or edit save, Empty
 * attaches a blank part for each of the six file boxes, and Pdf builds the document bytes that are
 * uploaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ClosedXML.Excel;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class AssetsTests
    {
        /// <summary>
        /// The six file inputs of the add and edit forms, split on commas by Empty.
        /// </summary>
        const string Uploads = "FileUpload1,FileUpload2,FileUpload3,FileUpload4,FileUpload5,fuimage";

        [Fact]
        public void AddAssetWithCategoryAndPdfThenFindItOnMainPage()
        {
            var (cat, sub) = Category();
            SiteClient c = SiteClient.SignedIn();
            string name = Db.Unique("Laptop ");
            // AddAsset attaches one PDF named Invoice, so the main page should show that document
            // name and the table should hold one matching row.
            string code = AddAsset(c, name, cat, sub);
            Assert.Contains("Asset Saved Successfully", c.Messages());

            Scan(c, code);
            Assert.Equal(name, c.Text("lblAssetName"));
            Assert.Equal(cat, c.Text("lblCategory"));
            Assert.Equal(sub, c.Text("lblSubCategory"));
            // The serial was typed as "SN-" plus the code shown on the add form.
            Assert.Equal("SN-" + code, c.Text("lblSerial"));
            Assert.Equal("15/03/2025", c.Text("lblDateAcquired"));
            Assert.Equal("Invoice", c.Text("txtDocument1"));
            Assert.Equal(1L, Db.Count("select count(*) from tbl_M_AssetDocument where AssetCode=@c and DocumentName='Invoice'", ("@c", code)));
        }

        [Fact]
        public void EditChangesTheDescription()
        {
            string code = InsertAsset(Db.Unique("Desk ")), changed = Db.Unique("Standing desk ");
            // EditName already checks the update message; here the table row and the main page
            // must both show the new name.
            SiteClient c = EditName(code, changed);
            Assert.Equal(changed, Db.Scalar("select AssetName from tbl_M_Asset where AssetCode=@c", ("@c", code)));
            Scan(c, code);
            Assert.Equal(changed, c.Text("lblAssetName"));
        }

        [Fact]
        public void EditKeepsTheEmployeePlaceAndAmcVendorItDoesNotShow()
        {
            // Columns and master tables are paired by index, so the order of the two arrays must
            // match.
            string[] columns = { "EmployeeId", "BlockId", "FloorId", "RoomId", "CubicalId", "AMCVendorId" };
            string[] masters = { "tbl_M_Employee (EmployeeCode", "tbl_M_Block (BlockName", "tbl_M_Floor (FloorName", "tbl_M_Room (RoomName", "tbl_M_Cubical (CubicalName", "tbl_M_Vendor (VendorName" };
            // Each master entry opens its column list with "(", which is closed here;
            // last_insert_id returns that row's new Id, kept as text for the SQL below.
            string[] ids = masters.Select(m => Db.Scalar("insert into " + m + ") values (@n); select last_insert_id()", ("@n", Db.Unique("K"))).ToString()).ToArray();
            string code = InsertAsset(Db.Unique("Scanner ")), changed = Db.Unique("Flatbed scanner ");
            // The ids are written straight into the update, pointing the asset at each master row
            // with AMC on.
            Db.Execute("update tbl_M_Asset set AMC=1, " + string.Join(", ", columns.Select((col, i) => col + "=" + ids[i])) + " where AssetCode=@c", ("@c", code));
            EditName(code, changed);
            // Only the name was edited, so the other six ids must come back unchanged. For
            // example, with ids 7 through 12 the result must read name|7|8|9|10|11|12.
            Assert.Equal(changed + "|" + string.Join("|", ids), Db.Scalar("select concat_ws('|', AssetName, " + string.Join(", ", columns) + ") from tbl_M_Asset where AssetCode=@c", ("@c", code)));
        }

        [Fact]
        public void DocumentDownloadsBackFromMainPage()
        {
            var (cat, sub) = Category();
            SiteClient c = SiteClient.SignedIn();
            string code = AddAsset(c, Db.Unique("Printer "), cat, sub);
            Scan(c, code);
            c.Click("lnkDownload1");
            // The download must start with the PDF header bytes, carry the PDF content type, and
            // contain no page HTML after the file.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(c.LastBytes, 0, 4));
            Assert.Equal("application/pdf", c.LastResponse.Content.Headers.ContentType?.MediaType);
            Assert.DoesNotContain("<html", Encoding.ASCII.GetString(c.LastBytes));
            // The scan box cleared after the scan: the page stays up.
            c.Set("txtAssetCodeScan", "").Click("lnkDownload1");
            Assert.True(c.LastResponse.IsSuccessStatusCode);
        }

        [Fact]
        public void PdfWithDotsAndCapitalsDownloadsAndEditKeepsTheRightDocumentAfterADelete()
        {
            var (cat, sub) = Category();
            SiteClient c = SiteClient.SignedIn();
            // A file name with several dots and a capitalized extension, to check that the
            // download still comes back as a PDF.
            string code = AddAsset(c, Db.Unique("Lathe "), cat, sub, "user.guide.PDF");
            // Copies the uploaded bytes into a second document named Manual for the same asset.
            Db.Execute("insert into tbl_M_AssetDocument (AssetCode, DocumentName, FileContent) select AssetCode, 'Manual', FileContent from tbl_M_AssetDocument where AssetCode=@c", ("@c", code));
            Scan(c, code);
            c.Click("lnkDownload1");
            Assert.Equal("%PDF", Encoding.ASCII.GetString(c.LastBytes, 0, 4));
            c.Get("Asset/frmEditAsset.aspx");
            c.Set("ddlAssetCode", code).Click("ddlAssetCode");
            // After the first document is deleted, the second download link must still serve a
            // PDF, not a page.
            c.Click("lnkDelete1");
            c.Click("lnkDownload2");
            Assert.Equal("application/pdf", c.LastResponse.Content.Headers.ContentType?.MediaType);
            Assert.DoesNotContain("<html", Encoding.ASCII.GetString(c.LastBytes));
        }

        [Fact]
        public void MainPageShowsOnlyTheAssetLastScanned()
        {
            string a = InsertAsset(Db.Unique("Drill ")), b = InsertAsset(Db.Unique("Saw "));
            // Only asset a gets image bytes, so its page carries the base64 text of them and b's
            // page must not.
            Db.Execute("update tbl_M_Asset set AssetImage=@i where AssetCode=@c", ("@i", new byte[] { 1, 2, 3 }), ("@c", a));
            SiteClient c = SiteClient.SignedIn();
            Scan(c, a);
            Assert.Contains("base64,AQID", c.Html);
            c.Set("txtAssetCodeScan", b).Click("lnkAssetCodeScan");
            Assert.DoesNotContain("base64,AQID", c.Html);
            c.Set("txtAssetCodeScan", Db.Unique("NOASSET")).Click("lnkAssetCodeScan");
            // For an unknown code the details block is hidden; its id is matched by suffix, since
            // the rendered id carries a prefix.
            Assert.Contains("display:none", c.Doc.DocumentNode.Descendants("div").First(d => d.Id.EndsWith("divAssetDetails")).GetAttributeValue("style", ""));
        }

        [Fact]
        public void EditSelectsTheAmcVendorAndTheSubCategorysCategory()
        {
            var (cat, sub) = Category();
            string vendor = Db.Scalar("insert into tbl_M_Vendor (VendorName) values (@n); select last_insert_id()", ("@n", Db.Unique("V"))).ToString();
            string code = InsertAsset(Db.Unique("Lift "));
            // The vendor id is written straight into the update with AMC on, so the edit page must
            // select it in the AMC vendor dropdown.
            Db.Execute("update tbl_M_Asset set AMC=1, AMCVendorId=" + vendor + " where AssetCode=@c", ("@c", code));
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmEditAsset.aspx");
            c.Set("ddlAssetCode", code).Click("ddlAssetCode");
            Assert.Equal(vendor, c.Fields[c.Name("ddlAMCvendor")]);
            c.Select("ddlSubCategory", sub).Click("ddlSubCategory");
            // Choosing the sub category must switch the category dropdown to its parent, and that
            // category must appear only once in the list.
            Assert.Equal(cat, c.Options("ddlCategory").Single(o => o.Value == c.Fields[c.Name("ddlCategory")]).Text);
            Assert.Single(c.Options("ddlCategory"), o => o.Text == cat);
        }

        [Fact]
        public void ImageUploadsForAnAsset()
        {
            string code = InsertAsset(Db.Unique("Camera "));
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetImage.aspx");
            // The search page method must find the new code before the upload.
            Assert.Contains(code, c.PageMethod("Asset/frmAssetImage.aspx", "SearchAssetCodeForAssetImage", "{\"prefix\":\"" + code + "\"}"));
            string file = Db.Unique("img") + ".png";
            c.Set("txtAssetCode", code).Set("txtRemarks", "Front view");
            c.Attach("fuimage", file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            c.Click("lnkUpload");
            Assert.Contains("Asset Image Saved Successfully..!", c.Messages());
            string url = Db.Scalar("select ImageUrl from tbl_M_AssetImage where AssetCode=@c and Remarks='Front view'", ("@c", code)).ToString();
            // The stored URL is the image folder, then 32 hex characters, an underscore and the
            // uploaded file name.
            Assert.Matches("^~/AssetImages/[0-9a-f]{32}_" + file + "$", url);
            // Substring(14) drops the 14 characters of "~/AssetImages/", leaving the stored file
            // name.
            Assert.True(File.Exists("/srv/assetmobile/AssetImages/" + url.Substring(14)));
            Assert.Contains(file, c.PageMethod("Asset/frmAssetImage.aspx", "GetAssetImageDetails", "{\"Mode\":\"GetImages\",\"AssetCode\":\"" + code + "\"}"));
            // Another asset's image of the same name is stored apart.
            string other = InsertAsset(Db.Unique("Lens "));
            // The same file name is uploaded for a second asset.
            c.Set("txtAssetCode", other).Set("txtRemarks", "Side view").Attach("fuimage", file, new byte[] { 1 });
            c.Click("lnkUpload");
            // Both uploads must keep two different URLs, so neither file replaces the other.
            Assert.Equal(2L, Db.Count("select count(distinct ImageUrl) from tbl_M_AssetImage where AssetCode in (@a, @b)", ("@a", code), ("@b", other)));
        }

        [Fact]
        public void ExcelImportStoresTwoAssets()
        {
            var (cat, sub) = Category();
            string n1 = Db.Unique("Chair "), n2 = Db.Unique("Table ");
            // Header cells for row 1, one column each, in the same order as the values below.
            string[] cols = { "AssetName", "Class", "Category", "SubCategory", "Department", "Location", "Brand", "Model", "SerialNo", "Vendor",
                "DateAcquired", "Status", "Warranty", "WarrantyStartDate", "WarrantyEndDate", "WarrantyCaution", "AMC", "AMCVendor", "AMCStartDate",
                "AMCEndDate", "AMCAmount", "ComprehensiveAMC", "DepreciationMethod", "TotalCost", "UsefulLife", "SalvageValue", "UserId", "Unit", "UnitPrice", "PurchasePrice" };
            byte[] xlsx;
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.AddWorksheet("Assets");
                for (int i = 0; i < cols.Length; i++) ws.Cell(1, i + 1).Value = cols[i];
                string[] names = { n1, n2 };
                for (int r = 0; r < 2; r++)
                {
                    // One value per header; index 7 is Model, which the second row skips.
                    string[] v = { names[r], "-", cat, sub, "-", "-", "-", "M1", "S" + r, "-", "01/02/2025", "In Use", "Yes", "01/02/2025", "01/02/2026",
                        "No", "No", "-", "01/02/2025", "01/02/2026", "0", "No", "Straight Line", "1500", "5", "100", "admin", "Nos", "1500", "1500" };
                    // The second row leaves its Model blank: the sheet then has no such cell.
                    for (int i = 0; i < v.Length; i++) if (r == 0 || i != 7) ws.Cell(r + 2, i + 1).Value = v[i];
                }
                // The workbook is saved to memory and uploaded as raw bytes, so no file is
                // written.
                using (MemoryStream ms = new MemoryStream()) { wb.SaveAs(ms); xlsx = ms.ToArray(); }
            }
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmUploadAssets.aspx");
            c.Attach("FileUpload1", Db.Unique("assets") + ".xlsx", xlsx);
            c.Click("butload");
            // Loading the sheet must show the second row's name before the upload is confirmed.
            Assert.Contains(n2, c.Html);
            c.Click("lnkUpload");
            Assert.Contains("Data Uploaded Successfully", c.Messages());
            // Both rows must be stored under the new sub category, with the total cost and with
            // the day/month date read day first.
            Assert.Equal(2L, Db.Count("select count(*) from tbl_M_Asset a join tbl_M_SubCategory s on s.Id=a.SubCategoryId " +
                "where a.AssetName in (@a,@b) and s.SubCategoryName=@s and a.TotalCost=1500 and a.DateAcquired='2025-02-01'", ("@a", n1), ("@b", n2), ("@s", sub)));
        }

        [Fact]
        public void BarcodePagePrintsTwoSelectedAssets()
        {
            string loc = Db.Unique("Store ");
            // Location code and name are the same text, so the dropdown can be chosen by it.
            Db.Execute("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @n)", ("@c", loc), ("@n", loc));
            long locId = Convert.ToInt64(Db.Scalar("select Id from tbl_M_Location where LocationName=@n", ("@n", loc)));
            string a = InsertAsset(Db.Unique("Router "), locId), b = InsertAsset(Db.Unique("Switch "), locId);
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetBarcode.aspx");
            c.Select("ddlLocation", loc).Click("lnkLoad");
            Assert.Contains(a, c.Html);
            Assert.Contains(b, c.Html);
            // Select All is ticked and then clicked so its postback selects every loaded row.
            c.Check("chkSelectAll").Click("chkSelectAll");
            c.Select("ddlPrinter", "Label Printer").Click("butPrint");
            Assert.Contains("Printed Successfully", c.Messages());
            foreach (string code in new[] { a, b })
                Assert.Equal(1L, Db.Count("select count(*) from tbl_T_PRNPrint where PRN like @p and PrinterName='PRN1' and PrintStatus='N'", ("@p", "%" + code + "%")));
        }

        [Fact]
        public void ServiceHistoryPageListsTheAssetsHistory()
        {
            string code = InsertAsset(Db.Unique("Lathe "));
            Db.Execute("insert into tbl_T_ServiceHistory (AssetCode, MachineName, DetailsOfBreakdown) values (@c, 'Lathe', 'Belt worn')", ("@c", code));
            SiteClient c = SiteClient.SignedIn();
            // The page takes the asset code and name from the query string.
            c.Get("Asset/frmServiceHistory.aspx?Assetcode=" + code + "&AssetName=Lathe");
            Assert.Contains("Belt worn", c.Html);
        }

        [Fact]
        public void UnknownAssetCodeOnMainPageIsRefused()
        {
            SiteClient c = SiteClient.SignedIn();
            Scan(c, Db.Unique("NOASSET"));
            Assert.Contains("Invalid Asset Code..!", c.Messages());
        }

        [Fact]
        public void EditRefusesADocumentOtherThanPdfOrExcel()
        {
            string code = InsertAsset(Db.Unique("Phone "));
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmEditAsset.aspx");
            c.Set("ddlAssetCode", code).Click("ddlAssetCode");
            // Empty runs first, and then FileUpload1 gets the text file.
            Empty(c);
            c.Set("txtDocument1", "Notes").Attach("FileUpload1", "notes.txt", Encoding.ASCII.GetBytes("text"));
            c.Click("lnkSave");
            Assert.Contains("Only PDF or Excel documents can be uploaded.", c.Messages());
            Assert.Equal(0L, Db.Count("select count(*) from tbl_M_AssetDocument where AssetCode=@c", ("@c", code)));
            // Refusal leaves no document row and no stored file under the asset's code.
            Assert.False(File.Exists("/srv/assetmobile/Files/Documents/" + code + "notes.txt"));
        }

        // A category and sub category of its own, made directly in the database.
        static (string, string) Category()
        {
            string cat = Db.Unique("Cat "), sub = Db.Unique("Sub ");
            Db.Execute("insert into tbl_M_Category (CategoryCode, CategoryName) values (@c, @c)", ("@c", cat));
            // The sub category gets its CategoryId by looking the category up by name, so the
            // category insert must run first.
            Db.Execute("insert into tbl_M_SubCategory (SubCategoryCode, SubCategoryName, CategoryId) select @s, @s, Id from tbl_M_Category where CategoryName=@c", ("@s", sub), ("@c", cat));
            return (cat, sub);
        }

        static string InsertAsset(string name, long? locationId = null)
        {
            string code = Db.Unique("T");
            // A bare asset with a fixed serial and no category. locationId may be null.
            Db.Execute("insert into tbl_M_Asset (AssetCode, AssetName, LocationId, SerialNo) values (@c, @n, @l, 'SN1')", ("@c", code), ("@n", name), ("@l", locationId));
            return code;
        }

        // Adds an asset on frmAddAssets with one PDF document named Invoice; returns its code.
        static string AddAsset(SiteClient c, string name, string cat, string sub, string file = "invoice.pdf")
        {
            c.Get("Asset/frmAddAssets.aspx");
            // The asset code is read only after choosing a category, from what the page shows at
            // that point.
            c.Select("ddlCategory", cat).Click("ddlCategory");
            string code = c.Text("txtAssetCode");
            // The serial is built from that code, which the main-page test checks.
            c.Select("ddlSubCategory", sub).Set("txtAssetName", name).Set("txtSerial", "SN-" + code).Set("txtDateAcquired", "15/03/2025");
            Empty(c);
            c.Set("txtDocument1", "Invoice").Attach("FileUpload1", file, Pdf());
            c.Click("lnkSave");
            return code;
        }

        // Chooses the asset on frmEditAsset, gives it a new name and saves; returns the client.
        static SiteClient EditName(string code, string name)
        {
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmEditAsset.aspx");
            // Setting the code and clicking its dropdown loads that asset into the form before the
            // name is changed.
            c.Set("ddlAssetCode", code).Click("ddlAssetCode");
            c.Set("txtAssetName", name);
            Empty(c);
            c.Click("lnkSave");
            Assert.Contains("Asset Updated Successfully", c.Messages());
            return c;
        }

        static void Scan(SiteClient c, string code)
        {
            c.Get("Asset/frmMainPage.aspx");
            c.Set("txtAssetCodeScan", code).Click("lnkAssetCodeScan");
        }

        // A browser posts every file box, empty ones too (filename="").
        static void Empty(SiteClient c)
        {
            // The file name is passed as a pair of quote marks with no content.
            foreach (string id in Uploads.Split(',')) c.Attach(id, "\"\"", new byte[0]);
        }

        // A one-page PDF with a correct cross-reference table.
        static byte[] Pdf()
        {
            string[] objs = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] >>" };
            // ASCII text, so each character is one byte and sb.Length equals the byte offset.
            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            int[] at = new int[objs.Length];
            // Each object's offset is recorded before it is written. The header line is 9
            // characters, so object 1 sits at offset 9.
            for (int i = 0; i < objs.Length; i++) { at[i] = sb.Length; sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = sb.Length;
            // The count is one more than the objects because entry 0 is the free head entry.
            sb.Append("xref\n0 ").Append(objs.Length + 1).Append("\n0000000000 65535 f \n");
            // Offsets are padded to ten digits, so object 1's entry reads 0000000009.
            foreach (int o in at) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            // startxref gives the offset where the xref table begins, recorded before it was
            // written.
            sb.Append("trailer\n<< /Size ").Append(objs.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }
    }
}
