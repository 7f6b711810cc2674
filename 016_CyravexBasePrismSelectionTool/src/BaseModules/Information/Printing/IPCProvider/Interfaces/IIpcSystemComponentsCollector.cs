// IIpcSystemComponentsCollector: the interface that IpcSystemComponentsCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcSystemComponentsCollector
{
    IEnumerable<IpcArticleTreeItem> SystemComponents(string deviceType);
}
