/*
 * Checks sign-in, sign-out and the guard on pages: an administrator lands on the dashboard with
 * its menu links and totals, a wrong password leaves no session, and a page asked without a
 * session only redirects to the login page.
 */
using System.Net.Http;
using Xunit;

namespace AssetMobileApplication.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void AdministratorSignsInToDashboardWithMenuAndFigures()
        {
            SiteClient c = SiteClient.SignedIn();
            Assert.EndsWith("/DashBord/frmDashBord.aspx", c.Url);
            Assert.Contains("frmUserMaster.aspx", c.Html);
            Assert.Contains("frmAssetWarrantyRpt.aspx", c.Html);
            // Each dashboard label must equal the count of active rows, so inactive locations and
            // assets are left out.
            Assert.Equal(Db.Count("select count(*) from tbl_M_Location where IsActive=1").ToString(), c.Text("lblTotalLocations"));
            Assert.Equal(Db.Count("select count(*) from tbl_M_Asset where IsActive=1").ToString(), c.Text("lblTotalAssets"));
        }

        [Fact]
        public void WrongPasswordShowsMessageAndLeavesNoSession()
        {
            SiteClient c = new SiteClient();
            c.Login("admin", "wrong");
            Assert.Contains("Incorrect UserName/Password...", c.Messages());
            // Without a session the dashboard request ends on the login page.
            c.Get("DashBord/frmDashBord.aspx");
            Assert.EndsWith("/frmLogin.aspx", c.Url);
        }

        [Fact]
        public void PageAskedWithoutSignInIsOnlyRedirected()
        {
            // Automatic redirects are off so the test sees the redirect itself: its Location
            // header, and a body holding no location grid.
            using (HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                HttpResponseMessage r = http.GetAsync(SiteClient.BaseUrl + "Asset_Master/frmLocationMaster.aspx").Result;
                Assert.EndsWith("/frmLogin.aspx", r.Headers.Location.ToString());
                Assert.DoesNotContain("gvLocation", r.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void LogOutReturnsToLoginPage()
        {
            SiteClient c = SiteClient.SignedIn();
            c.Click("lnkbtnLogOut");
            Assert.EndsWith("/frmLogin.aspx", c.Url);
            c.Get("DashBord/frmDashBord.aspx");
            Assert.EndsWith("/frmLogin.aspx", c.Url);
        }
    }
}
