// IIpcAccessoriesCollector: the interface that IpcAccessoriesCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcAccessoriesCollector
{
    IEnumerable<IpcArticleTreeItem> CollectDistinct(IEnumerable<ICatalogItem> fromIpcTypes);
}
