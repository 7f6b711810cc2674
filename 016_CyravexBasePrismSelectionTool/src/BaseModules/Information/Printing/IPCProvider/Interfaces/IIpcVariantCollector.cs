// IIpcVariantCollector: the interface that IpcVariantCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Text;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Ipc;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcVariantCollector
{
    IpcVariant BasicVariant(string ipcId);
    IEnumerable<IpcVariant> PreferredVariants(string ipcId);
}
