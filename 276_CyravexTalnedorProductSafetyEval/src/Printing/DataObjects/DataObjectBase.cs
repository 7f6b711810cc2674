// Missing class of the safety-evaluation plug-in (written from the report's data objects): the base of the objects the safety report reads.
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects
{
    /// <summary>
    /// A part of the safety report: its texts in the user's language and its numbers formatted
    /// for the user's culture.
    /// </summary>
    public abstract class DataObjectBase
    {
        private readonly ICultureProvider _cultureProvider;

        protected DataObjectBase(ICultureProvider cultureProvider, ILocalization localization)
        {
            _cultureProvider = cultureProvider;
            Localization = localization;
            Formatter = new ResultFormatter(cultureProvider);
        }

        protected ILocalization Localization { get; }

        protected ResultFormatter Formatter { get; }

        protected string GetText(string textId) => Localization.GetText(textId);

        /// <summary>
        /// "Label: value" for a chosen option, e.g. "Severity: S2"; the value's text is found under the label's id
        /// followed by the member name, as the option dialogs name their values.
        /// </summary>
        protected string LabelAndValueText<T>(string labelTextId, T value) => $"{GetText(labelTextId)}: {GetText($"{labelTextId}.{value}")}";

        /// <summary>
        /// The date (without the time) as the user's culture writes it.
        /// </summary>
        protected string GetDateAsText(DateTime date) => date.ToString("d", _cultureProvider.GetCurrentCulture());
    }

    /// <summary>
    /// One labelled line of a report table; <see cref="Status"/> names the status icon ("ok",
    /// "warning") where the line has one.
    /// </summary>
    public class InfoRow
    {
        public InfoRow(string label, string value)
        {
            Label = label;
            Value = value;
        }

        public string Label { get; }

        public string Value { get; }

        public string Status { get; set; }
    }
}
