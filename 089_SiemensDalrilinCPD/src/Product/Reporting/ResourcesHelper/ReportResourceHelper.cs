/*
 * Base for the report resource helpers: it gives each helper a text provider built from the
 * service backend, a culture for number formatting and two shared string helpers.
 */
namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    using System.Globalization;
    using Siemens.Dalrilin.CPD.Common;
    internal class ReportResourceHelper
    {
        public ITextProvider TextProvider { get; private set; }
        public ICpdServiceContainer Service { get; }
        /// <summary>
        /// Read from the provider on each access, so formatting follows whatever culture the
        /// provider reports at that moment.
        /// </summary>
        public CultureInfo CurrentCulture => TextProvider.GetCurrentCulture();

        public ReportResourceHelper(ICpdServiceContainer service)
        {
            Service = service;
            // Each helper builds its own TextProvider from the backend's culture provider and
            // translator factory, so service and its Backend must be non-null.
            TextProvider = new global::Siemens.Dalrilin.CPD.Common.TextProvider(service.Backend.CultureProvider, service.Backend.TranslatorFactory);
        }

        internal static string PlaceholderIfNullOrEmpty(string s)
        {
            // Only null and "" become "-"; a whitespace-only string is returned unchanged.
            return string.IsNullOrEmpty(s) ? "-" : s;
        }

        internal string GetEnumText(string enumStr)
        {
            // For example, the enum text "Dalrilin3VA" is looked up as "Description_Dalrilin3VA".
            var reportString = "Description_" + enumStr;
            return TextProvider.GetText(reportString);
        }
    }
}
