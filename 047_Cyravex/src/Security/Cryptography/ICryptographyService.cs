/*
 * Password-based encryption and decryption of text and streams, returning each result as a string
 * or a stream.
 */
using System.IO;

namespace Cyravex.Security.Cryptography
{
    public interface ICryptographyService
    {
        Stream GetAsDecryptedStream(string password, Stream stream);

        string GetAsDecryptedText(string password, string textToDecrypt);

        Stream GetAsEncryptedStream(string password, Stream stream);

        string GetAsEncryptedText(string password, string textToEncrypt);
    }
}
