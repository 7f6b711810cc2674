/*
 * XORs a string's UTF-8 bytes with a repeating pad and returns Base64 text; Decode restores the
 * text only when given the same pad.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace CommonToolsLib
{
    public static class Passwords
    {
        // Simple XOR-based password encoding/decoding
        public static string Encode(string plaintext, string pad)
        {
            byte[] ptbytes = Encoding.UTF8.GetBytes(plaintext);
            byte[] pad_bytes = Encoding.UTF8.GetBytes(pad);
            // The pad repeats, so with a 3-byte pad, byte 5 is XORed with pad_bytes[2].
            var result = ptbytes.Select((b, i) => (byte)(b ^ pad_bytes[i % pad_bytes.Length])).ToArray();
            return Convert.ToBase64String(result);
        }

        public static string Decode(string enctext, string pad)
        {
            byte[] encbytes = Convert.FromBase64String(enctext);
            byte[] pad_bytes = Encoding.UTF8.GetBytes(pad);
            // XORing again with the same pad bytes cancels Encode's XOR and restores the original
            // UTF-8 bytes.
            var result = encbytes.Select((b, i) => (byte)(b ^ pad_bytes[i % pad_bytes.Length])).ToArray();
            return Encoding.UTF8.GetString(result);
        }
    }
}
