/*
 * Answers plugin questions about technical product data. Current consumption is computed only for
 * DC 24 V network interfaces. The plugin interface is resolved by id to the graph's
 * NetworkInterface and passed, together with the graph, to the DC 24 V calculation service
 * obtained once in the constructor. Other interface types get a null ampere value. Property
 * values, article searches and device types go straight to the product service.
 */
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using DeviceType = Cyravex.Plugin.DeviceType;
using NetworkInterfaceType = Cyravex.Plugin.NetworkInterfaceType;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginTechnicalDataProvider : ITechnicalDataProvider
{
    public PluginTechnicalDataProvider(IGraphAccessorServices services, ICalculationServiceLocator locator)
    {
        _graph = services.SolutionGraph;
        _productService = services.ProductService;
        _dc24VoltCalculationService = locator.GetDc24VoltCalculationService(_productService);
    }

    private static bool IsDc24Volt(IReadOnlyNetworkInterface networkInterface)
        => networkInterface.NetworkInterfaceType == NetworkInterfaceType.Dc24Volt;

    /// <summary>
    /// Other interface types return ValueWithUnit.CreateNull in Ampere rather than a zero value.
    /// The calculated result is converted to Ampere with As.
    /// </summary>
    public ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface)
    {
        if (!IsDc24Volt(networkInterface))
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }

        var tstNetworkInterface = _graph.GetIdentifiable<NetworkInterface>(networkInterface.Id);
        return _dc24VoltCalculationService.GetCurrentConsumption(_graph, tstNetworkInterface).As(Unit.Ampere);
    }

    public ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface)
    {
        if (!IsDc24Volt(networkInterface))
        {
            return ValueWithUnit.CreateNull(Unit.Ampere);
        }

        var tstNetworkInterface = _graph.GetIdentifiable<NetworkInterface>(networkInterface.Id);
        return _dc24VoltCalculationService.GetCurrentConsumptionMax(_graph, tstNetworkInterface).As(Unit.Ampere);
    }

    public ValueWithUnit GetValue(string mlfb, string pmdKey)
    {
        Validate.NotEmpty(mlfb);
        Validate.NotEmpty(pmdKey);
        return _productService.GetPropertyValueById(mlfb, pmdKey, true);
    }

    /// <summary>
    /// Reduces to the string overload through mlfb.Full, so the same empty checks apply to the full
    /// number.
    /// </summary>
    public ValueWithUnit GetValue(ArticleNumber mlfb, string pmdKey)
    {
        Validate.NotNull(mlfb);
        return GetValue(mlfb.Full, pmdKey);
    }

    public IEnumerable<ArticleNumber> FindArticles(Regex searchPattern)
    {
        ArgumentNullException.ThrowIfNull(searchPattern);

        // IsMatch succeeds on a match anywhere in the number unless the pattern is anchored, so
        // the pattern ABC also matches XABCY. The query is lazy and runs again on each
        // enumeration.
        return _productService.GetAllMlfb(EditionsFilterMode.Use)
                              .Where(mlfb => searchPattern.IsMatch(mlfb))
                              .Select(mlfb => new ArticleNumber(mlfb));
    }

    public IEnumerable<DeviceType> GetDeviceTypesForMlfb(string mlfb)
    {
        return _productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use)
                              .Select(id => new DeviceType(id));
    }

    private readonly IDc24VoltCalculationService _dc24VoltCalculationService;
    private readonly ISolutionGraph _graph;
    private readonly IProductService _productService;
}
