/*
 * Hashes text with MD5 and returns the 16-byte digest as 32 lowercase hex characters. The text is
 * encoded as UTF-16 (Encoding.Unicode), so the hash differs from one taken over the UTF-8 bytes of
 * the same text.
 */
using System.Security.Cryptography;
using System.Text;

namespace Cyravex.Security.Cryptography
{
	public class Md5
    {
        public static string Encode(string text)
        {
            using (var md5Hash = MD5.Create())
            {
                byte[] data = md5Hash.ComputeHash(Encoding.Unicode.GetBytes(text));

                var sb = new StringBuilder();
	            
	            foreach (var t in data)
	            {
		            sb.Append(t.ToString("x2"));
	            }

	            return sb.ToString();
            }
        }
    }
}
