// IIpcPreconfiguredDeviceCollector: the interface that IpcPreconfiguredDeviceCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcPreconfiguredDeviceCollector
{
    IEnumerable<IpcArticleTreeItem> Collect(IEnumerable<ICatalogItem> fromIpcs);
}
