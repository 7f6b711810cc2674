/*
 * Decides whether the ControlSupplyVoltageType filter is shown. It pairs each available filter
 * with each preparation fact, and asserts a ShowFilterFact copying the filter's id and
 * implementation when HasNoAcDc accepts the pair.
 */
using System.Linq;
using Cyravex.Business.InferenceEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;

namespace Cyravex.Product.Dalrilin.Configurator.Rules.DeviceTypeSpecific;

/// <summary>
/// This rule shows the filter "ControlSupplyVoltageType" unless the filter "Standard" is set to "UL".
/// </summary>
internal class VoltageTypeFilterValueRule
    : Business.InferenceEngine.Rule<IProductData>
{
    protected override Evaluator GetEval()
    {
        return For<AvailableFilterFact>()
            .AndFor<FilterValuePreparationFact>()
            .Where(HasNoAcDc)
            .Assert<ShowFilterFact>(CreateFact);
    }

    /// <summary>
    /// The preparation fact is part of the signature but is not read; only the filter's data is
    /// copied.
    /// </summary>
    private void CreateFact(ShowFilterFact fact, AvailableFilterFact filter, FilterValuePreparationFact value)
    {
        fact.FilterId = filter.FilterId;
        fact.Implementation = filter.Implementation;
    }

    private static bool HasNoAcDc(AvailableFilterFact filter, FilterValuePreparationFact value)
    {
        // The filter shows when no standard is selected, as well as for any standard whose value
        // id is not "ULCSA". Pairs with other filters or other preparation facts are rejected.
        return filter.FilterId == "MainArticleSelection.ControlSupplyVoltageType"
            && value.FilterId == "MainArticleSelection.Standard"
            && (!value.HasValue || value.Value.Id != "ULCSA");
    }
}
