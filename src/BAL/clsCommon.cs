using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DataAccess.BAL
{
    public class clsCommon
    {
        static readonly string[] InputDateFormats = { "dd/MM/yyyy", "dd-MM-yyyy", "d/M/yyyy", "d-M-yyyy", "yyyy-MM-dd", "dd/MM/yyyy HH:mm:ss", "dd-MM-yyyy HH:mm:ss", "yyyy-MM-dd HH:mm:ss" };

        /// <summary>
        /// Turns a date as the pages send it (day first, as dd/MM/yyyy or dd-MM-yyyy) into the
        /// yyyy-MM-dd form the database reads. Text that is no such date is passed on unchanged.
        /// </summary>
        public static string fncGetDateFormat(string sDate)
        {
            DateTime dDate;
            if (sDate != null && DateTime.TryParseExact(sDate.Trim(), InputDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dDate))
            {
                return dDate.ToString("yyyy-MM-dd");
            }
            return sDate;
        }

        static SymmetricAlgorithm CreateCipher()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("AssetMobileApplication.QueryString", Encoding.UTF8.GetBytes("clsCommon.Encrypt"), 1000))
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
            }
            return aes;
        }

        /// <summary>Encrypts a value that travels in a query string; Decrypt gives it back.</summary>
        public static string Encrypt(string sText)
        {
            if (string.IsNullOrEmpty(sText))
            {
                return "";
            }
            using (SymmetricAlgorithm aes = CreateCipher())
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(sText);
                return Convert.ToBase64String(enc.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string Decrypt(string sText)
        {
            if (string.IsNullOrEmpty(sText))
            {
                return "";
            }
            using (SymmetricAlgorithm aes = CreateCipher())
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                byte[] bytes = Convert.FromBase64String(sText.Replace(" ", "+"));
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
