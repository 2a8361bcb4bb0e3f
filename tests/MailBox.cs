/*
 * Reads the .eml files written into the run/mail folder and turns each into text with its body
 * decoded, so tests can search mails by content. A test takes Names() before an action and passes
 * that list to Since() afterwards to get only the mails that arrived in between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace AssetMobileApplication.Tests
{
    /// <summary>The messages the SMTP stand-in (stubs/smtp) wrote into run/mail, decoded.</summary>
    public static class MailBox
    {
        static string Folder
        {
            // Climbs four folders up from the test output directory to reach run/mail.
            get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "run", "mail")); }
        }

        public static string[] Names()
        {
            // A missing folder counts as no mail.
            return Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.eml") : new string[0];
        }

        /// <summary>The messages that arrived since the given Names() snapshot.</summary>
        public static List<string> Since(string[] before)
        {
            return Names().Except(before).Select(Read).ToList();
        }

        static string Read(string file)
        {
            string raw = File.ReadAllText(file);
            // Headers end at the first blank line, CRLF or bare LF; the result is the headers, a
            // blank line, then the body decoded from base64 or quoted-printable when the headers
            // name that encoding.
            int split = raw.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (split < 0) split = raw.IndexOf("\n\n", StringComparison.Ordinal);
            string head = raw.Substring(0, split), body = raw.Substring(split).Trim();
            if (Regex.IsMatch(head, "Content-Transfer-Encoding:\\s*base64", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
            else if (Regex.IsMatch(head, "Content-Transfer-Encoding:\\s*quoted-printable", RegexOptions.IgnoreCase))
                body = Regex.Replace(Regex.Replace(body, "=\r?\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
            return head + "\n\n" + body;
        }
    }
}
