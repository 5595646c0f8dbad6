/*
 * Turns a string into its MD5 digest, written as 32 lowercase hex characters, two per hash byte.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TELRINEX.Common.Clss
{
    public static class HashUtil
    {
        public static string GetMD5(string content)
        {
            byte[] hash;
            // ASCII encoding replaces each non-ASCII character with '?', so inputs that differ
            // only in such characters give the same hash.
            var data = ASCIIEncoding.ASCII.GetBytes(content);
            using (var md5 = MD5.Create())
            {
                hash = md5.ComputeHash(data);
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
                sb.Append(hash[i].ToString("x2"));

            return sb.ToString();
        }
    }
}
