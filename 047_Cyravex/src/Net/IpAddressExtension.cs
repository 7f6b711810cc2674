/*
 * Formats, parses and orders IP addresses byte by byte. ToString writes each address byte through
 * a composite format joined by an optional separator. ParseHex reads back the separator-less hex
 * form, and Compare orders two addresses of one family as big-endian numbers.
 */
using System;
using System.Net;
using System.Text;

namespace Cyravex.Net {
    public static class IpAddressExtension {
        public struct StringFormats {
            public const string Decimal = "{0:d}"; // 192.168.0.1
            public const string Hex = "{0:x2}";
        }

        public static string ToString(this IPAddress address, string format, char? separator = '.') {
            var bytes = address.GetAddressBytes();
            var sb = new StringBuilder();
            foreach ( var value in bytes ) {
                if ( 0 < sb.Length && separator.HasValue ) {
                    sb.Append(separator.Value);
                }
                sb.AppendFormat(format, value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads an address written as hex bytes without separators ("C0A80001" gives 192.168.0.1), the form that
        /// ToString(address, StringFormats.Hex, null) writes.
        /// </summary>
        public static IPAddress ParseHex(this string hex) {
            var text = hex.Trim();
            // An odd-length string drops its last digit. The IPAddress constructor accepts only 4
            // or 16 bytes, which is 8 or 32 hex digits.
            var bytes = new byte[text.Length / 2];
            for ( var i = 0; i < bytes.Length; i++ ) {
                bytes[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
            }
            return new IPAddress(bytes);
        }

        public static int Compare(
            this IPAddress a,
            IPAddress b) {
            if ( a.AddressFamily != b.AddressFamily ) {
                throw new ArgumentException("different ip address types");
            }

            var aBytes = a.GetAddressBytes();
            var bBytes = b.GetAddressBytes();

            if ( aBytes.Length != bBytes.Length ) {
                throw new ArgumentException("different ip address types");
            }

            for ( var i = 0; i < aBytes.Length; i++ ) {
                if ( aBytes[i] > bBytes[i] ) {
                    return 1;
                }
                if ( aBytes[i] < bBytes[i] ) {
                    return -1;
                }
            }
            return 0;
        }
    }
}
