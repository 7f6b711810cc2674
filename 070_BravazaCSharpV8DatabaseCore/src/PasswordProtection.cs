using System.Text;
using System.Security.Cryptography;

namespace Bravaza.CSharpV8.Database.Core;


/// <summary>
/// Provides methods for encrypting and decrypting text using a password protection mechanism.
/// </summary>
/// <remarks>This utility class is designed to securely protect strings using AES-GCM encryption and SHA-256 key
/// derivation. It is suitable for scenarios where you need to protect sensitive information at rest, such as in
/// configuration files or database columns. All methods are static and thread-safe. When storing encrypted values, it
/// is critical to persist both the encrypted string and the exact seed strings used for encryption and decryption, as
/// all three are required to retrieve the original value.</remarks>
public static class PasswordProtection
{
    /// <summary>
    /// Encrypts the specified password using a combination of two seed values, encryption for the database table
    /// </summary>
    /// <remarks>Both the encrypted password and the exact seed strings used must be stored to allow decryption
    /// later. The decryption process requires the same seed values as those used during encryption. All three
    /// pieces—the seed strings and the returned encrypted password—are required to retrieve the original password. The
    /// method throws exceptions if any argument is null, but if encryption fails internally, it returns false with an
    /// empty string and does not throw.</remarks>
    /// <param name="password">The plaintext password to be encrypted. This value cannot be null.</param>
    /// <param name="seed">The random seed string used to generate a unique, second, encryption key for this encryption operation. This cannot be null.</param>
    /// <param name="baseSeed">The seed string used to generate part of the encryption seed. This seed is used by the other encrypt/decrypt method. This value cannot be null.</param>
    /// <param name="encryptedPassword">When this method returns, contains the encrypted representation of the password, encoded as a hexadecimal
    /// string. If encryption fails, contains an empty string.
    /// </param>
    /// <returns>true if the password was successfully encrypted; otherwise, false.</returns>
    public static bool TryEncrypt(string password, string seed, string baseSeed, out string encryptedPassword)
    {
        // Null arguments throw. Empty strings are accepted, are hashed like any other input and
        // produce a usable key.
        ArgumentNullException.ThrowIfNull(password);
        ArgumentNullException.ThrowIfNull(seed);
        ArgumentNullException.ThrowIfNull(baseSeed);

        // Step 1: Base-seed key
        var baseBytes = SHA256.HashData(Encoding.UTF8.GetBytes(baseSeed));

        // Step 2: Per-record seed
        var seedBytes = SHA256.HashData(Encoding.UTF8.GetBytes(seed));

        // Step 3: Combined key material
        var keyMaterial = new byte[baseBytes.Length + seedBytes.Length];
        // The key material is 64 bytes: the 32-byte base-seed hash followed by the 32-byte seed
        // hash. TryDecrypt rebuilds it in exactly this order, so swapping the two halves would
        // make every stored value unreadable.
        baseBytes.CopyTo(keyMaterial, 0);
        seedBytes.CopyTo(keyMaterial, baseBytes.Length);

        // Step 4: Derive final AES key
        var encKey = SHA256.HashData(keyMaterial);
        // AES-GCM here uses a 32-byte SHA-256 output as the key, which is AES-256.
        using var aes = new AesGcm(encKey);

        // Prepare buffers
        var nonce = new byte[AesGcm.NonceByteSizes.MaxSize]; // Should NOT reuse on the subsequent encryptions
        // A fresh 12-byte nonce is drawn on every call. Encrypting the same password twice
        // therefore gives different output.
        RandomNumberGenerator.Fill(nonce); // Secure random nonce

        var plainBytes = Encoding.UTF8.GetBytes(password);
        // GCM ciphertext is the same length as the plaintext. An empty password gives an empty
        // cipher, and that output still decrypts.
        var cipher = new byte[plainBytes.Length];
        var tag = new byte[AesGcm.TagByteSizes.MaxSize];

        try
        {
            aes.Encrypt(nonce, plainBytes, cipher, tag);
        }
        catch (CryptographicException)
        {
            // Report failure through the return value instead of throwing
            encryptedPassword = "";
            return false;
        }

        // Concatenate seed hash + nonce + tag + cipher
        encryptedPassword = Convert.ToHexString(seedBytes) + Convert.ToHexString(nonce) + Convert.ToHexString(tag) + Convert.ToHexString(cipher);
        return true;
    }

