// IIpcEquipmentTypeCollector: the interface that IpcEquipmentTypeCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcEquipmentTypeCollector
{
    IEnumerable<EquipmentType> Collect(string forIpcDeviceType);
}
