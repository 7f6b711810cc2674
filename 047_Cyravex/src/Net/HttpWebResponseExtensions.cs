/*
 * Reads the body of an HTTP response as text, and returns null when the response or its stream is
 * null.
 */
using System.IO;
using System.Net;

namespace Cyravex.Net {
    public static class HttpWebResponseExtensions {
        public static string GetResponseMessage(this HttpWebResponse response) {
            return response == null ? null : WebResponse(response);
        }

        /// <summary>
        /// The stream and the reader are both disposed on return. The text is decoded as UTF-8
        /// unless a byte order mark says otherwise, not from the response's declared charset.
        /// </summary>
        private static string WebResponse(HttpWebResponse response) {
            using ( var responseStream = response.GetResponseStream() ) {
                if ( responseStream == null ) {
                    return null;
                }
                using ( var reader = new StreamReader(responseStream) ) {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
