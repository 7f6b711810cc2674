// IIpcEquipmentTypeCollector: the interface that IpcEquipmentTypeCollector implements and its callers use (missing from the first commit).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcEquipmentTypeCollector
{
    IEnumerable<EquipmentType> Collect(string forIpcDeviceType);
}
