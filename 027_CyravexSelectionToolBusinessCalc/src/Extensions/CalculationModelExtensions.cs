// The model helpers of Cyravex.Business.SelectionTool in the extension form in which the calculation
// services call them.
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.SelectionTool.Business.Calculation;

internal static class CalculationModelExtensions
{
    /// <summary>The modules plugged in the device's racks.</summary>
    public static IEnumerable<Module> GetArticlesPluggedInRacks(this Device device, ISolutionGraph graph)
        => device.GetArticlesPluggedInRacks<Module>(graph);

    /// <summary>The racks of the device (its articles not plugged anywhere).</summary>
    public static IEnumerable<Rack> GetArticlesUnplugged(this Device device, ISolutionGraph graph)
        => device.GetArticlesUnplugged<Rack>(graph);

    public static Dc24VoltRedundancyInfo GetRedundancyModuleInfo(this Device powerSupplyDevice, ISolutionGraph graph)
        => Dc24VoltNetworkHelper.GetRedundancyModuleInfo(powerSupplyDevice, graph);

    public static bool IsPowerSupply(this Device device) => Dc24VoltNetworkHelper.IsPowerSupply(device);
}
