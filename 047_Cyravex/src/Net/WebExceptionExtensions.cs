/*
 * Wraps the message from a WebException's HTTP response in a labelled string.
 */
using System.Net;

namespace Cyravex.Net
{
    public static class WebExceptionExtensions
    {
        public static string GetResponseMessage(this WebException exception)
        {
            // A missing or non-HTTP response gives null.
            if(!(exception.Response is HttpWebResponse))
                return null;

            var webResponse = (HttpWebResponse)exception.Response;
            return $"Web-Exception-Content: '{webResponse.GetResponseMessage()}'";
        }
    }
}
