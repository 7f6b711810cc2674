/*
 * Builds filter choices, their display texts and preview hit counts for a fixed set of mlfbs,
 * reading each mlfb's column values through the product service. GetSelectionOptions turns the
 * distinct non-null values of a category column into PmdSelectionOption instances. GetOptionValues
 * turns an option into text/value pairs. GetPreviewResultCount counts how many mlfbs would still
 * match if one option's value were swapped in.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Base.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper
{
    public class PmdOptionHelper
    {
        private readonly ILocaleAppComponent _localeAppComponent;

        private readonly IEnumerable<string> _mlfbs;

        private readonly IProductService _productService;

        private readonly ITextAppComponent _textAppComponent;

        /// <summary>
        ///     Initializes a new instance of the PmdOptionHelper class.
        /// </summary>
        public PmdOptionHelper(IEnumerable<string> mlfbs, IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent)
        {
            // Copied to a list once, so the repeated enumerations below all see the same set and
            // don't re-run a lazy source.
            _mlfbs = mlfbs.ToList();
            _productService = productService;
            _textAppComponent = textAppComponent;
            _localeAppComponent = localeAppComponent;
        }

        public IEnumerable<KeyValuePair<string, object>> GetOptionValues(SelectionOption option)
        {
            // Only list and boolean options produce values; any other option type yields an empty
            // sequence.
            if (option is not (ListOption or BooleanOption))
            {
                yield break;
            }

            // Options built by GetSelectionOptions already carry their value, so one pair is
            // returned without scanning the mlfbs.
            if (option is PmdSelectionOption)
            {
                var technicalValueText = _productService.GetTechnicalValueText(option.TableValue, _localeAppComponent.CurrentCulture);
                yield return new KeyValuePair<string, object>(technicalValueText, option.TableValue);
                yield break;
            }

            // Null values are kept here, unlike in GetSelectionOptions, and GetValueText shows
            // them as the no-data text.
            var values = _mlfbs.Select(i => _productService.GetPropertyValueById(i, option.TableColumn)).Distinct().OrderBy(x => x).ToList();

            // A boolean option yields its single pair only when some mlfb holds exactly its
            // TableValue; otherwise it falls through and lists every distinct value like a list
            // option.
            if (option is BooleanOption && values.Any(x => x.AsString() == option.TableValue))
            {
                var technicalText = _productService.GetTechnicalText(option.SelectionTypeId, _localeAppComponent.CurrentCulture);
                yield return new KeyValuePair<string, object>(technicalText, option.TableValue);
                yield break;
            }

            foreach (var value in values)
            {
                var valueText = GetValueText(value, option);
                yield return new KeyValuePair<string, object>(valueText, value.AsString());
            }
        }

        public int GetPreviewResultCount(IEnumerable<OptionWithValue> allOptions, SelectionOption option, object value)
        {
            // Works on a copy, so the caller's collection is never changed.
            var newOptions = allOptions.ToList();

            if (option is BooleanOption)
            {
                // For a boolean option only an entry with the same value string is replaced, so
                // other values of that option stay in the filter; a list option drops all its
                // entries and keeps just the new one.
                newOptions.RemoveAll(x => x.Option == option && x.Value == value.ToString());
                newOptions.Add(new OptionWithValue(option, value));
            }
            else if (option is ListOption)
            {
                newOptions.RemoveAll(x => x.Option == option);
                newOptions.Add(new OptionWithValue(option, value.ToString()));
            }

            var calculator = new FilterCalculator(_productService, newOptions);
            // The preview is the number of mlfbs that pass every option in the modified copy.
            return _mlfbs.Count(m => calculator.MatchesFilters(m));
        }

        public IEnumerable<SelectionOption> GetSelectionOptions(SelectionCategory category)
        {
            return _mlfbs.Select(i => _productService.GetPropertyValueById(i, category.TableColumn))
                .Where(v => !v.IsNull)
                .Distinct()
                .OrderBy(x => x)
                .Select(v => new PmdSelectionOption(category.TableColumn, category.TableColumn, v.AsString()));
        }

        private string GetValueText(ValueWithUnit value, SelectionOption option)
        {
            if (value.IsNull)
            {
                return _textAppComponent.GetText("Filters.NoData");
            }

            if (!value.Unit.IsNumberUnit())
            {
                return _productService.GetTechnicalValueText(value.AsString(), _localeAppComponent.CurrentCulture);
            }

            // A BiggerOrEqual list option shows its value inside the "up to" text and passes true
            // to AsDisplayValue.
            if (option is ListOption { ValueCondition: "BiggerOrEqual" })
            {
                return string.Format(_textAppComponent.GetText("Filters.UpTo"), value.AsDisplayValue(_localeAppComponent.CurrentCulture, true));
            }

            return value.AsDisplayValue(_localeAppComponent.CurrentCulture, false);
        }

        /// <summary>
        /// The separate type lets GetOptionValues recognise options built from table values; both
        /// the selection type id and the table column are set to the category column.
        /// </summary>
        private sealed class PmdSelectionOption : BooleanOption
        {
            public PmdSelectionOption(string selectionTypeId, string tableColumn, string tableValue)
                : base(selectionTypeId, tableColumn, tableValue)
            {
            }
        }
    }
}
