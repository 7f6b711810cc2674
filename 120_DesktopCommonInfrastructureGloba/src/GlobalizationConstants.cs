/*
 * Holds one shared neutral English CultureInfo, created once on first use of the class.
 */
using System.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    public static class GlobalizationConstants
    {
        public static readonly CultureInfo DefaultCultureInfo = new CultureInfo("en");
    }
}
