/*
 * Each test inserts its own master rows, assets and transaction rows straight into the database
 * with unique codes, opens one report page signed in, and reads the gvAssetDetails grid and the
 * page messages to see which codes are listed. Beside each row made to match a filter sits one
 * made to miss it by a single column, so a report that ignored that filter would fail. Exports are
 * checked by opening the downloaded bytes as a workbook and searching the joined cell text. The
 * helpers at the end hold the shared inserts and readers.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;

namespace AssetMobileApplication.Tests
{
    /// <summary>The report pages: each lists the rows made for it (and not others when a filter is
    /// set), exports them as .xlsx, and gives the page's message when there is nothing to show.</summary>
    public class ReportsTests
    {
        [Fact]
        public void StatusReportListsAssetsOfTheChosenDepartmentAndExportsThem()
        {
            // Only a1 has both this department and status 1; a2 differs only in status and other
            // only in having no department.
            int dept = Master("tbl_M_Department", "DepartmentName", Db.Unique("RDEP"));
            string a1 = Asset("DepartmentId=" + dept + ", StatusId=1"), a2 = Asset("DepartmentId=" + dept + ", StatusId=3"), other = Asset("StatusId=1");
            SiteClient c = Page("Reports/frmAssetStatusRpt.aspx");
            c.Set("ddlDepartment", dept.ToString()).Set("ddlStatus", "1").Click("lnkLoad");
            Assert.Contains(a1, Grid(c));
            Assert.DoesNotContain(a2, Grid(c));
            Assert.DoesNotContain(other, Grid(c));

            // The export posts back from the loaded page with the same filter values, and Xlsx
            // also asserts that the answer is a spreadsheet.
            c.Click("btnExcelExport");
            string sheet = Xlsx(c);
            Assert.Contains(a1, sheet);
            Assert.DoesNotContain(other, sheet);
        }

        [Fact]
        public void StatusReportWithNothingToShowSaysSoAndHasNothingToExport()
        {
            // A brand-new department has no assets, so the load must give the empty message and
            // the export after it must refuse.
            int dept = Master("tbl_M_Department", "DepartmentName", Db.Unique("RDEP"));
            SiteClient c = Page("Reports/frmAssetStatusRpt.aspx");
            c.Set("ddlDepartment", dept.ToString()).Click("lnkLoad");
            Assert.Contains("There is no Asset in this location for Status Report", c.Messages());
            c.Click("btnExcelExport");
            Assert.Contains("No Records to Export", c.Messages());
        }

        [Fact]
        public void WarrantyReportListsAssetsUnderWarrantyInTheChosenLocation()
        {
            int loc = Master("tbl_M_Location", "LocationName", Db.Unique("RLOC"));
            // The end dates are computed by MySQL from CURDATE(), so one warranty ends a year
            // ahead and the other the day before, on whatever day the test runs.
            string live = Asset("LocationId=" + loc + ", Warranty=1, WarrantyEndDate=CURDATE() + INTERVAL 1 YEAR");
            string expired = Asset("LocationId=" + loc + ", Warranty=1, WarrantyEndDate=CURDATE() - INTERVAL 1 DAY");
            string other = Asset("Warranty=1, WarrantyEndDate=CURDATE() + INTERVAL 1 YEAR");
            SiteClient c = Page("Reports/frmAssetWarrantyRpt.aspx");
            // rdoWarranty is posted as Y to ask for assets still under warranty in the chosen
            // location.
            c.Set("ddlLocation", loc.ToString()).Set("rdoWarranty", "Y").Click("lnkLoad");
            Assert.Contains(live, Grid(c));
            Assert.DoesNotContain(expired, Grid(c));
            Assert.DoesNotContain(other, Grid(c));
        }

        [Fact]
        public void AmcReportListsTheChosenAssetWithinTheDates()
        {
            // The AMC covers one whole year; the first load asks for that whole range, and the
            // second moves the from date a month later and expects no match, so an AMC starting
            // before the from date is left out.
            string amc = Asset("AMC=1, AMCStartDate='2025-01-01', AMCEndDate='2025-12-31'");
            SiteClient c = Page("Reports/frmAssetAMCRpt.aspx");
            c.Set("ddlAssetCode", amc).Set("txtFromDate", "01/01/2025").Set("txtToDate", "31/12/2025").Click("lnkLoad");
            Assert.Contains(amc, Grid(c));
            c.Set("ddlAssetCode", amc).Set("txtFromDate", "01/02/2025").Click("lnkLoad");
            Assert.Contains("There is no Asset in this location for AMC Report", c.Messages());
        }

        [Fact]
        public void DetailsReportPagesFourAssetsAtATime()
        {
            int dept = Master("tbl_M_Department", "DepartmentName", Db.Unique("RDEP"));
            // Five assets share one department; sorting the codes makes codes[4] the one the test
            // expects alone on the second page when the report lists four per page in code order.
            string[] codes = Enumerable.Range(0, 5).Select(i => Asset("DepartmentId=" + dept)).OrderBy(s => s).ToArray();
            SiteClient c = Page("Reports/frmAssetDetailsRpt.aspx");
            c.Set("ddlDepartment", dept.ToString()).Click("lnkReport");
            // Counting which of the five codes appear, rather than checking each one, pins the
            // first page to exactly four.
            Assert.Equal(4, codes.Count(a => Grid(c).Contains(a)));
            Assert.Contains("Page 1 of 2", c.Html);
            c.Click("lnkNext");
            Assert.Contains(codes[4], Grid(c));
            Assert.Equal(1, codes.Count(a => Grid(c).Contains(a)));
        }

        [Fact]
        public void AssignReportListsAssignmentsOfTheChosenAssetAndExportsThem()
        {
            int emp = Master("tbl_M_Employee", "EmployeeName", Db.Unique("REMP"));
            // Both assets go to the same employee on the same day, so only the asset filter can
            // separate them.
            string a = Asset(), other = Asset();
            Assign(a, emp, "2025-03-05");
            Assign(other, emp, "2025-03-05");
            SiteClient c = Page("Reports/AssetAssingReport.aspx");
            c.Set("ddlAssetCode", a).Click("lnkLoad");
            Assert.Contains(a, Grid(c));
            Assert.DoesNotContain(other, Grid(c));

            // Adding employee, assigner and a from date one day after the assignment must drop the
            // asset; moving the from date to the assignment day must bring it back, so that bound
            // is inclusive.
            c.Set("ddlAssetCode", a).Set("ddlEmployees", emp.ToString()).Set("ddlAssignedBy", Admin()).Set("txtFromDate", "04/03/2025").Click("lnkLoad");
            Assert.DoesNotContain(a, Grid(c));
            c.Set("txtFromDate", "05/03/2025").Click("lnkLoad");
            Assert.Contains(a, Grid(c));

            // ImageButton1 is this page's export, and Click posts it as an image button with
            // coordinates.
            c.Click("ImageButton1");
            Assert.Contains(a, Xlsx(c));
        }

        [Fact]
        public void AssetHistoryShowsWhatHappenedToTheAssetAndExportsIt()
        {
            int emp = Master("tbl_M_Employee", "EmployeeName", Db.Unique("REMP"));
            string a = Asset();
            Assign(a, emp, "2025-03-05");
            // The hand-over and the disposal come after the assignment, so the history has three
            // kinds of event at three different dates.
            Db.Execute("insert into tbl_T_AssetHandOver (Employee, AssetCode, HandOverDate, Remarks) values (@e, @a, '2025-04-01', 'back')", ("@e", emp), ("@a", a));
            Db.Execute("insert into tbl_T_AssetDisposal (AssetCode, DisposedDate, Description) values (@a, '2025-05-01', 'scrap')", ("@a", a));
            SiteClient c = Page("Reports/Assethistory.aspx");
            // Clicking the code list raises its AutoPostBack through __EVENTTARGET, which must
            // fill ddlAssetName with an entry showing the code, since Asset uses the code as name.
            c.Set("ddlAssetCode", a).Click("ddlAssetCode");
            Assert.Contains(c.Options("ddlAssetName"), o => o.Text == a);
            c.Click("lnkLoad");
            Assert.Contains("Assigned", Grid(c));
            Assert.Contains("Handed Over", Grid(c));
            Assert.Contains("Disposed", Grid(c));
            // The from date is the hand-over day; the hand-over must remain and the disposal must
            // drop out.
            c.Set("txtFromDate", "01/04/2025").Click("lnkLoad");
            Assert.Contains("Handed Over", Grid(c));
            Assert.DoesNotContain("Disposed", Grid(c));

            c.Click("imgbtnExcelExport");
            string sheet = Xlsx(c);
            Assert.Contains(a, sheet);
            Assert.Contains("Handed Over", sheet);
        }

        [Fact]
        public void TrackingReportListsAssignmentsInTheChosenLocationBetweenTheDates()
        {
            int emp = Master("tbl_M_Employee", "EmployeeName", Db.Unique("REMP"));
            int loc = Master("tbl_M_Location", "LocationName", Db.Unique("RLOC"));
            string a = Asset(), old = Asset(), other = Asset();
            // a matches location and date range, old matches the location but falls outside the
            // range, and other is in range but has no location.
            Assign(a, emp, "2025-03-05", loc);
            Assign(old, emp, "2024-01-01", loc);
            Assign(other, emp, "2025-03-05");
            SiteClient c = Page("Reports/frmAssetTrackingReport.aspx");
            c.Set("ddlLocation", loc.ToString()).Set("txtFromDate", "01/03/2025").Set("txtToDate", "31/03/2025").Click("lnkLoad");
            Assert.Contains(a, Grid(c));
            Assert.DoesNotContain(old, Grid(c));
            Assert.DoesNotContain(other, Grid(c));
        }

        [Fact]
        public void AssignmentReportsWhoseQueryFailsSaySoAndDropTheOldRows()
        {
            int emp = Master("tbl_M_Employee", "EmployeeName", Db.Unique("REMP"));
            string a = Asset();
            Assign(a, emp, "2025-03-05");
            // Each client holds its own page with its filter set, so after the first load all
            // three grids show the asset before the table goes away.
            SiteClient[] pages = { Page("Reports/AssetAssingReport.aspx").Set("ddlAssetCode", a), Page("Reports/Assethistory.aspx").Set("ddlAssetCode", a),
                Page("Reports/frmAssetTrackingReport.aspx").Set("ddlEmployee", emp.ToString()) };
            foreach (SiteClient c in pages) { c.Click("lnkLoad"); Assert.Contains(a, Grid(c)); }
            // With the assignments table away, each report's query fails.
            Db.Execute("rename table tbl_T_AssetAssigning to tbl_T_AssetAssigningAway");
            try { foreach (SiteClient c in pages) c.Click("lnkLoad"); }
            finally { Db.Execute("rename table tbl_T_AssetAssigningAway to tbl_T_AssetAssigning"); }
            // Every page must show some message and no longer list the asset, so a failed query
            // cannot leave the earlier grid on screen.
            foreach (SiteClient c in pages) { Assert.NotEmpty(c.Messages()); Assert.DoesNotContain(a, Grid(c)); }
        }

        [Fact]
        public void HandOverReportListsHandOversOfTheChosenEmployeeAndAsset()
        {
            int emp = Master("tbl_M_Employee", "EmployeeName", Db.Unique("REMP"));
            string a = Asset(), other = Asset();
            // The second hand-over has no employee, so the employee filter alone must leave it
            // out.
            Db.Execute("insert into tbl_T_AssetHandOver (Employee, AssetCode, HandOverDate) values (@e, @a, '2025-04-01')", ("@e", emp), ("@a", a));
            Db.Execute("insert into tbl_T_AssetHandOver (AssetCode, HandOverDate) values (@a, '2025-04-01')", ("@a", other));
            SiteClient c = Page("Reports/frmAssetHandOver.aspx");
            c.Set("ddlEmployee", emp.ToString()).Click("lnkLoad");
            Assert.Contains(a, Grid(c));
            Assert.DoesNotContain(other, Grid(c));
            // The asset list is picked by display text, which is the code twice joined by " - "
            // because the asset name equals the code; that hand-over has no employee and the
            // employee filter stays posted, so nothing matches.
            c.Select("ddlAssetCode", other + " - " + other).Click("lnkLoad");
            Assert.Contains("There is no Asset in this location for HandOver Report", c.Messages());
        }

        [Fact]
        public void DisposalReportListsDisposalsOfAssetsInTheChosenDepartment()
        {
            int dept = Master("tbl_M_Department", "DepartmentName", Db.Unique("RDEP"));
            string a = Asset("DepartmentId=" + dept), other = Asset();
            foreach (string x in new[] { a, other })
                Db.Execute("insert into tbl_T_AssetDisposal (AssetCode, DisposedDate, DisposedPrice) values (@a, '2025-05-01', 10)", ("@a", x));
            SiteClient c = Page("Reports/frmAssetDisposalRpt.aspx");
            c.Set("ddlDepartment", dept.ToString()).Set("txtFromDate", "01/05/2025").Click("lnkLoad");
            Assert.Contains(a, Grid(c));
            Assert.DoesNotContain(other, Grid(c));
        }

        [Fact]
        public void AuditReportListsTheAssetsOfTheChosenAudit()
        {
            string audit = Db.Unique("AUD"), otherAudit = Db.Unique("AUD"), found = Asset(), missing = Asset(), other = Asset();
            // One audit holds a scanned and an unscanned asset, and a second audit holds a third;
            // the report must list both scan states and leave the other audit out.
            foreach (var (id, code, scan) in new[] { (audit, found, "Y"), (audit, missing, "N"), (otherAudit, other, "Y") })
                Db.Execute("insert into tbl_T_AssetAudit (AssetAuditId, Method, AssetCode, Scan) values (@i, 'Assigned', @a, @s)", ("@i", id), ("@a", code), ("@s", scan));
            SiteClient c = Page("Reports/frmAssetAuditReport.aspx");
            c.Set("ddlAuditCode", audit).Set("ddlMethod", "Assigned").Click("lnkLoad");
            Assert.Contains(found, Grid(c));
            Assert.Contains(missing, Grid(c));
            Assert.DoesNotContain(other, Grid(c));
        }

        [Fact]
        public void AuditReportAskedByLocationListsOnlyThatLocationsAssets()
        {
            // Both assets are in the same audit, so only the location filter can separate them.
            int loc = Master("tbl_M_Location", "LocationName", Db.Unique("RLOC")), otherLoc = Master("tbl_M_Location", "LocationName", Db.Unique("RLOC"));
            string audit = Db.Unique("AUD"), here = Asset("LocationId=" + loc), there = Asset("LocationId=" + otherLoc);
            foreach (string code in new[] { here, there })
                Db.Execute("insert into tbl_T_AssetAudit (AssetAuditId, Method, AssetCode, Scan) values (@i, 'Assigned', @a, 'Y')", ("@i", audit), ("@a", code));
            SiteClient c = Page("Reports/frmAssetAuditReport.aspx");
            c.Set("ddlLocation", loc.ToString()).Click("lnkLoad");
            Assert.Contains(here, Grid(c));
            Assert.DoesNotContain(there, Grid(c));
        }

        [Fact]
        public void GrnReportListsTheGrnLines()
        {
            string grn = Db.Unique("GRN"), item = Db.Unique("Item");
            // Two statements in one command put a header and one line under a new GRN number; the
            // page is only opened, so it must list GRN lines with no filter chosen.
            Db.Execute("insert into tbl_T_GRNHeader (GRNNo) values (@g); insert into tbl_T_GRNDetail (GRNNo, AssetName, Qty) values (@g, @n, 2)", ("@g", grn), ("@n", item));
            SiteClient c = Page("Reports/frmAssetGRNRpt.aspx");
            Assert.Contains(grn, Grid(c));
            Assert.Contains(item, Grid(c));
        }

        // ---- helpers ----

        static string Admin()
        {
            // The id of the admin user, used both as the assigner in inserts and as the
            // assigned-by filter value.
            return Db.Scalar("select Id from tbl_M_User where UserName='admin'").ToString();
        }

        static void Assign(string asset, int employee, string date, int? location = null)
        {
            // A null location is sent as DBNull so the column is stored as NULL.
            Db.Execute("insert into tbl_T_AssetAssigning (AssetCode, Employee, Location, AssignedDate, AssignedBy) values (@a, @e, @l, @d, @u)",
                ("@a", asset), ("@e", employee), ("@l", (object)location ?? DBNull.Value), ("@d", date), ("@u", Admin()));
        }

        /// <summary>
        /// Each page gets its own signed-in client, so cookies and form state are never shared
        /// between pages.
        /// </summary>
        static SiteClient Page(string path)
        {
            SiteClient c = SiteClient.SignedIn();
            c.Get(path);
            return c;
        }

        static int Master(string table, string nameColumn, string name)
        {
            // The table and column names are joined into the SQL text; only the name is a
            // parameter, and last_insert_id() on the same connection returns the new row's id.
            return Convert.ToInt32(Db.Scalar("insert into " + table + " (" + nameColumn + ") values (@n); select last_insert_id()", ("@n", name)));
        }

        /// <summary>Inserts an asset with a new code and the given column assignments.</summary>
        static string Asset(string set = null)
        {
            // The code doubles as the asset name; set is raw SQL column assignments appended to
            // MySQL's INSERT ... SET form, e.g. "DepartmentId=7, StatusId=1".
            string code = Db.Unique("RPT");
            Db.Execute("insert into tbl_M_Asset set AssetCode=@c, AssetName=@c" + (set == null ? "" : ", " + set), ("@c", code));
            return code;
        }

        static string Grid(SiteClient c)
        {
            // Text returns null when the grid is not rendered, as with an empty result; the empty
            // string keeps Contains and DoesNotContain usable either way.
            return c.Text("gvAssetDetails") ?? "";
        }

        /// <summary>The cell texts of the downloaded workbook.</summary>
        static string Xlsx(SiteClient c)
        {
            // The media type check fails first if the export answered with a page instead of a
            // file; LastBytes holds the download because Take keeps the body of every response.
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", c.LastResponse.Content.Headers.ContentType.MediaType);
            // Every used cell of every sheet is joined with "|", so a test can search one string
            // for codes and labels.
            using (XLWorkbook wb = new XLWorkbook(new MemoryStream(c.LastBytes)))
                return string.Join("|", wb.Worksheets.SelectMany(w => w.CellsUsed()).Select(x => x.GetString()));
        }
    }
}
