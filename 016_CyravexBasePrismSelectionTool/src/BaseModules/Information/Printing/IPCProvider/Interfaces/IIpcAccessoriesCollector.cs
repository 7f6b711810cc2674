// IIpcAccessoriesCollector: the interface that IpcAccessoriesCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Reporting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcAccessoriesCollector
{
    IEnumerable<IpcArticleTreeItem> CollectDistinct(IEnumerable<ICatalogItem> fromIpcTypes);
}
