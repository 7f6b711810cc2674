/*
 * Encrypts and decrypts text and streams with a Rijndael key derived from a password. Every method
 * first rejects a null or empty password and missing input, then calls GetRijndaelManaged, which
 * derives the key and IV from the password and SaltValue. The same password therefore always gives
 * the same key and IV, so a value encrypted here decrypts with the same password. Text results are
 * Base64, and stream results wrap the given stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Cyravex.Security.Cryptography
{
    public class CryptographyService : CryptographyServiceBase, ICryptographyService
    {
        #region ICryptographyService Members

        /// <summary>
        ///     Decrypts <paramref name="stream" /> using <paramref name="password" />.
        /// </summary>
        /// <param name="password">Password string used for decrypting.</param>
        /// <param name="stream">Stream that has been ecrypted using <paramref name="password" />.</param>
        /// <returns>A decrypted stream.</returns>
        public Stream GetAsDecryptedStream(string password, Stream stream)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("No Password set in GetAsDecryptedStream");
            if (stream == null)
                throw new ArgumentNullException("No stream set for GetAsDecryptedStream");

            var rm = GetRijndaelManaged(password);
            var decryptor = rm.CreateDecryptor();
            // The caller owns the returned stream. Reading it decrypts the wrapped stream's bytes,
            // and disposing it also closes the wrapped stream.
            var ret = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
            return ret;
        }


        public string GetAsDecryptedText(string password, string textToDecrypt)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("No Password set in GetAsDecryptedText");
            if (string.IsNullOrEmpty(textToDecrypt))
                throw new ArgumentNullException("No text set for GetAsDecryptedText");

            var rm = GetRijndaelManaged(password);
            // Expects Base64 as produced by GetAsEncryptedText; other text throws FormatException.
            var decodedBytes = Convert.FromBase64String(textToDecrypt);
            var decryptor = rm.CreateDecryptor();
            using (var ms = new MemoryStream(decodedBytes))
            using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
            using (var sr = new StreamReader(cs))
                return sr.ReadToEnd();
        }


        /// <summary>
        ///     Encrypts <paramref name="stream" /> using <paramref name="password" />.
        /// </summary>
        /// <param name="password">Password string used for encrypting.</param>
        /// <param name="stream">Stream that should be encrypted.</param>
        /// <returns>An encrypted stream.</returns>
        public Stream GetAsEncryptedStream(string password, Stream stream)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("No Password set in GetAsEncryptedStream");
            if (stream == null)
                throw new ArgumentNullException("No stream set for GetAsEncryptedStream");

            var rm = GetRijndaelManaged(password);
            var encryptor = rm.CreateEncryptor();
            // Reading the returned stream yields the encrypted form of the source bytes as they
            // are read.
            var ret = new CryptoStream(stream, encryptor, CryptoStreamMode.Read);
            return ret;
        }


        public string GetAsEncryptedText(string password, string textToEncrypt)
        {
            if (string.IsNullOrEmpty(password))
                throw new ArgumentNullException("No Password set in GetAsEncryptedText");
            if (string.IsNullOrEmpty(textToEncrypt))
                throw new ArgumentNullException("No text set for GetAsEncryptedText");

            var rm = GetRijndaelManaged(password);
            var encryptor = rm.CreateEncryptor();

            var memoryStream = new MemoryStream();
            // Disposing the writer and the CryptoStream flushes the final padded block into
            // memoryStream, which is why ToArray comes after the using block. ToArray still works
            // on a disposed MemoryStream.
            using (var cs = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            using (var sw = new StreamWriter(cs))
                sw.Write(textToEncrypt);
            return Convert.ToBase64String(memoryStream.ToArray());
        }


        private static RijndaelManaged GetRijndaelManaged(string password)
        {
            var pdb = new Rfc2898DeriveBytes(password, SaltValue);
            var rm = new RijndaelManaged();
            // Key and IV are taken one after the other from the same derived byte stream. With the
            // default 256-bit key and 128-bit block, that is 32 bytes of key followed by 16 bytes
            // of IV.
            rm.Key = pdb.GetBytes(rm.KeySize/8);
            rm.IV = pdb.GetBytes(rm.BlockSize/8);
            return rm;
        }

        #endregion
    }
}
