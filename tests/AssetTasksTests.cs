/*
 * Drives the asset task pages through a signed-in SiteClient and checks the results on the pages
 * and in the database tables. The pages covered are verification of the assets tied to a task and
 * location, transfer between locations, and asset requests that are sent and then accepted or
 * rejected. Static helpers build each test's own locations, tasks, assets and departments with
 * SQL, then fill and click the web forms. OpenTask has to come before any scan, because the
 * verification page is only reached through the task page's Go link. SendRequest hands back the
 * request id shown on the form so later steps can find that request on the approval page and in
 * tblAssetRequest.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class AssetTasksTests
    {
        /// <summary>
        /// Returns both values because OpenTask picks the location by its name while asset rows
        /// need its Id. The name is always "Loc " plus the code, and the Id is read back by that
        /// code.
        /// </summary>
        static (long Id, string Name) NewLocation()
        {
            string code = Db.Unique("L");
            Db.Execute("insert into tbl_M_Location (LocationCode, LocationName) values (@c, @n)", ("@c", code), ("@n", "Loc " + code));
            return (Convert.ToInt64(Db.Scalar("select Id from tbl_M_Location where LocationCode=@c", ("@c", code))), "Loc " + code);
        }

        /// <summary>
        /// The transfer and request tests pass a null task, and brandId stays null unless a brand
        /// is given. The name is "Name " plus the code, which RequestSentThenAccepted relies on
        /// when it types that name into the request form.
        /// </summary>
        static string NewAsset(long locationId, string task, long? brandId = null)
        {
            string code = Db.Unique("A");
            Db.Execute("insert into tbl_M_Asset (AssetCode, AssetName, LocationId, Task, BrandId) values (@c, @n, @l, @t, @b)",
                ("@c", code), ("@n", "Name " + code), ("@l", locationId), ("@t", task), ("@b", brandId));
            return code;
        }

        static string SelectedText(SiteClient c, string id)
        {
            // Looks for the option whose value equals the dropdown's current field value, so it
            // reports what the page selected rather than what the test asked for. First throws if
            // no option matches.
            return c.Options(id).First(o => o.Value == c.Fields[c.Name(id)]).Text;
        }

        static SiteClient OpenTask(string task, string locationName)
        {
            // A fresh signed-in client for each call, so two calls act as two separate users.
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetTask.aspx");
            c.Select("ddlTask", task).Select("ddlLocation", locationName);
            c.Click("lnkGo");
            // Reaching the verification page with a LocationId in the query shows that the task
            // and location pair was accepted.
            Assert.Contains("/Asset/frmAssetVerification.aspx?LocationId=", c.Url);
            return c;
        }

        static string SendRequest(SiteClient c, string assetName, bool checkName = false)
        {
            // A new department is made so the department dropdown has a known entry for the Select
            // below.
            string dept = Db.Unique("D");
            Db.Execute("insert into tbl_M_Department (DepartmentCode, DepartmentName) values (@c, @c)", ("@c", dept));
            c.Get("Asset/frmAssetRequest.aspx");
            // The request id is read from the form before sending, because it identifies the row
            // that the checks and the approval steps look up.
            string id = c.Text("txtRequestId");
            c.Set("txtAssetName", assetName);
            // Scanning a known asset name is expected to fill the brand dropdown, so its value
            // must not be "0". Only callers whose asset has a brand pass true.
            if (checkName) { c.Click("lnkAssetCodeScan"); Assert.NotEqual("0", c.Fields[c.Name("ddlAssetBrand")]); }
            c.Set("txtRequestBy", "Tester").Select("ddlRequestDepartment", dept).Set("txtQty", "2").Set("txtRemarks", "needed");
            c.Click("lnkSendRequest");
            Assert.Contains("Asset Request Send Successfully..!", c.Messages());
            // The check needs both the id and the asset name on one row, so a row saved under the
            // wrong name fails too.
            Assert.Equal("Pending", Db.Scalar("select RequestStatus from tblAssetRequest where RequestId=@r and AssetName=@a", ("@r", id), ("@a", assetName)));
            return id;
        }

        /// <summary>
        /// Both assets of the task are scanned, and the grid must list the second. Saving then
        /// sends the user back to the task page and flags both assets 'Y', with two verification
        /// rows.
        /// </summary>
        [Fact]
        public void VerificationTaskOverTwoAssetsEndsCompleted()
        {
            var loc = NewLocation();
            string task = Db.Unique("T");
            string a1 = NewAsset(loc.Id, task), a2 = NewAsset(loc.Id, task);
            SiteClient c = OpenTask(task, loc.Name);
            // The suggestion method gets only the first six characters of the code, and its reply
            // must contain the full code in quotes.
            Assert.Contains("\"" + a1 + "\"", c.PageMethod("Asset/frmAssetVerification.aspx", "GetAssetCode", "{\"prefix\":\"" + a1.Substring(0, 6) + "\"}"));
            c.Set("txtAssetCode", a1).Click("lnkAssetCodeScan");
            c.Set("txtAssetCode", a2).Click("lnkAssetCodeScan");
            Assert.Contains(a2, c.Text("gvAssetDetails"));
            c.Click("lnkSave");
            Assert.Contains("/Asset/frmAssetTask.aspx?Status=", c.Url);
            Assert.Contains("Task Completed Successfully", c.Messages());
            Assert.Equal(2, Db.Count("select count(*) from tbl_M_Asset where Task=@t and AssetVerification='Y'", ("@t", task)));
            Assert.Equal(2, Db.Count("select count(*) from tbl_T_AssetVerification where Task=@t and LocationId=@l", ("@t", task), ("@l", loc.Id)));
        }

        /// <summary>
        /// Two clients open different tasks at different locations. Suggestions for the first
        /// client must still come from its own task after the second client opens another one.
        /// </summary>
        [Fact]
        public void VerificationCodesFollowEachUsersTask()
        {
            var loc = NewLocation();
            var loc2 = NewLocation();
            string task = Db.Unique("T"), task2 = Db.Unique("T");
            string a1 = NewAsset(loc.Id, task);
            NewAsset(loc2.Id, task2);
            SiteClient c = OpenTask(task, loc.Name);
            // The returned client is not kept; only the second user's open task matters.
            OpenTask(task2, loc2.Name);
            Assert.Contains("\"" + a1 + "\"", c.PageMethod("Asset/frmAssetVerification.aspx", "GetAssetCode", "{\"prefix\":\"" + a1 + "\"}"));
        }

        [Fact]
        public void AssetCodeOutsideTaskIsRefused()
        {
            var loc = NewLocation();
            string task = Db.Unique("T");
            NewAsset(loc.Id, task);
            string other = NewAsset(loc.Id, Db.Unique("T"));
            SiteClient c = OpenTask(task, loc.Name);
            // The other asset shares the location but not the task, so the scan is refused and
            // nothing counts as scanned.
            c.Set("txtAssetCode", other).Click("lnkAssetCodeScan");
            Assert.Contains("Asset Code Does Not Belongs to Task..!!", c.Messages());
            c.Click("lnkSave");
            Assert.Contains("No data scanned", c.Messages());
            // The refused asset keeps 'N', and no verification row exists for the task after the
            // empty save.
            Assert.Equal("N", Db.Scalar("select AssetVerification from tbl_M_Asset where AssetCode=@a", ("@a", other)));
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetVerification where Task=@t", ("@t", task)));
        }

        [Fact]
        public void TransferMovesAssetToAnotherLocation()
        {
            var from = NewLocation();
            var to = NewLocation();
            // A null task: the transfer does not depend on tasks.
            string asset = NewAsset(from.Id, null);
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetTransfer.aspx");
            c.Set("txtAssetCode", asset).Click("lnkAssetCodeScan");
            // After the scan, the location dropdown must show the asset's current location,
            // checked by both its text and its value.
            Assert.Equal(from.Name, SelectedText(c, "ddlLocation"));
            Assert.Equal(from.Id.ToString(), c.Fields[c.Name("ddlLocation")]);
            // The assigned date is typed in day/month/year form.
            c.Select("ddlLocation", to.Name).Set("txtAssignedDate", DateTime.Today.ToString("dd/MM/yyyy")).Set("txtComments", "moved");
            c.Click("lnkTransfer");
            Assert.Contains("Asset Transfered Successfully", c.Messages());
            // Exactly one transfer row must record both the old and the new location, and the
            // asset row itself must move.
            Assert.Equal(to.Id, Convert.ToInt64(Db.Scalar("select LocationId from tbl_M_Asset where AssetCode=@a", ("@a", asset))));
            Assert.Equal(1, Db.Count("select count(*) from tbl_T_AssetTransfer where AssetCode=@a and FromLocationId=@f and LocationId=@l", ("@a", asset), ("@f", from.Id), ("@l", to.Id)));
            c.Set("txtAssetCode", asset).Click("lnkAssetCodeScan");
            // Scanning again shows the new location, so the page reads the updated row.
            Assert.Equal(to.Name, SelectedText(c, "ddlLocation"));
        }

        [Fact]
        public void UnknownAssetCodeOnTransferIsRefused()
        {
            string asset = Db.Unique("NOPE");
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetTransfer.aspx");
            // Transfer is clicked without a scan, using a code that was never inserted.
            c.Set("txtAssetCode", asset).Click("lnkTransfer");
            Assert.Contains("Invalid Asset Code..!", c.Messages());
            Assert.Equal(0, Db.Count("select count(*) from tbl_T_AssetTransfer where AssetCode=@a", ("@a", asset)));
        }

        [Fact]
        public void RequestSentThenAccepted()
        {
            string brand = Db.Unique("B");
            // Brand code and brand name are the same text, so the AssetBrand check below passes
            // whichever of the two the request stores.
            Db.Execute("insert into tbl_M_Brand (BrandCode, BrandName) values (@b, @b)", ("@b", brand));
            string asset = NewAsset(NewLocation().Id, null, Convert.ToInt64(Db.Scalar("select Id from tbl_M_Brand where BrandCode=@b", ("@b", brand))));
            SiteClient c = SiteClient.SignedIn();
            // The mailbox names are taken before the request, so MailBox.Since sees only the mails
            // sent during this test.
            string[] mails = MailBox.Names();
            string id = SendRequest(c, "Name " + asset, true);
            Assert.Equal(brand, Db.Scalar("select AssetBrand from tblAssetRequest where RequestId=@r", ("@r", id)));
            c.Get("Asset/AssetRequestApproval.aspx");
            Assert.Contains(id, c.Text("gvRequestDetails"));
            // The suggestion reply lists each request as id|id, which is why the id appears twice
            // around the bar.
            Assert.Contains("\"" + id + "|" + id + "\"", c.PageMethod("Asset/AssetRequestApproval.aspx", "GetRequesId", "{\"prefix\":\"" + id + "\"}"));
            // The request is fetched into the grid before Accept, and the grid must show the asset
            // name.
            c.Set("txtRequestId", id).Click("btnFetchRequestDetails");
            Assert.Contains("Name " + asset, c.Text("gvRequestDetails"));
            c.Click("lnkAccept");
            Assert.Contains("Asset Request Accepted Successfully..!", c.Messages());
            Assert.Equal("Accepted", Db.Scalar("select RequestStatus from tblAssetRequest where RequestId=@r", ("@r", id)));
            // The request mail and then the approval mail reach the To addresses, each listing the
            // request once: then it is marked mailed.
            Assert.Single(MailBox.Since(mails), m => m.Contains("Subject: Asset Request(") && m.Contains("To: admin@localhost") && m.Contains("> " + id + " <"));
            Assert.Single(MailBox.Since(mails), m => m.Contains("Subject: Asset Request Approval(") && m.Contains("> " + id + " <"));
            // EmailStatus and ApproveStatus are joined, so "YY" means the request is both mailed
            // and approved.
            Assert.Equal("YY", Db.Scalar("select concat(EmailStatus, ApproveStatus) from tblAssetRequest where RequestId=@r", ("@r", id)));
        }

        [Fact]
        public void MailsListEachRequestOnce()
        {
            string old = Db.Unique("Q"), rejected = Db.Unique("Q");
            // Seeds one accepted but unmailed, unapproved request and one rejected request that is
            // already mailed with a null ApproveStatus, so the mails and approval run with other
            // pending rows present.
            Db.Execute("insert into tblAssetRequest (RequestId, RequestStatus, ApproveStatus, EmailStatus) values (@o, 'Accepted', 'N', 'N'), (@r, 'Rejected', null, 'Y')", ("@o", old), ("@r", rejected));
            SiteClient c = SiteClient.SignedIn();
            string[] mails = MailBox.Names();
            // No checkName here, so no brand lookup is needed for this made-up name.
            string id = SendRequest(c, Db.Unique("Desk "));
            c.Get("Asset/AssetRequestApproval.aspx");
            c.Set("txtRequestId", id).Click("lnkAccept");
            // The request mail and the approval mail each list the two requests once; the
            // rejected request is not marked approved.
            Assert.Equal(2, Regex.Matches(string.Concat(MailBox.Since(mails)), "> " + id + " <").Count);
            Assert.Null(Db.Scalar("select ApproveStatus from tblAssetRequest where RequestId=@r", ("@r", rejected)));
        }

        [Fact]
        public void RequestRejected()
        {
            SiteClient c = SiteClient.SignedIn();
            string id = SendRequest(c, Db.Unique("Chair "));
            c.Get("Asset/AssetRequestApproval.aspx");
            // Reject is clicked straight after typing the id, without fetching details first.
            c.Set("txtRequestId", id).Click("lnkReject");
            Assert.Contains("Asset Request Rejected..!", c.Messages());
            Assert.Equal("Rejected", Db.Scalar("select RequestStatus from tblAssetRequest where RequestId=@r", ("@r", id)));
        }

        [Fact]
        public void UnknownAssetNameOnRequestIsRefused()
        {
            // This name matches no asset, so the scan is refused.
            string name = Db.Unique("Nothing ");
            SiteClient c = SiteClient.SignedIn();
            c.Get("Asset/frmAssetRequest.aspx");
            c.Set("txtAssetName", name).Click("lnkAssetCodeScan");
            Assert.Contains("Invalid Asset Name..!", c.Messages());
            // The refused name is cleared from the box, and no request row is written under it.
            Assert.Equal("", c.Text("txtAssetName"));
            Assert.Equal(0, Db.Count("select count(*) from tblAssetRequest where AssetName=@n", ("@n", name)));
        }
    }
}
