// Missing from the first commit: the PROFINET role of a network interface, whose name is its running mode in the graph (HwConfigImportHelper writes "IoController" or "IoDevice").
namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

public enum IONetworkRunningMode
{
    IoController,
    IoDevice
}
