using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt.Supply;

/// <summary>
/// Abstract base class for all device type specific calculator implementations
/// Provides shared functionality for all 24V DC calculations
/// </summary>
internal abstract class Dc24VoltSupplyCalculatorBase : IDc24VoltSupplyCalculator
{
    protected Dc24VoltSupplyCalculatorBase(IProductService productService)
    {
        ProductService = productService;
    }

    protected IProductService ProductService { get; }

    /// <summary>
    /// Gets the number of outputs for a specific article
    /// </summary>
    protected int OutputsCountOf(Article article)
    {
        var outputsCountValue = ProductService.GetArticlePropertyValue(article.Mlfb, "OutputsCount");
        // A missing catalogue value counts as zero outputs, which callers turn into zero
        // connections.
        return outputsCountValue.IsNull ? 0 : outputsCountValue.AsInt();
    }

    /// <summary>
    /// Gets the device type ID this calculator handles
    /// </summary>
    public abstract string DeviceTypeId { get; }

    /// <summary>
    /// Calculates the number of network interfaces needed for the given article
    /// </summary>
    public abstract int NumberOfNetworkInterfacesNeededForArticle(Article article, string interfaceType,
        ISolutionGraph solutionGraph);

    /// <summary>
    /// Checks if an article supports 24V DC
    /// </summary>
    public bool SupportsDc24Volt(Article article)
    {
        // Unlike the input check in the default calculator, null bounds are not tested here, so
        // the result for a missing value depends on how ValueWithUnit compares nulls.
        var maxVoltage = ProductService.GetArticlePropertyValue(article.Mlfb, "OutputVoltageMax").AsUnit(Unit.Volt);
        var minVoltage = ProductService.GetArticlePropertyValue(article.Mlfb, "OutputVoltageMin").AsUnit(Unit.Volt);

        var volt24 = ValueWithUnit.Create(24.0, Unit.Volt);
        // Inclusive on both ends: an article fixed at exactly 24 V passes.
        return minVoltage <= volt24 && maxVoltage >= volt24;
    }

    /// <summary>
    /// Checks if an article may only provide one consumer per supply interface
    /// </summary>
    public virtual bool MayOnlyProvideOneConsumerPerSupplyInterface(
        ISolutionGraph solutionGraph,
        Article article)
    {
        return Dc24VoltNetworkHelper.IsSelectivityModule(article);
    }

    public virtual bool IsPowerSupplyingInterface(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var device = solutionGraph.GetDevice(networkInterface);
        // Only interfaces of power-supply devices qualify; redundancy connections count as
        // supplying as well as plain supply connections.
        if (!Dc24VoltNetworkHelper.IsPowerSupply(device)) return false;

        var type = networkInterface.GetProperty("Dc24VoltInterfaceType")?.ToString();
        return type is "Dc24VoltPowerSupply" or "Dc24VoltRedundancy";
    }

    /// <summary>
    /// Gets the output current for a network interface
    /// </summary>
    public ValueWithUnit GetOutputCurrent(ISolutionGraph graph, NetworkInterface networkInterface)
    {
        var powerSupplyArticle = graph.GetParent<Article>(networkInterface);
        // An interface not attached to an article returns a null current in amperes rather than
        // throwing.
        if (powerSupplyArticle == null) return ValueWithUnit.CreateNull(Unit.Ampere);

        return Dc24VoltNetworkHelper.GetOutputCurrentValue(powerSupplyArticle.Mlfb).As(Unit.Ampere);
    }

    /// <summary>
    /// Gets the persistent concurrency factor for a device
    /// </summary>
    public int GetPersistentConcurrencyFactor(Device powerSupply)
    {
        // The setting is stored as a string and parsed with the invariant culture, so "2" parses
        // the same on every locale; a missing setting throws.
        var concurrencyFactor = powerSupply["Dc24VoltConcurrencyFactor"] as string;
        if (concurrencyFactor == null) throw new Exception("ConcurrencyFactor-Property is null");
        // NumberStyles.Any accepts signs, thousands separators and decimals, but int.Parse still
        // throws on a fractional value such as "1.5".
        return int.Parse(concurrencyFactor, NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public ValueWithUnit GetPersistentLoadCurrentReserve(Device powerSupply)
    {
        var loadCurrentReserve = powerSupply["LoadCurrentReserve"] as string;
        if (loadCurrentReserve == null) throw new Exception("LoadCurrentReserve-Property is null");
        // Stored as a string in amperes; "2.5" becomes 2.5 A regardless of the user's locale.
        return double.Parse(loadCurrentReserve, NumberStyles.Any, CultureInfo.InvariantCulture).As(Unit.Ampere);
    }
}
