// Missing from the first commit: adds the items of one kind of network (subnets, ports, PROFIBUS, PROFINET, AS-i links) to the CAEX document of an export.
namespace Cyravex.SelectionTool.Platform.AutomationMl;

internal interface INetworkExportConverter
{
    void AddItems();
}
