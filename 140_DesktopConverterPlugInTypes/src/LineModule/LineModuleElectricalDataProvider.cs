/*
 * Supplies the current draw of a line module network interface by asking a consumption service
 * about the interface's article, identified by its Mlfb, and reporting the result in amperes.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption;

namespace Desktop.Converter.PlugIn.Types.LineModule;

public sealed class LineModuleElectricalDataProvider(
    ISS_GetLineModuleAndAimConsumption consumptionService) : IElectricalDataProvider
{
    public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        return GetConsumption(networkInterface);
    }

    /// <summary>
    /// The maximum is not computed separately; it is the same value as the current consumption.
    /// </summary>
    public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
    {
        return GetConsumption(networkInterface);
    }

    private ValueWithUnit GetConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        var article = networkInterface.GetArticle();

        // Only the numeric Value of the returned Consumption is kept, and Ampere is attached as
        // its unit.
        return ValueWithUnit.Create(consumptionService.RequestSync(new GetLineModuleAndAimConsumptionInput(article.Mlfb)).Consumption.Value, Unit.Ampere);
    }
}
