// IIpcOverviewCollector: the interface that IpcOverviewCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcOverviewCollector
{
    Task<IpcCatalog> CollectAsync();
}
