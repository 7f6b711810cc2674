// IAsiConfiguratorHost: the interface that AsiConfiguratorHost implements and its callers use (missing from the first commit).
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;

/// <summary>
/// Contract a host supplies so the ASI system configurator can work on a graph model. It provides
/// trigger names, the root name and queries that find compositions, pick the device type and target
/// project for a composition, look up an existing master in a solution graph, and report failsafe
/// and network settings.
/// </summary>
public interface IAsiConfiguratorHost
{
    IEnumerable<string> AsiMasterTriggers { get; }
    IEnumerable<string> GetAsiSystemCompositionListTriggers { get; }
    bool IsAsiMasterIntegrated(string deviceType);
    string RootName { get; }
    IEnumerable<UserSelectionConfiguratorComposition> GetAsiSystemCompositions(IGraph model);
    /// <summary>
    /// The return is nullable, so callers must handle a composition that yields no device type;
    /// GetExistingAsiMaster and GetNetworkType likewise may return null.
    /// </summary>
    string? GetDeviceTypeForAsiMaster(IGraph model, UserSelectionConfiguratorComposition composition);
    Module? GetExistingAsiMaster(ISolutionGraph targetGraph, Project target, string deviceType, string masterMlfb);
    Project GetTargetProject(IGraph model, UserSelectionConfiguratorComposition composition, ISolutionGraph targetGraph);
    bool IsFailsafeMasterAllowed(IGraph model);
    string? GetNetworkType(IGraph model);
}
