using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

/// <summary>
/// Default calculator implementation for 24V DC features
/// Handles standard devices that follow the common patterns
/// </summary>
internal class Dc24VoltDefaultSupplyCalculator : Dc24VoltSupplyCalculatorBase
{
    private readonly ValueWithUnit _24Volt = 24.As(Unit.Volt);

    public Dc24VoltDefaultSupplyCalculator(IProductService productService) : base(productService)
    {
    }

    /// <summary>
    /// Gets the device type ID this calculator handles
    /// This is a default calculator and doesn't have a specific device type
    /// </summary>
    public override string DeviceTypeId => null;

    /// <summary>
    /// Calculates the number of network interfaces needed for the given article
    /// </summary>
    public override int NumberOfNetworkInterfacesNeededForArticle(
        Article article,
        string interfaceType,
        ISolutionGraph solutionGraph)
    {
        // The input side is checked first, so selectivity and redundancy modules also get their 1L
        // input from this rule when their input range covers 24 V.
        if (interfaceType == "Dc24Volt1L") return Has24VoltInput(article) ? 1 : 0;

        // Handle selectivity modules (these have special handling for their interfaces)
        if (Dc24VoltNetworkHelper.IsSelectivityModule(article))
        {
            // Selectivity modules get one supply connection per output and nothing else.
            if (interfaceType == "Dc24VoltPowerSupply")
                return OutputsCountOf(article);
            return 0;
        }

        // Handle redundancy modules (these have special handling for their interfaces)
        if (Dc24VoltNetworkHelper.IsRedundancyModule(article))
        {
            // A redundancy module has one output and two redundancy inputs; any other interface
            // type falls through to the generic checks below.
            if (interfaceType == "Dc24VoltPowerSupply") return 1;

            if (interfaceType == "Dc24VoltRedundancy") return 2;
        }

        // Handle solution graph checks if available
        if (solutionGraph == null)
            return IsDc24VPowerSupply(article) ? 1 : 0;

        var device = solutionGraph.GetDevice(article);

        // A device marked as unspecified power supply gets one connection of every type asked for,
        // not just the supply type.
        return (IsDc24VPowerSupply(article) && DeviceAutoRedundancyMatchesInterfaceType(device, interfaceType)
                || Dc24VoltNetworkHelper.IsUnspecifiedPowerSupply(device)) ? 1 : 0;
    }

    private bool IsDc24VPowerSupply(Article article)
    {
        return Dc24VoltNetworkHelper.IsPowerSupply(ProductService, article) && SupportsDc24Volt(article);
    }

    private bool DeviceAutoRedundancyMatchesInterfaceType(Device device, string interfaceType)
    {
        var deviceAutoRedundancySupport = Dc24VoltNetworkHelper.GetHasAutoRedundancyProperty(device);

        // A device with auto redundancy exposes its output as a redundancy connection instead of a
        // plain supply connection, never both.
        if (interfaceType == "Dc24VoltPowerSupply")
            return !deviceAutoRedundancySupport;
        if (interfaceType == "Dc24VoltRedundancy")
            return deviceAutoRedundancySupport;
        return false;
    }

    private bool Has24VoltInput(IArticle article)
    {
        return CanDo24Volt(article.Mlfb, "InputVoltageMin", "InputVoltageMax");
    }

    private bool CanDo24Volt(string mlfb, string minProperty, string maxProperty)
    {
        var minVoltage = ProductService.GetArticlePropertyValue(mlfb, minProperty);
        var maxVoltage = ProductService.GetArticlePropertyValue(mlfb, maxProperty);

        // Both bounds must be present; a missing minimum or maximum means no 24 V input, so the
        // range 10 V to 30 V qualifies while 48 V to 60 V does not.
        return !minVoltage.IsNull && minVoltage <= _24Volt && !maxVoltage.IsNull && maxVoltage >= _24Volt;
    }
}
