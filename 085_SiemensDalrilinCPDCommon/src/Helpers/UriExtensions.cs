/*
 * Opens a URI through the operating system shell so its registered default handler starts it, and
 * ignores a null URI.
 */
using System;
using System.Diagnostics;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class UriExtensions
    {
        public static void Launch(this Uri uri)
        {
            if (uri == null)
            {
                return;
            }

            Process.Start(new ProcessStartInfo
            {
                UseShellExecute = true,
                FileName = uri.AbsoluteUri,
            });
        }
    }
}
