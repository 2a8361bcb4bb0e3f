/*
 * Exercises the GRN pages end to end. Each test seeds master rows and an accepted asset request
 * straight into the database, then drives the pages through a signed-in SiteClient. It then checks
 * both the page messages and the rows the site wrote. The helpers build one shared path: fetch a
 * request, add lines, delete one by its hidden id, then complete. That lets both entry pages be
 * held to the same outcome. Completing a GRN is expected to turn its remaining lines into asset
 * rows whose codes start with the GRN number, and to move the page on to a fresh GRN number.
 */
using System;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class PurchaseTests
    {
        static long Insert(string sql, params (string, object)[] args)
        {
            return Convert.ToInt64(Db.Scalar(sql + "; SELECT LAST_INSERT_ID();", args));
        }

        /// <summary>An approved (accepted) asset request for a brand that exists; returns its RequestId.</summary>
        static string ApprovedRequest(string assetName, string brandName, int qty)
        {
            // A fresh unique id keeps this request apart from any left in the database by earlier
            // runs.
            string requestId = Db.Unique("REQ");
            // The request is written already accepted and approved, with the brand stored by its
            // name rather than its id, so a GRN page can fetch it without going through approval.
            Db.Execute("INSERT INTO tblAssetRequest (RequestId, AssetName, AssetBrand, RequestBy, RequestDepartment, RequestQty, RequestStatus, ApproveStatus, EmailStatus) " +
                "VALUES (@r, @n, @b, 'Tester', 'Stores', @q, 'Accepted', 'Y', 'Y')", ("@r", requestId), ("@n", assetName), ("@b", brandName), ("@q", qty));
            return requestId;
        }

        /// <summary>
        /// The unique name serves as both code and name; the returned id is the value the page's
        /// vendor and brand lists post.
        /// </summary>
        static long Vendor(string name) { return Insert("INSERT INTO tbl_M_Vendor (VendorCode, VendorName) VALUES (@n, @n)", ("@n", name)); }
        static long Brand(string name) { return Insert("INSERT INTO tbl_M_Brand (BrandCode, BrandName) VALUES (@n, @n)", ("@n", name)); }

        /// <summary>Fetches the request on a GRN page and adds it as a line with the given vendor and price.</summary>
        static void AddLine(SiteClient c, string requestId, long vendorId, string price)
        {
            // The fetch post back fills the asset fields from the request, and it replaces Fields
            // with the refreshed form, so vendor, price and date can only be set after it.
            c.Set("txtRequestId", requestId);
            c.Click("btnFetchRequestDetails");
            c.Set("ddlVendor", vendorId.ToString()).Set("txtPrice", price).Set("txtPurchaseDate", "05/03/2026");
            c.Click("lnkAddAssetDetails");
        }

        /// <summary>
        /// GROUP_CONCAT gives one comma-separated string of line ids in ascending order, or NULL
        /// when there are none; Db.Scalar turns NULL into null and the ?? makes that an empty
        /// array, while "41,42" becomes {41, 42}.
        /// </summary>
        static long[] LineIds(string grn, string requestId)
        {
            string ids = (string)Db.Scalar("SELECT GROUP_CONCAT(Id ORDER BY Id) FROM tbl_T_GRNDetail WHERE GRNNo=@g AND RequestId=@r", ("@g", grn), ("@r", requestId));
            return Array.ConvertAll((ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), long.Parse);
        }

        /// <summary>Two lines for one request, the second deleted through the hidden delete, then the GRN completed.</summary>
        static void TwoLinesOneDeletedCompleted(SiteClient c, string grn, string requestId, long vendorId)
        {
            // Ordering by id makes ids[1] the line added second, the 999 one, so deleting it
            // should leave the 1500 line.
            long[] ids = LineIds(grn, requestId);
            Assert.Equal(2, ids.Length);
            // The delete reads the line id and request id from hidden fields, so both are set
            // before btnDelete is posted.
            c.Set("hdGRNid", ids[1].ToString()).Set("hdReqid", requestId);
            c.Click("btnDelete");
            Assert.Contains("Deleted Successfully", c.Messages());
            Assert.Single(LineIds(grn, requestId));
            // The grid must still show the kept price and no longer show the deleted price in its
            // two-decimal form.
            Assert.Contains("1500", c.Text("gvGRNDetails"));
            Assert.DoesNotContain("999.00", c.Text("gvGRNDetails"));
            c.Click("lnkSaveGRN");
            Assert.Contains("GRN Completed Successfully", c.Messages());
            Assert.Equal("Completed", Db.Scalar("SELECT GRNStatus FROM tbl_T_GRNHeader WHERE GRNNo=@g", ("@g", grn)));
            // After completion the page is expected to show a new GRN number, which is why the
            // second save posts a GRN with no lines.
            Assert.NotEqual(grn, c.Text("txtGRNNo"));
            // The new GRN has no lines yet, so it cannot be completed.
            c.Click("lnkSaveGRN");
            Assert.Contains("Please Add GRN Details", c.Messages());
        }

        [Fact]
        public void GrnNewWithTwoLinesOneDeletedCompletesIntoAsset()
        {
            // Unlike the frmGRN test, location and category are also chosen here, and the final
            // query checks that every chosen id was copied onto the asset.
            string name = Db.Unique("Laptop"), brand = Db.Unique("Brand");
            long brandId = Brand(brand), vendorId = Vendor(Db.Unique("Vendor"));
            long locationId = Insert("INSERT INTO tbl_M_Location (LocationCode, LocationName) VALUES (@n, @n)", ("@n", Db.Unique("Loc")));
            long categoryId = Insert("INSERT INTO tbl_M_Category (CategoryCode, CategoryName) VALUES (@n, @n)", ("@n", Db.Unique("Cat")));
            string requestId = ApprovedRequest(name, brand, 1);

            SiteClient c = SiteClient.SignedIn();
            c.Get("Purchase/frmGRNNew.aspx");
            string grn = c.Text("txtGRNNo");
            // Only the first six characters of the request id are sent as prefix, e.g. "REQ1A2"
            // for "REQ1A2B3C4D", so the page method must match by prefix and still list this
            // request.
            Assert.Contains(requestId, c.PageMethod("Purchase/frmGRNNew.aspx", "GetRequesIdForGRN", "{\"prefix\":\"" + requestId.Substring(0, 6) + "\"}"));
            // The same request is added twice at different prices to get two lines, one of which
            // is deleted later; the fetch is redone before each add, and the checks show it
            // refills name, quantity and brand every time.
            foreach (string price in new[] { "1500", "999" })
            {
                c.Set("txtRequestId", requestId);
                c.Click("btnFetchRequestDetails");
                Assert.Equal(name, c.Text("txtAssetName"));
                Assert.Equal("1", c.Text("txtQty"));
                // Fields holds the value the brand list will post, so this checks that the fetch
                // preselected the brand by id even though the request stores the brand's name.
                Assert.Equal(brandId.ToString(), c.Fields[c.Name("ddlAssetBrand")]);
                c.Set("ddlAssetBrand", brandId.ToString()).Set("ddlLocation", locationId.ToString()).Set("ddlCategory", categoryId.ToString());
                c.Set("ddlVendor", vendorId.ToString()).Set("txtPrice", price).Set("txtPurchaseDate", "05/03/2026");
                c.Click("lnkAddAssetDetails");
            }
            Assert.Contains(name, c.Text("gvGRNDetails"));
            TwoLinesOneDeletedCompleted(c, grn, requestId, vendorId);

            // One asset is expected because the request asked for quantity 1 and only the 1500
            // line survives. A code of the GRN number followed by a dash ties the asset to this
            // GRN. The day-first date typed in must appear in the stored year-month-day form.
            Assert.Equal(1L, Db.Count("SELECT COUNT(*) FROM tbl_M_Asset WHERE AssetName=@n AND AssetCode LIKE CONCAT(@g, '-%') AND BrandId=@b AND VendorId=@v " +
                "AND LocationId=@l AND CategoryId=@c AND PurchasePrice=1500 AND DateAcquired='2026-03-05'",
                ("@n", name), ("@g", grn), ("@b", brandId), ("@v", vendorId), ("@l", locationId), ("@c", categoryId)));
        }

        [Fact]
        public void GrnWithTwoLinesOneDeletedCompletesIntoAsset()
        {
            string name = Db.Unique("Printer"), brand = Db.Unique("Brand");
            long brandId = Brand(brand), vendorId = Vendor(Db.Unique("Vendor"));
            string requestId = ApprovedRequest(name, brand, 1);

            SiteClient c = SiteClient.SignedIn();
            c.Get("Purchase/frmGRN.aspx");
            string grn = c.Text("txtGRNNo");
            // AddLine sets only vendor, price and date, so location and category are posted as
            // whatever the form already holds.
            AddLine(c, requestId, vendorId, "1500");
            AddLine(c, requestId, vendorId, "999");
            TwoLinesOneDeletedCompleted(c, grn, requestId, vendorId);

            // The brand the fetch selects is the request's brand.
            Assert.Equal(1L, Db.Count("SELECT COUNT(*) FROM tbl_M_Asset WHERE AssetName=@n AND AssetCode LIKE CONCAT(@g, '-%') AND BrandId=@b AND VendorId=@v",
                ("@n", name), ("@g", grn), ("@b", brandId), ("@v", vendorId)));
        }

        [Fact]
        public void PendingGrnSelectedAndCreatedOnAssetCreation()
        {
            string name = Db.Unique("Monitor"), brand = Db.Unique("Brand"), vendor = Db.Unique("Vendor");
            Brand(brand);
            long vendorId = Vendor(vendor);
            // Quantity 2 on a single line lets the test see how many assets completing one line
            // yields.
            string requestId = ApprovedRequest(name, brand, 2);
            SiteClient c = SiteClient.SignedIn();
            c.Get("Purchase/frmGRN.aspx");
            string grn = c.Text("txtGRNNo");
            AddLine(c, requestId, vendorId, "200");

            c.Get("Purchase/frmGRNAssetCreation.aspx");
            Assert.Contains(vendor, c.Text("gvPendingInvoice"));
            // The pending GRN to select is read from hidden number and vendor fields, so both are
            // set before the post back.
            c.Set("hdGRNno", grn).Set("hdnVendor", vendorId.ToString());
            c.Click("btnSelectPendingInvoice");
            Assert.Contains(name, c.Text("gvPendingBarcode"));
            c.Click("Button2");
            Assert.Contains("GRN Completed Successfully", c.Messages());
            // Two assets from the one line show that completion creates one asset per unit of
            // quantity, each coded under this GRN.
            Assert.Equal(2L, Db.Count("SELECT COUNT(*) FROM tbl_M_Asset WHERE AssetName=@n AND AssetCode LIKE CONCAT(@g, '-%')", ("@n", name), ("@g", grn)));

            // The completed tab is a post back of its own; the same hidden GRN field then picks
            // which completed invoice to view.
            c.Click("tabCompletedInvoice");
            Assert.Contains(grn, c.Text("gvCompletedInvoice"));
            c.Set("hdGRNno", grn);
            c.Click("btnSelectcompleteInvoice");
            Assert.Contains(name, c.Text("gvCompleteGRNView"));
        }

        [Fact]
        public void CompletingWithNoLinesShowsMessageAndSavesNothing()
        {
            SiteClient c = SiteClient.SignedIn();
            c.Get("Purchase/frmGRNNew.aspx");
            string grn = c.Text("txtGRNNo");
            // The whole asset table is counted before and after, so an asset written by the
            // refused save shows up whatever GRN it carries; this holds only because tests run one
            // at a time.
            long assets = Db.Count("SELECT COUNT(*) FROM tbl_M_Asset");
            c.Click("lnkSaveGRN");
            Assert.Contains("Please Add GRN Details", c.Messages());
            Assert.Equal(assets, Db.Count("SELECT COUNT(*) FROM tbl_M_Asset"));
            // Asserting that no Completed header exists holds whether or not the page had written
            // a header for this number at all.
            Assert.Equal(0L, Db.Count("SELECT COUNT(*) FROM tbl_T_GRNHeader WHERE GRNNo=@g AND GRNStatus='Completed'", ("@g", grn)));
        }
    }
}
