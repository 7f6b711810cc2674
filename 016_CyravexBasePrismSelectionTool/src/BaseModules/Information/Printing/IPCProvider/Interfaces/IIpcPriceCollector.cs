// IIpcPriceCollector: the interface that IpcPriceCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcPriceCollector
{
    Task CollectAsync(IpcCatalog ipcCatalog);
}
