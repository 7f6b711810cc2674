/*
 * Turns a string into a Uri of the requested kind without throwing, and reports failure through
 * the return value instead.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons.Help
{
    public static class ConfigEngineHelpHelper
    {
        public static bool TryGetUri(string uriString, UriKind uriKind, out Uri resultUri)
        {
            resultUri = null;
            // Null or empty input returns false and leaves resultUri null.
            if (string.IsNullOrEmpty(uriString))
            {
                return false;
            }

            try
            {
                resultUri = new Uri(uriString, uriKind);
            }
            catch (UriFormatException)
            {
                return false;
            }

            return true;
        }
    }
}
