// IIpcPriceCollector: the interface that IpcPriceCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Collections;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcPriceCollector
{
    Task CollectAsync(IpcCatalog ipcCatalog);
}
