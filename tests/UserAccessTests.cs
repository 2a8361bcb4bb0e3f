/*
 * End-to-end tests drive the UserAccess pages through a signed-in SiteClient, which holds the
 * current page, its URL and parsed HTML between calls, and check results against the database
 * through Db. Each test builds its data under names from Db.Unique, either through the pages or by
 * direct inserts. A finally block then passes those names to Cleanup, so the rows are removed even
 * when an assertion fails. The rights grid is read and changed through RightBox, which finds a
 * form's checkbox by the form id shown in its row.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class UserAccessTests
    {
        /// <summary>
        /// Creates a group, grants it forms 3 and 10 on the rights page, adds a user to that group
        /// and signs in as the user; the dashboard menu must then hold exactly the two links the
        /// test expects for those forms.
        /// </summary>
        [Fact]
        public void NewGroupWithTwoFormsAndAUserInItSignsInToThatMenu()
        {
            string group = Db.Unique("UAG"), user = Db.Unique("uau");
            try
            {
                SiteClient c = SiteClient.SignedIn();
                c.Get("UserAccess/frmUserGroupMaster.aspx");
                c.Set("txtUserGroupName", group).Set("txtRemarks", "two forms").Click("lnkSave");
                Assert.Contains("User Group Saved Successfully", c.Messages());

                c.Get("UserAccess/frmUserRights.aspx");
                // Clicking the dropdown after choosing the group makes the grid show this group's
                // rights before any boxes are set.
                c.Select("ddlUserGroup", group).Click("ddlUserGroup");
                SetRight(c, 3, true);
                SetRight(c, 10, true);
                c.Click("lnkUpdate");
                Assert.EndsWith("/UserAccess/frmUserRights.aspx", c.Url);

                c.Get("UserAccess/frmUserMaster.aspx");
                c.Set("txtUserName", user).Set("txtPassword", "Pw@1").Set("txtConfirmPassword", "Pw@1")
                    .Select("ddlUserGroup", group).Click("lnkSave");
                Assert.Contains("User Created Successfully", c.Messages());
                Assert.Contains(user, c.Html);

                SiteClient u = SiteClient.SignedIn(user, "Pw@1");
                Assert.EndsWith("/DashBord/frmDashBord.aspx", u.Url);
                // Menu entries are anchors whose id contains Hlnk; their hrefs are sorted so the
                // assertions below can check them by position whatever the page order.
                string[] menu = u.Doc.DocumentNode.Descendants("a").Where(a => a.Id.Contains("Hlnk"))
                    .Select(a => a.GetAttributeValue("href", "")).OrderBy(h => h).ToArray();
                Assert.Equal(2, menu.Length);
                Assert.EndsWith("Asset_Master/frmLocationMaster.aspx", menu[0]);
                Assert.EndsWith("UserAccess/frmUserRights.aspx", menu[1]);
            }
            finally
            {
                Cleanup(user, group);
            }
        }

        /// <summary>
        /// Inserts a user straight into the table and confirms its login works. It then deletes the
        /// user on the master page by its hidden id and expects a fresh login to be refused and
        /// left on the login page.
        /// </summary>
        [Fact]
        public void DeletedUserCanNoLongerSignIn()
        {
            string user = Db.Unique("uad");
            try
            {
                Db.Execute("insert into tbl_M_User (UserName, Password, UserGroupId) values (@u, 'Pw@1', 1)", ("@u", user));
                // Db.Count reads the new row's Id here as a long, so the hidden field can be set
                // to it.
                long id = Db.Count("select Id from tbl_M_User where UserName=@u", ("@u", user));
                Assert.EndsWith("/DashBord/frmDashBord.aspx", SiteClient.SignedIn(user, "Pw@1").Url);

                SiteClient c = SiteClient.SignedIn();
                c.Get("UserAccess/frmUserMaster.aspx");
                c.Set("hdUserId", id.ToString()).Click("btnDelete");
                Assert.Contains("User Deleted Successfully", c.Messages());
                Assert.DoesNotContain(user, c.Html);

                // A plain client and Login are used instead of SignedIn, since this sign-in should
                // fail and its message and URL must be checked.
                SiteClient u = new SiteClient();
                u.Login(user, "Pw@1");
                Assert.Contains("Incorrect UserName/Password...", u.Messages());
                Assert.EndsWith("/frmLogin.aspx", u.Url);
            }
            finally
            {
                Cleanup(user, null);
            }
        }

        /// <summary>
        /// Seeds a group with forms 10 and 11 ticked, turns 11 off and 12 on, then reloads the grid
        /// to see the saved state; form 1 was never granted and must stay off. Deleting the group
        /// must also remove its rights rows.
        /// </summary>
        [Fact]
        public void GroupRightsChangedAreSeenAgainOnUserRights()
        {
            string group = Db.Unique("UAR");
            try
            {
                Db.Execute("insert into tbl_M_UserGroup (UserGroupName) values (@g)", ("@g", group));
                long gid = Db.Count("select Id from tbl_M_UserGroup where UserGroupName=@g", ("@g", group));
                Db.Execute("insert into tbl_T_UserGroupRights (UserGroupId, FormID, ViewStatus) values (@g, 10, 1), (@g, 11, 1)", ("@g", gid));

                SiteClient c = SiteClient.SignedIn();
                c.Get("UserAccess/frmUserRights.aspx");
                c.Select("ddlUserGroup", group).Click("ddlUserGroup");
                Assert.True(Right(c, 11));
                Assert.False(Right(c, 12));
                SetRight(c, 11, false);
                SetRight(c, 12, true);
                c.Click("lnkUpdate");

                // The page is fetched again and the group chosen again, so the checks read saved
                // values rather than the boxes just set on this client.
                c.Get("UserAccess/frmUserRights.aspx");
                c.Select("ddlUserGroup", group).Click("ddlUserGroup");
                Assert.True(Right(c, 10));
                Assert.False(Right(c, 11));
                Assert.True(Right(c, 12));
                Assert.False(Right(c, 1));

                c.Get("UserAccess/frmUserGroupMaster.aspx");
                c.Set("hdUserGroupId", gid.ToString()).Click("btnDelete");
                Assert.Contains("User Group Deleted Successfully", c.Messages());
                Assert.Equal(0, Db.Count("select count(*) from tbl_T_UserGroupRights where UserGroupId=@g", ("@g", gid)));
            }
            finally
            {
                Cleanup(null, group);
            }
        }

        /// <summary>
        /// After an update through hdUserGroupId, saving again with another name must insert a
        /// second group and leave the edited row's name unchanged, so the second save must not
        /// reuse the id set before the first.
        /// </summary>
        [Fact]
        public void NewGroupSavedAfterAnEditIsANewGroup()
        {
            string group = Db.Unique("UAE"), added = Db.Unique("UAN");
            try
            {
                Db.Execute("insert into tbl_M_UserGroup (UserGroupName) values (@g)", ("@g", group));
                long gid = Db.Count("select Id from tbl_M_UserGroup where UserGroupName=@g", ("@g", group));
                SiteClient c = SiteClient.SignedIn();
                c.Get("UserAccess/frmUserGroupMaster.aspx");
                c.Set("hdUserGroupId", gid.ToString()).Set("txtUserGroupName", group).Set("txtRemarks", "edited").Click("lnkSave");
                Assert.Contains("User Group Updated Successfully", c.Messages());
                c.Set("txtUserGroupName", added).Click("lnkSave");
                Assert.Contains("User Group Saved Successfully", c.Messages());
                Assert.Equal(group, Db.Scalar("select UserGroupName from tbl_M_UserGroup where Id=@i", ("@i", gid)));
                Assert.Equal(1, Db.Count("select count(*) from tbl_M_UserGroup where UserGroupName=@g", ("@g", added)));
            }
            finally
            {
                Cleanup(null, group);
                Cleanup(null, added);
            }
        }

        [Fact]
        public void DeleteWithNoUserOrGroupChosenIsRefused()
        {
            // Counts are taken first because nothing is created here; both tables must hold the
            // same number of rows at the end.
            long users = Db.Count("select count(*) from tbl_M_User"), groups = Db.Count("select count(*) from tbl_M_UserGroup");
            SiteClient c = SiteClient.SignedIn();
            c.Get("UserAccess/frmUserMaster.aspx");
            c.Click("btnDelete");
            Assert.Contains("User Id Should Not be Empty", c.Messages());
            c.Get("UserAccess/frmUserGroupMaster.aspx");
            c.Click("btnDelete");
            Assert.Contains("User Group Id Should Not be Empty", c.Messages());
            Assert.Equal(users, Db.Count("select count(*) from tbl_M_User"));
            Assert.Equal(groups, Db.Count("select count(*) from tbl_M_UserGroup"));
        }

        /// <summary>
        /// Fills tbl_M_User up to the UserCount read from Web.config, then expects the page to
        /// refuse one more user and the row count to stay the same.
        /// </summary>
        [Fact]
        public void NewUserPastUserCountIsRefused()
        {
            string prefix = Db.Unique("uac"), user = Db.Unique("uan");
            try
            {
                int cap = UserCount();
                long active = Db.Count("select count(*) from tbl_M_User where IsActive=1");
                // Adds cap minus active rows; with cap 10 and 7 active, it inserts prefix7,
                // prefix8 and prefix9, and at or over the cap it inserts none.
                for (long i = active; i < cap; i++)
                    Db.Execute("insert into tbl_M_User (UserName, Password, UserGroupId) values (@u, 'x', 1)", ("@u", prefix + i));
                long users = Db.Count("select count(*) from tbl_M_User");

                SiteClient c = SiteClient.SignedIn();
                c.Get("UserAccess/frmUserMaster.aspx");
                c.Set("txtUserName", user).Set("txtPassword", "Pw@1").Set("txtConfirmPassword", "Pw@1")
                    .Select("ddlUserGroup", "Administrator").Click("lnkSave");
                Assert.Contains("You  Can't Create a User", c.Messages());
                Assert.Equal(users, Db.Count("select count(*) from tbl_M_User"));
            }
            finally
            {
                // Removes every filler user through a LIKE match on the prefix, plus the refused
                // user in case it was saved.
                Db.Execute("delete from tbl_M_User where UserName like concat(@p, '%') or UserName=@u", ("@p", prefix), ("@u", user));
            }
        }

        /// <summary>
        /// Walks up from the test binary's folder until one holds src/Web.config, then takes the
        /// digits from the key="UserCount" entry with a regex; value="25" gives 25, and int.Parse
        /// fails when no entry matches.
        /// </summary>
        static int UserCount()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "src", "Web.config"))) d = d.Parent;
            string config = File.ReadAllText(Path.Combine(d.FullName, "src", "Web.config"));
            return int.Parse(Regex.Match(config, "key=\"UserCount\"\\s+value=\"(\\d+)\"").Groups[1].Value);
        }

        /// <summary>
        /// Takes the first table row whose second cell, trimmed, equals the form id, and returns
        /// the first checkbox in it. Rows with no second cell are skipped. First throws when no row
        /// matches, so a form id missing from the grid fails the test.
        /// </summary>
        static HtmlNode RightBox(SiteClient c, int formId)
        {
            return c.Doc.DocumentNode.Descendants("tr")
                .First(tr => tr.Elements("td").Skip(1).FirstOrDefault()?.InnerText.Trim() == formId.ToString())
                .Descendants("input").First(i => i.GetAttributeValue("type", "") == "checkbox");
        }

        /// <summary>
        /// A box counts as ticked when the checked attribute is present at all, whatever its value.
        /// </summary>
        static bool Right(SiteClient c, int formId)
        {
            return RightBox(c, formId).Attributes["checked"] != null;
        }

        /// <summary>
        /// Ticks or clears the box by its name through the client, so the change goes out with the
        /// next Click such as lnkUpdate.
        /// </summary>
        static void SetRight(SiteClient c, int formId, bool on)
        {
            c.Check(RightBox(c, formId).GetAttributeValue("name", ""), on);
        }

        /// <summary>
        /// Either name may be null to skip that part. Rights rows are deleted through a join on the
        /// group name before the group itself, since they point at it by UserGroupId.
        /// </summary>
        static void Cleanup(string user, string group)
        {
            if (user != null) Db.Execute("delete from tbl_M_User where UserName=@u", ("@u", user));
            if (group == null) return;
            Db.Execute("delete r from tbl_T_UserGroupRights r join tbl_M_UserGroup g on g.Id=r.UserGroupId where g.UserGroupName=@g", ("@g", group));
            Db.Execute("delete from tbl_M_UserGroup where UserGroupName=@g", ("@g", group));
        }
    }
}
