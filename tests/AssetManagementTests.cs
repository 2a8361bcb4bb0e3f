/*
 * These tests drive the asset pages end to end. Each test seeds its own departments, locations,
 * employees and assets with SQL handed to Db, then works a page through SiteClient by setting
 * fields and clicking controls. It checks the page's messages and the table rows tied to the codes
 * and ids it created. Where mail is sent, it compares the MailBox contents against a snapshot
 * taken beforehand. Employee, Asset and Assigned build the state the assign page would leave, so
 * the hand-over, disposal and audit tests need not go through that page first.
 */
using System;
using System.Linq;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class AssetManagementTests
    {
        const string Assign = "AssetManagement/frmAssetAssign.aspx";
        const string HandOver = "AssetManagement/frmAssetHandOver.aspx";
        const string Disposal = "AssetManagement/frmAssetDisposal.aspx";
        const string Approval = "AssetManagement/frmAssetDisposalAprovalList.aspx";
        const string Audit = "AssetManagement/frmAssetAudit.aspx";

        /// <summary>
        /// Hands the SQL to Db.Count and returns the result. The seeding helpers end their inserts
        /// with select last_insert_id() and use the returned value as the new row's key.
        /// </summary>
        static long Id(string sql, params (string, object)[] args)
        {
            return Db.Count(sql, args);
        }

        // An employee placed in a new department and location: (employee id, location id).
        static (long Emp, long Loc) Employee()
        {
            // The department's code doubles as its name; the assign test later checks that the
            // department text starts with DEP.
            long dep = Id("insert into tbl_M_Department (DepartmentCode, DepartmentName) values (@c, @c); select last_insert_id()", ("@c", Db.Unique("DEP")));
            long loc = Id("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @c); select last_insert_id()", ("@c", Db.Unique("LOC")));
            string name = Db.Unique("EMP");
            // The fixed LastName 'Test' and the Email value are what the hand-over test reads in
            // txtLastName and the assign test finds in the mail's To line.
            long emp = Id("insert into tbl_M_Employee (EmployeeCode, EmployeeName, FirstName, LastName, DepartmentId, LocationId, Email) values (@n, @n, @n, 'Test', @d, @l, 'e@localhost'); select last_insert_id()",
                ("@n", name), ("@d", dep), ("@l", loc));
            return (emp, loc);
        }

        static string Asset()
        {
            string code = Db.Unique("AM");
            // Seeds StatusId 1, which the revert test expects to get back. The name 'Laptop ' plus
            // the code is what the assign page must show.
            Db.Execute("insert into tbl_M_Asset (AssetCode, AssetName, StatusId) values (@c, @n, 1)", ("@c", code), ("@n", "Laptop " + code));
            return code;
        }

        // An asset assigned now to the employee at the location, as frmAssetAssign leaves it.
        static void Assigned(string code, long emp, long loc)
        {
            // Writes both the active assignment row (Status 1) and the asset master's isAssigned,
            // EmployeeId and LocationId, so the two tables agree.
            Db.Execute("insert into tbl_T_AssetAssigning (AssetCode, Employee, Location, AssignedDate, Status) values (@c, @e, @l, curdate(), 1)", ("@c", code), ("@e", emp), ("@l", loc));
            Db.Execute("update tbl_M_Asset set isAssigned = 1, EmployeeId = @e, LocationId = @l where AssetCode = @c", ("@c", code), ("@e", emp), ("@l", loc));
        }

        static SiteClient Fetch(string page, string code)
        {
            // Each call starts a new signed-in client, so it holds only this page's state. Callers
            // keep posting on the returned client, as Dispose does.
            SiteClient c = SiteClient.SignedIn();
            c.Get(page);
            c.Set("txtAssetCode", code);
            c.Click("btnFetchAssetDetails");
            return c;
        }

        static string NameInRow(SiteClient c, string code, string id)
        {
            // First throws when no row has a cell whose trimmed text equals the code, so a missing
            // asset fails the test here.
            var row = c.Doc.DocumentNode.Descendants("tr").First(r => r.Descendants("td").Any(td => td.InnerText.Trim() == code));
            // Grid controls get '$'-separated container prefixes, so matching the name's end finds
            // this row's control. If none matches, n is null and the next line throws.
            var n = row.Descendants().FirstOrDefault(x => x.GetAttributeValue("name", "").EndsWith("$" + id));
            return n.GetAttributeValue("name", "");
        }

        [Fact]
        public void AssignAssetToEmployeeShowsInItsDetails()
        {
            var (emp, _) = Employee();
            string code = Asset();
            // The mail snapshot comes before the assignment, so only mails sent by it are counted.
            string[] mails = MailBox.Names();
            SiteClient c = Fetch(Assign, code);
            Assert.Equal("Laptop " + code, c.Text("txtAssetName"));
            c.Set("ddlEmployee", emp.ToString());
            c.Click("ddlEmployee");
            // The page must have filled in the chosen employee's department.
            Assert.StartsWith("DEP", c.Text("ddlDepartment"));
            // These day-first dates are expected back as yyyy-MM-dd in AssignedDate, as the check
            // below shows.
            c.Set("txtAssignedDate", "01/12/2026").Set("txtDueDate", "31/12/2026").Set("txtComments", "for work");
            c.Select("ddlAssignedBy", "admin");
            c.Click("lnkAssign");
            Assert.Contains("Asset is Assigned successfully..!", c.Messages());
            Assert.Equal(1, Db.Count("select count(*) from tbl_T_AssetAssigning where AssetCode = @c and Employee = @e and Status = 1 and AssignedDate = '2026-12-01'", ("@c", code), ("@e", emp)));
            Assert.Equal(1, Db.Count("select isAssigned from tbl_M_Asset where AssetCode = @c", ("@c", code)));
            // The employee gets the assignment mail, and the given SQL marks the assignment mailed.
            string mail = Assert.Single(MailBox.Since(mails));
            Assert.Contains("To: e@localhost", mail);
            Assert.Contains("Subject: Asset Assigned (", mail);
            Assert.Contains(code, mail);
            Assert.Equal("Y", Db.Scalar("select EmailStatus from tbl_T_AssetAssigning where AssetCode = @c", ("@c", code)));

            // A fresh fetch must report the asset as already assigned and switch the button to
            // Update, with the saved employee and the due date loaded back in day-first form.
            c = Fetch(Assign, code);
            Assert.Contains(code + " - Laptop " + code + " Is Already Assigned", c.Text("lblAssetAssignment"));
            Assert.Equal("Update", c.Text("lnkAssign"));
            Assert.Equal(emp.ToString(), c.Fields[c.Name("ddlEmployee")]);
            Assert.Equal("31/12/2026", c.Text("txtDueDate"));
        }

        // The button and the placement ids of one fetch must not carry over to the next asset.
        [Fact]
        public void AssignAfterDisposedThenUpdateKeepsEachAssetsState()
        {
            var (x, _) = Employee();
            var (y, loc) = Employee();
            string disposed = Asset(), free = Asset(), held = Asset(), next = Asset();
            // The test expects an asset with StatusId 4 to be refused with the disposed message.
            Db.Execute("update tbl_M_Asset set StatusId = 4 where AssetCode = @c", ("@c", disposed));
            Assigned(held, y, loc);
            SiteClient c = Fetch(Assign, disposed);
            Assert.Contains("This Asset is Disposed...!", c.Messages());
            // The same client is reused for four fetches, so any state left from an earlier asset
            // would show in a later step.
            c.Set("txtAssetCode", free).Click("btnFetchAssetDetails");
            c.Set("ddlEmployee", x.ToString()).Click("ddlEmployee");
            c.Click("lnkAssign");
            Assert.Contains("Asset is Assigned successfully..!", c.Messages());
            c.Set("txtAssetCode", held).Click("btnFetchAssetDetails");
            // held is already assigned to y, so clicking lnkAssign without choosing an employee
            // takes the update path.
            c.Click("lnkAssign");
            Assert.Contains("Asset Assign is Updated Successfully..!", c.Messages());
            // The selected Location is compared with loc: the update must leave y's active row at
            // its original location.
            Assert.Equal(loc, Db.Count("select Location from tbl_T_AssetAssigning where AssetCode = @c and Status = 1 and Employee = @e", ("@c", held), ("@e", y)));
            c.Set("txtAssetCode", next).Click("btnFetchAssetDetails");
            Assert.Equal("Assign", c.Text("lnkAssign"));
        }

        [Fact]
        public void HandOverTwoAssets()
        {
            var (emp, loc) = Employee();
            string a = Asset(), b = Asset();
            Assigned(a, emp, loc);
            Assigned(b, emp, loc);
            // Hand-over starts from the employee rather than from an asset code; the employee's
            // assets appear as grid rows.
            SiteClient c = SiteClient.SignedIn();
            c.Get(HandOver);
            c.Set("ddlEmployee", emp.ToString());
            c.Click("ddlEmployee");
            Assert.Equal("Test", c.Text("txtLastName"));
            foreach (string code in new[] { a, b })
            {
                // Each row is ticked as returned and given status 2, which the checks below expect
                // on both the hand-over rows and the asset master.
                c.Fields[NameInRow(c, code, "IsReturned")] = "on";
                c.Fields[NameInRow(c, code, "ddlStatus")] = "2";
            }
            c.Select("ddlCheckedBy", "admin").Set("txtHandOverDate", "02/12/2026").Set("txtRemarks", "returned");
            c.Attach("FileUpload1", Db.Unique("ho") + ".pdf", new byte[] { 37, 80, 68, 70 });
            c.Click("lnkSave");
            Assert.Contains("Asset HandOver Successfully", c.Messages());
            // One row per asset, with the typed day-first date stored as yyyy-MM-dd.
            Assert.Equal(2, Db.Count("select count(*) from tbl_T_AssetHandOver where Employee = @e and HandOverDate = '2026-12-02' and Status = 2", ("@e", emp)));
            // No active assignment may remain, and neither asset may stay assigned or keep a
            // status other than 2.
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetAssigning where Employee = @e and Status = 1", ("@e", emp)));
            Assert.Equal(0, Db.Count("select count(*) from tbl_M_Asset where AssetCode in (@a, @b) and (isAssigned = 1 or StatusId <> 2)", ("@a", a), ("@b", b)));
        }

        /// <summary>
        /// The price 150 entered here is what DisposeApproveOneAndRevertAnother later finds in
        /// DisposedPrice.
        /// </summary>
        static void Dispose(string code)
        {
            SiteClient c = Fetch(Disposal, code);
            c.Select("ddlDisposedBy", "admin").Set("txtDisposalDate", "03/12/2026").Set("txtDisposalPrice", "150").Set("txtRemarks", "broken");
            c.Attach("FileUpload1", "note.pdf", new byte[] { 37, 80, 68, 70 });
            c.Click("lnkSave");
            Assert.Contains("Asset Dispossed..!", c.Messages());
        }

        [Fact]
        public void HandOverAndDisposalTakeOnlyPdfOrXlsx()
        {
            var (emp, loc) = Employee();
            string a = Asset();
            Assigned(a, emp, loc);
            SiteClient c = SiteClient.SignedIn();
            c.Get(HandOver);
            c.Set("ddlEmployee", emp.ToString()).Click("ddlEmployee");
            c.Fields[NameInRow(c, a, "IsReturned")] = "on";
            // A .txt attachment must be refused before anything is saved, so the asset stays
            // assigned.
            c.Attach("FileUpload1", "notes.txt", new byte[] { 65 }).Click("lnkSave");
            Assert.Contains("Xlsx,pdf Only Accepted!", c.Messages());
            Assert.Equal(1, Db.Count("select isAssigned from tbl_M_Asset where AssetCode = @a", ("@a", a)));
            // The disposal page is checked the same way, on the still-assigned asset; no disposal
            // row may be written.
            c = Fetch(Disposal, a);
            c.Attach("FileUpload1", "notes.txt", new byte[] { 65 }).Click("lnkSave");
            Assert.Contains("Xlsx,pdf Only Accepted!", c.Messages());
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetDisposal where AssetCode = @a", ("@a", a)));
        }

        // A disposal whose mail did not go out is listed in the next disposal's mail, in one table.
        [Fact]
        public void UnmailedDisposalGoesInTheNextMailsOneTable()
        {
            string a = Asset(), b = Asset();
            // Seeds a disposal of a with EmailStatus 'N', built from the asset row and the admin
            // user.
            Db.Execute("insert into tbl_T_AssetDisposal (AssetCode, Name, DisposedBy, DisposedDate, EmailStatus) select @a, AssetName, (select Id from tbl_M_User where UserName = 'admin'), curdate(), 'N' from tbl_M_Asset where AssetCode = @a", ("@a", a));
            string[] mails = MailBox.Names();
            Dispose(b);
            string mail = Assert.Single(MailBox.Since(mails));
            Assert.Contains(a, mail);
            // Exactly one <table in the mail means a and b share one table.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(mail, "<table"));
        }

        [Fact]
        public void DisposeApproveOneAndRevertAnother()
        {
            string a = Asset(), b = Asset();
            string[] mails = MailBox.Names();
            Dispose(a);
            Dispose(b);
            // Each disposal is mailed once: the given SQL marks it mailed before the next one.
            Assert.Single(MailBox.Since(mails), m => m.Contains("Subject: Asset Disposal(") && m.Contains(a));
            Assert.Single(MailBox.Since(mails), m => m.Contains(b));
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetDisposal where AssetCode in (@a, @b) and EmailStatus <> 'Y'", ("@a", a), ("@b", b)));
            Assert.Equal(2, Db.Count("select count(*) from tbl_T_AssetDisposal where AssetCode in (@a, @b) and ApprovalStatus = 'Pending' and DisposedPrice = 150", ("@a", a), ("@b", b)));

            SiteClient c = SiteClient.SignedIn();
            c.Get(Approval);
            // Only a's row is ticked, so b stays pending for the revert below.
            c.Fields[NameInRow(c, a, "chkDispose")] = "on";
            c.Click("lnkDispose");
            Assert.Contains("Assets Dispossed Successfully", c.Messages());
            Assert.Equal("Approved", Db.Scalar("select ApprovalStatus from tbl_T_AssetDisposal where AssetCode = @a", ("@a", a)));

            // The revert is driven by hdAssetCode, which is set to b before gvbtnRevert is
            // clicked.
            c.Set("hdAssetCode", b);
            c.Click("gvbtnRevert");
            Assert.Contains("This Asset is Reverted Successfully.", c.Messages());
            Assert.Equal("Reverted", Db.Scalar("select ApprovalStatus from tbl_T_AssetDisposal where AssetCode = @b", ("@b", b)));
            Assert.Equal(1, Db.Count("select StatusId from tbl_M_Asset where AssetCode = @b", ("@b", b)));
            // Once one asset is approved and the other reverted, neither code may remain in any
            // cell of the approval list.
            Assert.DoesNotContain(c.Doc.DocumentNode.Descendants("td"), td => td.InnerText.Trim() == a || td.InnerText.Trim() == b);
        }

        [Fact]
        public void AuditAssetsOfALocationWithAMethod()
        {
            var (emp, loc) = Employee();
            string a = Asset(), b = Asset();
            Assigned(a, emp, loc);
            Assigned(b, emp, loc);
            SiteClient c = SiteClient.SignedIn();
            c.Get(Audit);
            // The location and the method Assigned choose what lnkLoad lists; both assets were
            // assigned there.
            c.Set("ddlLocation", loc.ToString()).Set("ddlMethod", "Assigned");
            c.Click("lnkLoad");
            Assert.Contains(a, c.Html);
            Assert.Contains(b, c.Html);
            // What the page's script puts in hdnXmlvalue once a is scanned.
            c.Set("hdnXmlvalue", Uri.EscapeDataString("<NewDataSet><Table><AssetCode>" + a + "</AssetCode><Scan>Y</Scan></Table><Table><AssetCode>" + b + "</AssetCode><Scan>N</Scan></Table></NewDataSet>"));
            c.Click("btnsave");
            // The audit id is read back from a's saved row and must appear in txtmsg, followed by
            // two spaces and the success text.
            string audit = (string)Db.Scalar("select AssetAuditId from tbl_T_AssetAudit where AssetCode = @a", ("@a", a));
            Assert.Equal(audit + "  Created Successfully", c.Text("txtmsg"));
            Assert.DoesNotContain("Please Select Any Method", c.Messages());
            Assert.Contains(a, c.Html);
            // b was loaded but not scanned, so its row must still be saved under the same audit
            // id, with Scan N and the chosen method.
            Assert.Equal(1, Db.Count("select count(*) from tbl_T_AssetAudit where AssetAuditId = @i and AssetCode = @b and Scan = 'N' and Method = 'Assigned'", ("@i", audit), ("@b", b)));
            Assert.Equal(1, Db.Count("select count(*) from tbl_T_AssetAudit where AssetAuditId = @i and AssetCode = @a and Scan = 'Y'", ("@i", audit), ("@a", a)));
        }

        [Fact]
        public void AssetMovedFromAuditShowsMovedOnAssign()
        {
            var (emp, loc) = Employee();
            var (emp2, loc2) = Employee();
            string a = Asset();
            Assigned(a, emp, loc);
            SiteClient c = SiteClient.SignedIn();
            c.Get(Audit);
            // Block, floor, room, department and cubical go as "0". Only the location and the
            // employee move to the second employee's.
            string json = "{\"AssetCode\":\"" + a + "\",\"LocationId\":\"" + loc2 + "\",\"BlockId\":\"0\",\"FloorId\":\"0\",\"RoomId\":\"0\",\"DepartmentId\":\"0\",\"CubicalId\":\"0\",\"EmployeeId\":\"" + emp2 + "\"}";
            Assert.Contains("Success", c.PageMethod(Audit, "fncMoveAssetLocation", json));
            Assert.Equal(loc2, Db.Count("select Location from tbl_T_AssetAssigning where AssetCode = @a and Status = 1", ("@a", a)));
            c = Fetch(Assign, a);
            // After the move made through the page method, the assign page must report the asset
            // as moved.
            Assert.Contains("This Asset is Moved...!", c.Messages());
        }

        [Fact]
        public void UnknownAssetCodeGivesInvalidAssetCode()
        {
            string code = Db.Unique("NOPE");
            SiteClient c = Fetch(Assign, code);
            // An unknown code is rejected, the code box is emptied and nothing is written for it.
            Assert.Contains("Invalid Asset Code...!", c.Messages());
            Assert.Equal("", c.Text("txtAssetCode"));
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetAssigning where AssetCode = @c", ("@c", code)));
        }

        [Fact]
        public void AssetDisposedTwiceGivesAlreadyDisposed()
        {
            string code = Asset();
            Dispose(code);
            SiteClient c = Fetch(Disposal, code);
            Assert.Contains("This Asset is Already Disposed....", c.Messages());
            // A LinkButton rendered without href cannot post back, so a second save is blocked.
            // The count below confirms that only the first disposal row exists.
            Assert.Null(c.Doc.DocumentNode.Descendants("a").First(x => x.Id.EndsWith("lnkSave")).GetAttributeValue("href", null));
            Assert.Equal(1, Db.Count("select count(*) from tbl_T_AssetDisposal where AssetCode = @c", ("@c", code)));
        }

        [Fact]
        public void AuditSavedWithoutMethodGivesSelectMethod()
        {
            string code = Asset();
            SiteClient c = SiteClient.SignedIn();
            c.Get(Audit);
            c.Set("hdnXmlvalue", Uri.EscapeDataString("<NewDataSet><Table><AssetCode>" + code + "</AssetCode><Scan>Y</Scan></Table></NewDataSet>"));
            // The scanned XML is posted with no method chosen, which must be refused without
            // writing an audit row.
            c.Click("btnsave");
            Assert.Contains("Please Select Any Method", c.Messages());
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetAudit where AssetCode = @c", ("@c", code)));
        }
    }
}
