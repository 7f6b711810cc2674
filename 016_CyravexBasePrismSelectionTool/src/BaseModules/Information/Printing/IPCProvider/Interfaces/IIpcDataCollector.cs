// IIpcDataCollector: the interface that IpcDataCollector implements and its callers use (missing from the first commit).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows;
using Cyravex.Text;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcDataCollector
{
    IEnumerable<IpcData> Collect(IEnumerable<ICatalogItem> fromIpcTypes);
}
