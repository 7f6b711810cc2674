using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

/// <summary>
/// Calculator implementation for the SITOP PSU8600 device type
/// </summary>
internal class Dc24VoltCalculatorSitopPsu8600(IProductService productService) : Dc24VoltSupplyCalculatorBase(productService)
{
    /// <summary>
    /// Here multi-output devices are restricted instead of selectivity modules as in the base; a
    /// single-output or unknown-output article (count 0 or 1) may feed several consumers.
    /// </summary>
    public override bool MayOnlyProvideOneConsumerPerSupplyInterface(ISolutionGraph solutionGraph, Article article)
    {
        return OutputsCountOf(article) > 1;
    }

    /// <summary>
    /// Gets the device type ID this calculator handles
    /// </summary>
    public override string DeviceTypeId => "SitopPsu8600";

    /// <summary>
    /// Calculates the number of network interfaces needed for the given article
    /// </summary>
    public override int NumberOfNetworkInterfacesNeededForArticle(
        Article article,
        string interfaceType,
        ISolutionGraph solutionGraph)
    {
        // Only supply outputs are counted; this device type gets no 1L input or redundancy
        // connections from this calculator.
        if (interfaceType != "Dc24VoltPowerSupply") return 0;

        // One supply connection per output, so a four-output article yields 4; a missing
        // OutputsCount yields 0 connections.
        var outputsCount = OutputsCountOf(article);
        return outputsCount;
    }
}
