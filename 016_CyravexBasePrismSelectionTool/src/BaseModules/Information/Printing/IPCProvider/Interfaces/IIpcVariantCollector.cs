// IIpcVariantCollector: the interface that IpcVariantCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcVariantCollector
{
    IpcVariant BasicVariant(string ipcId);
    IEnumerable<IpcVariant> PreferredVariants(string ipcId);
}
