using System.Globalization;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Interface for filter values.
    /// </summary>
    public interface IFilterValue
    {
        /// <summary>
        /// Get text for display in the filter row by passing the current culture.
        /// </summary>
        public string GetText(CultureInfo culture);
    }
}
