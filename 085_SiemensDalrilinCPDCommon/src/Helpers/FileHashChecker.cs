/*
 * Computes a file's SHA-256 digest as a Base64 string and compares it with an expected value.
 * DoesFileHashMatch calls GetHashString and turns system exceptions, such as I/O or access errors,
 * into a logged error and a false result, so callers only ever see true or false.
 */
using Siemens.Dalrilin.CPD.Common.Logger;

using System.Reflection;

using System.IO;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class FileHashChecker
    {
        public static bool DoesFileHashMatch(string filePath, string expectedHash)
        {
            var doIntegrityMatch = false;

            try
            {
                var fileHash = GetHashString(filePath);
                // The comparison is ordinal and case-sensitive, so expectedHash must use the same
                // Base64 form: 32 digest bytes give 44 characters ending in one '='.
                doIntegrityMatch = string.Equals(expectedHash, fileHash, StringComparison.Ordinal);
            }
            catch (SystemException ex)
            {
                CreateLogEntry(ex);
            }
            catch (TargetInvocationException ex)
            {
                CreateLogEntry(ex);
            }

            return doIntegrityMatch;
        }

        public static string GetHashString(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            using var shaM = System.Security.Cryptography.SHA256.Create();
            using var fileStream = fileInfo.OpenRead();
            fileStream.Position = 0;

            byte[] hashCode = shaM.ComputeHash(fileStream);
            fileStream.Close();

            return Convert.ToBase64String(hashCode);
        }

        private static void CreateLogEntry(Exception ex)
        {
            CPDLogger.Error(ex, "Error during validation. (#CPD42a)", true, true);
        }
    }
}
