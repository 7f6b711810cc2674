/*
 * Hashes text with SHA-512 over its UTF-8 bytes and returns the 64-byte digest as 88 Base64
 * characters. Null or empty text or salt throws ArgumentNullException.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cyravex.Security.Cryptography
{
	public class Sha512
    {
        public static string Encode(string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentNullException("text");

            // Translate the passed message into UTF-8 bytes
            var bytes = Encoding.UTF8.GetBytes(text);

            // Use input string to calculate SHA512 hash
            using (var hash = new SHA512Managed())
            {
                return Convert.ToBase64String(hash.ComputeHash(bytes));
            }
        }


        public static string Encode(string text, string salt)
        {
            if (string.IsNullOrEmpty(text))
                throw new ArgumentNullException("text");
            if (string.IsNullOrEmpty(salt))
                throw new ArgumentNullException("salt");

            // Translate the passed message into UTF-8 bytes
            var bytes = Encoding.UTF8.GetBytes(text + salt);

            // Use input string to calculate SHA512 hash
            using (var hash = new SHA512Managed())
            {
                return Convert.ToBase64String(hash.ComputeHash(bytes));
            }
        }
    }
}
