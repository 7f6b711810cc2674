// IIpcSystemComponentsCollector: the interface that IpcSystemComponentsCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcSystemComponentsCollector
{
    IEnumerable<IpcArticleTreeItem> SystemComponents(string deviceType);
}
