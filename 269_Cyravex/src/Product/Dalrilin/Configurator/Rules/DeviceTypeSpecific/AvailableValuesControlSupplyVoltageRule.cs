/*
 * Offers the distinct control supply voltages of the currently available articles as selectable
 * values of the control supply voltage filter. For the matching ShowFilterFact, voltage data is
 * built for each article from the product data, invalid and duplicate entries are dropped, and the
 * rest are ordered by AC then DC limits. Each one becomes an untranslated static value whose
 * sorting index is its position in that order, and is asserted as a SelectableFilterValueFact.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.Dalrilin.Configurator.Data;
using Cyravex.Product.Dalrilin.Configurator.Facts;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;

internal class AvailableValuesControlSupplyVoltageRule : Rule<IProductData>
{
    /// <summary>
    /// Formats the value with the given culture instead of translating it, so voltage strings
    /// appear as their own text.
    /// </summary>
    private sealed class NullTranslator : ITranslator
    {
        public string Translate(Shared.Units.ValueWithUnit value, CultureInfo culture)
        {
            return value.ToString(culture);
        }
    }

    private sealed class Item
    {
        
        public FilterValue Value { get; }
        public string FilterId { get; }

        public Item(FilterFact filter, FilterValue value)
        {
            FilterId = filter.FilterId;
            Value = value;
        }
    }

    protected override Evaluator GetEval() => For<ShowFilterFact>()
        .AndForAll<AvailableArticleFact>()
        .Where(IsControlSupplyVoltageFilter)
        .SelectMany(CreateValues)
        .Assert<SelectableFilterValueFact>(CreateFact);

    private void CreateFact(SelectableFilterValueFact fact, Item item, int index)
    {
        fact.FilterId = item.FilterId;
        fact.Value = item.Value;
    }

    private IEnumerable<Item> CreateValues(ShowFilterFact filter, IEnumerable<AvailableArticleFact> articles) =>
        articles.Select(a => new ControlSupplyVoltageData(Data, a.Mlfb))
                .Where(d => d.IsValid)
                .Distinct()
                .OrderBy(d => d.MinAc)
                .ThenBy(d => d.MaxAc)
                .ThenBy(d => d.MinDc)
                .ThenBy(d => d.MaxDc)
                .Select(d => d.ToString())
                .Select((v, i) => CreateUntranslatedValue(filter, v, i));

    private static Item CreateUntranslatedValue(ShowFilterFact voltage, string value, int sorting)
    {
        return new Item(voltage, new StaticFilterValue(voltage.Implementation, value, value, sorting, new NullTranslator()));
    }

    private static bool IsControlSupplyVoltageFilter(ShowFilterFact filter, IEnumerable<AvailableArticleFact> availableArticleFacts)
    {
        return filter.FilterId == "MainArticleSelection.Hardcoded_ControlSupplyVoltage";
    }
}