    /// <summary>
    /// Attempts to decrypt the specified encrypted password string using the provided base seed
    /// for the database table. The data may be considered protected and decoded within the application (server) only.
    /// </summary>
    /// <remarks>This method does not throw exceptions for decryption failures or invalid input; instead, check
    /// the return value to determine success. The method is suitable for scenarios where decryption errors are
    /// expected, such as validating user input or handling corrupted data.</remarks>
    /// <param name="password">The encrypted password string, formatted as a hexadecimal string, to decrypt. Must not be null.</param>
    /// <param name="baseSeed">The base seed string used in the decryption process. Must not be null.</param>
    /// <param name="decryptedPassword">When this method returns, contains the decrypted password if decryption was successful; otherwise, contains an
    /// empty string.</param>
    /// <returns>true if the password was successfully decrypted; otherwise, false.</returns>
    public static bool TryDecrypt(string password, string baseSeed, out string decryptedPassword)
    {
        ArgumentNullException.ThrowIfNull(password);
        ArgumentNullException.ThrowIfNull(baseSeed);

        bool result = false;
        // Hex parsing is lenient. An odd trailing character is dropped and non-hex characters read
        // as zero, so malformed input fails later at the tag check instead of at parsing.
        var input = HexStringToBytes(password);

        // Step 1: Decide key
        var baseBytes = SHA256.HashData(Encoding.UTF8.GetBytes(baseSeed));

        // Seed hash, nonce and tag are the minimum content
        var minCompensationBlockSize = baseBytes.Length + AesGcm.NonceByteSizes.MaxSize + AesGcm.TagByteSizes.MaxSize;

        // Exit early if there are not enough bytes to be valid, so we don't create objects
        if (input.Length < minCompensationBlockSize)
        {
            decryptedPassword = "";
            return result;
        }

        // First block = base seed hash
        var combinedKeys = new byte[baseBytes.Length * 2];
        baseBytes.CopyTo(combinedKeys, 0);

        // Copy the stored seed hash from the encrypted password to the second block
        input.AsSpan(0, baseBytes.Length).CopyTo(combinedKeys.AsSpan(baseBytes.Length));

        // Hash the combined key material to derive the AES key
        byte[] decryptKey = SHA256.HashData(combinedKeys);

        // Step 2: Decode the remaining layout: nonce, tag, cipher
        var slice = input.AsSpan(baseBytes.Length);
        using var aes = new AesGcm(decryptKey);

        var nonce = slice[..AesGcm.NonceByteSizes.MaxSize];
        var tag = slice.Slice(AesGcm.NonceByteSizes.MaxSize, AesGcm.TagByteSizes.MaxSize);
        var cipher = slice[(AesGcm.NonceByteSizes.MaxSize + AesGcm.TagByteSizes.MaxSize)..];
        var plainBytes = new byte[cipher.Length];

        try
        {
            // A wrong base seed, altered bytes or a truncated value all fail tag verification here
            // and return false.
            aes.Decrypt(nonce, cipher, tag, plainBytes);
        }
        catch (CryptographicException)
        {
            // Report failure through the return value instead of throwing
            decryptedPassword = "";
            return false;
        }

        decryptedPassword = Encoding.UTF8.GetString(plainBytes);
        return true;
    }

    static byte[] HexStringToBytes(string data)
    {
        // The shift pair rounds the length down to even. For example, 7 characters become 6, which
        // decode to 3 bytes.
        var length = data.Length >> 1 << 1;
        var bytes = new byte[length >> 1];

        for (int i = 0; i < length; i += 2)
        {

            // Convert hex char to 0-15
            var hi = ParseHexDigit(data[i]);
            var lo = ParseHexDigit(data[i + 1]);

            bytes[i >> 1] = (byte)((hi << 4) | lo);
        }

        return bytes;
    }
    static byte ParseHexDigit(char c)
    {
        if (c >= '0' && c <= '9') return (byte)(c - '0');
        if (c >= 'a' && c <= 'f') return (byte)(c - 'a' + 10);
        if (c >= 'A' && c <= 'F') return (byte)(c - 'A' + 10);
        // Any character outside 0-9, a-f and A-F reads as zero instead of raising an error.
        return 0;
    }
}
