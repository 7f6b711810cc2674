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
                // The separator goes only between bytes, never before the first one. A null
                // separator joins the bytes with nothing between them.
                if ( 0 < sb.Length && separator.HasValue ) {
                    sb.Append(separator.Value);
                }
                sb.AppendFormat(format, value);
            }
            return sb.ToString();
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
