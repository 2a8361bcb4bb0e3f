/*
 * Plays the browser for the Web Forms pages under test and gives the tests direct database access.
 * SiteClient keeps one cookie-carrying HttpClient and the latest response. For HTML, Take reparses
 * the page and resets Fields and Files from its form, so each Set, Check or Attach must come after
 * the Get or Click whose page it edits. Click copies Fields, adds what identifies the control that
 * posted, and Post sends it all as multipart form data; its answer becomes the new page. Db opens
 * a new MySQL connection per call and returns scalars with DBNull turned into null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using MySqlConnector;

// The tests share one site and one database (counts, the user cap): one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AssetMobileApplication.Tests
{
    /// <summary>
    /// Drives the site over HTTP as a browser does: keeps the session cookie, remembers the last
    /// page's form and posts it back with every hidden field, the controls' values and the
    /// control that raised the post back.
    /// </summary>
    public class SiteClient
    {
        /// <summary>
        /// Relative paths given to Get and PageMethod resolve against this base through the
        /// client's BaseAddress.
        /// </summary>
        public const string BaseUrl = "http://127.0.0.1:8080/";
        readonly HttpClient http;
        public string Url { get; private set; }
        public string Html { get; private set; }
        public HtmlDocument Doc { get; private set; }
        /// <summary>
        /// The names and values the next post sends; replaced whole on every HTML response, so
        /// values set before a post back do not survive it.
        /// </summary>
        public Dictionary<string, string> Fields { get; private set; } = new Dictionary<string, string>();
        /// <summary>
        /// Files to upload, by full control name; cleared on every HTML response just as Fields is
        /// reset.
        /// </summary>
        public Dictionary<string, (string FileName, byte[] Content)> Files { get; } = new Dictionary<string, (string, byte[])>();
        /// <summary>
        /// Raw body of the latest response of any type, which is how exported files are read.
        /// </summary>
        public byte[] LastBytes { get; private set; }
        public HttpResponseMessage LastResponse { get; private set; }

        public SiteClient()
        {
            // One CookieContainer per client keeps the session cookie across calls, and redirects
            // are followed so Url ends up as the final address.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true }) { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(5) };
        }

        /// <summary>
        /// Logs in by posting the login form; the client returned carries the session cookie the
        /// login set.
        /// </summary>
        public static SiteClient SignedIn(string user = "admin", string password = "Admin@123")
        {
            SiteClient c = new SiteClient();
            c.Login(user, password);
            return c;
        }

        public string Login(string user, string password)
        {
            Get("frmLogin.aspx");
            Set("txtUserName", user);
            Set("txtPassword", password);
            return Click("btnSignIn");
        }

        public string Get(string path)
        {
            // Blocks on the request with .Result; the response then goes through Take exactly as a
            // post's does.
            return Take(http.GetAsync(path).Result);
        }

        string Take(HttpResponseMessage resp)
        {
            // LastResponse and LastBytes are set for every response, before the content type is
            // looked at.
            LastResponse = resp;
            LastBytes = resp.Content.ReadAsByteArrayAsync().Result;
            string type = resp.Content.Headers.ContentType == null ? "" : resp.Content.Headers.ContentType.MediaType;
            // Url is the address after redirects; Post resolves the form's action against it.
            Url = resp.RequestMessage.RequestUri.ToString();
            // A non-HTML answer such as a download leaves Html, Doc and Fields as they were, so
            // the page before it can still be posted from.
            if (type != "text/html")
            {
                return null;
            }
            // The body is decoded as UTF-8 whatever charset the response declares.
            Html = Encoding.UTF8.GetString(LastBytes);
            Doc = new HtmlDocument();
            Doc.LoadHtml(Html);
            Files.Clear();
            Fields = ReadForm(Doc);
            return Html;
        }

        /// <summary>
        /// Collects what a browser would submit for every named, enabled control anywhere in the
        /// document, not within one form only.
        /// </summary>
        static Dictionary<string, string> ReadForm(HtmlDocument doc)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();
            foreach (HtmlNode n in doc.DocumentNode.Descendants().Where(x => x.Name == "input" || x.Name == "select" || x.Name == "textarea"))
            {
                string name = n.GetAttributeValue("name", null);
                if (name == null || n.Attributes["disabled"] != null) continue;
                string type = n.GetAttributeValue("type", "text").ToLowerInvariant();
                if (n.Name == "select")
                {
                    // A select posts its selected option, or its first when none is marked; an
                    // option with no value attribute posts its inner text.
                    HtmlNode opt = n.Descendants("option").FirstOrDefault(o => o.Attributes["selected"] != null) ?? n.Descendants("option").FirstOrDefault();
                    f[name] = opt == null ? "" : HtmlEntity.DeEntitize(opt.GetAttributeValue("value", opt.InnerText));
                }
                else if (n.Name == "textarea")
                {
                    f[name] = HtmlEntity.DeEntitize(n.InnerText);
                }
                else if (type == "checkbox" || type == "radio")
                {
                    // Unchecked boxes and radios add nothing, as in a browser; a checked one
                    // without a value posts "on".
                    if (n.Attributes["checked"] != null) f[name] = HtmlEntity.DeEntitize(n.GetAttributeValue("value", "on"));
                }
                else if (type != "submit" && type != "image" && type != "button" && type != "file")
                {
                    f[name] = HtmlEntity.DeEntitize(n.GetAttributeValue("value", ""));
                }
            }
            return f;
        }

        /// <summary>The full name of the control whose id ends with the given one (ctl00$...$txtName).</summary>
        public string Name(string id)
        {
            // An exact name is tried first so a short id cannot match a longer name that merely
            // ends with it; otherwise "txtPrice" finds a name like "ctl00$Body$txtPrice".
            HtmlNode n = Doc.DocumentNode.Descendants().FirstOrDefault(x => x.GetAttributeValue("name", "") == id)
                ?? Doc.DocumentNode.Descendants().FirstOrDefault(x => x.GetAttributeValue("name", "").EndsWith("$" + id));
            if (n != null) return n.GetAttributeValue("name", "");
            // A LinkButton has no name: its post back names it.
            Match m = Regex.Match(Html, "__doPostBack\\((?:&#39;|')((?:[^&']*\\$)?" + Regex.Escape(id) + ")(?:&#39;|')");
            if (m.Success) return m.Groups[1].Value;
            // An unknown id throws with the page's URL instead of posting a field the page
            // ignores.
            throw new InvalidOperationException("No control " + id + " on " + Url);
        }

        public SiteClient Set(string id, string value)
        {
            // The value goes in under the full control name, so the next Click posts it.
            Fields[Name(id)] = value;
            return this;
        }

        public SiteClient Check(string id, bool on = true)
        {
            // Unchecking removes the field, since a browser sends nothing for an unchecked box.
            if (on) Fields[Name(id)] = "on"; else Fields.Remove(Name(id));
            return this;
        }

        public SiteClient Attach(string id, string fileName, byte[] content)
        {
            Files[Name(id)] = (fileName, content);
            return this;
        }

        /// <summary>Options of a select list as (value, text).</summary>
        public List<(string Value, string Text)> Options(string id)
        {
            // First throws when no select has that name; the name comes from Name, so a suffix id
            // works here too.
            HtmlNode sel = Doc.DocumentNode.Descendants("select").First(x => x.GetAttributeValue("name", "") == Name(id));
            return sel.Descendants("option").Select(o => (HtmlEntity.DeEntitize(o.GetAttributeValue("value", "")), HtmlEntity.DeEntitize(o.InnerText).Trim())).ToList();
        }

        public SiteClient Select(string id, string text)
        {
            // Picks by trimmed visible text and posts that option's value; First throws when no
            // option has that text.
            return Set(id, Options(id).First(o => o.Text == text).Value);
        }

        /// <summary>Clicks a control: a submit button or image button by its name, anything else
        /// (LinkButton, AutoPostBack list) through __EVENTTARGET.</summary>
        public string Click(string id, string argument = "")
        {
            // n stays null for controls that are not inputs, such as link buttons and select
            // lists, which then post through __EVENTTARGET.
            string name = Name(id);
            HtmlNode n = Doc.DocumentNode.Descendants("input").FirstOrDefault(x => x.GetAttributeValue("name", "") == name);
            // Posting a copy keeps the button's own entries out of Fields, so a later Click does
            // not post a button that was not pressed.
            Dictionary<string, string> post = new Dictionary<string, string>(Fields);
            string type = n == null ? "" : n.GetAttributeValue("type", "").ToLowerInvariant();
            // A submit button posts its name with its caption and an image button posts name.x and
            // name.y, both with an empty __EVENTTARGET; anything else is named in __EVENTTARGET
            // with its argument, as __doPostBack does.
            if (type == "submit") { post[name] = n.GetAttributeValue("value", ""); post["__EVENTTARGET"] = ""; }
            else if (type == "image") { post[name + ".x"] = "1"; post[name + ".y"] = "1"; post["__EVENTTARGET"] = ""; }
            else { post["__EVENTTARGET"] = name; post["__EVENTARGUMENT"] = argument; }
            return Post(post);
        }

        string Post(Dictionary<string, string> post)
        {
            // Only the first form's action counts; with no action attribute the page posts back to
            // its own address.
            string action = Doc.DocumentNode.Descendants("form").First().GetAttributeValue("action", Url);
            // The action is de-entitized and resolved against the current page, so a relative
            // action such as "./frmGRN.aspx" reaches the right folder.
            Uri target = new Uri(new Uri(Url), HtmlEntity.DeEntitize(action));
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> kv in post)
                body.Add(new StringContent(kv.Value ?? "", Encoding.UTF8), kv.Key);
            // A browser sends every file field, an empty one with an empty file name.
            foreach (HtmlNode n in Doc.DocumentNode.Descendants("input").Where(x => x.GetAttributeValue("type", "") == "file"))
            {
                string name = n.GetAttributeValue("name", "");
                if (name == "" || Files.ContainsKey(name)) continue;
                ByteArrayContent empty = new ByteArrayContent(new byte[0]);
                empty.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                // Name and file name are quoted by hand, so the part header reads name="…" with
                // filename="" for a file field left empty.
                empty.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = "\"\"" };
                body.Add(empty);
            }
            foreach (var kv in Files)
            {
                // Attached files are sent after the empty placeholders, which skip any name listed
                // in Files, so each file field appears once.
                ByteArrayContent file = new ByteArrayContent(kv.Value.Content);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                body.Add(file, kv.Key, kv.Value.FileName);
            }
            // The answer goes through Take and becomes the page the next Set and Click work on.
            return Take(http.PostAsync(target, body).Result);
        }

        /// <summary>Calls a page method (Page.aspx/Method) with a JSON body; returns the JSON answer.</summary>
        public string PageMethod(string path, string method, string json = "{}")
        {
            StringContent body = new StringContent(json, Encoding.UTF8, "application/json");
            // The answer is read as text without Take, so the current page and its Fields stay as
            // they were for the next Click.
            HttpResponseMessage resp = http.PostAsync(path + "/" + method, body).Result;
            return resp.Content.ReadAsStringAsync().Result;
        }

        /// <summary>The messages the page shows: alerts and message boxes of its startup scripts.</summary>
        public List<string> Messages()
        {
            // Matches a single-quoted argument of the four named script functions, allowing
            // backslash escapes inside it; Regex.Unescape then undoes those escapes, and with no
            // page yet the empty string gives no messages.
            return Regex.Matches(Html ?? "", "(?:alert|fncPopupMessageBox|ShowPopupMessageBox1|fncMessageBox)\\('((?:[^'\\\\]|\\\\.)*)'\\)")
                .Cast<Match>().Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
        }

        public string Text(string id)
        {
            // Finds an element by client id, exact or ending in "_" plus the id, and the first
            // match in document order wins.
            HtmlNode n = Doc.DocumentNode.Descendants().FirstOrDefault(x => x.Id == id || x.Id.EndsWith("_" + id));
            if (n == null) return null;
            // Inputs give their value attribute and other elements all their inner text, so a grid
            // yields its cells run together for Contains checks.
            if (n.Name == "input") return HtmlEntity.DeEntitize(n.GetAttributeValue("value", ""));
            return HtmlEntity.DeEntitize(n.InnerText).Trim();
        }
    }

    /// <summary>Direct reads and writes of the test database.</summary>
    public static class Db
    {
        /// <summary>
        /// AllowUserVariables lets statements use @ variables that are not parameters; each helper
        /// opens its own connection with this string.
        /// </summary>
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=assetdb;User ID=assetapp;Password=AssetApp#2026;SslMode=None;AllowUserVariables=true";

        public static object Scalar(string sql, params (string, object)[] args)
        {
            // A new connection per call means statements joined with ";" in one string share one
            // connection, which is what last_insert_id() needs.
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                using (MySqlCommand cmd = new MySqlCommand(sql, con))
                {
                    foreach (var a in args) cmd.Parameters.AddWithValue(a.Item1, a.Item2);
                    object o = cmd.ExecuteScalar();
                    // ExecuteScalar gives null when there is no row and DBNull for a NULL value;
                    // both reach the caller as null.
                    return o == DBNull.Value ? null : o;
                }
            }
        }

        public static long Count(string sql, params (string, object)[] args)
        {
            // Convert.ToInt64(null) is 0, so a query that returns no row counts as zero.
            return Convert.ToInt64(Scalar(sql, args));
        }

        public static void Execute(string sql, params (string, object)[] args)
        {
            // Runs through Scalar and drops the result; a statement with no result set just yields
            // null there.
            Scalar(sql, args);
        }

        /// <summary>A value no other test run used, for codes and names.</summary>
        public static string Unique(string prefix)
        {
            // The prefix is followed by the first eight hex digits of a new GUID in upper case,
            // e.g. "RPT" plus "1A2B3C4D".
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        }
    }
}
