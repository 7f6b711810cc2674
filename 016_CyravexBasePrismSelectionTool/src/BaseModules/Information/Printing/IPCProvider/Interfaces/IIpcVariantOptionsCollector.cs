// IIpcVariantOptionsCollector: the interface that IpcVariantOptionsCollector implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Business.ProductDefinition.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;

public interface IIpcVariantOptionsCollector
{
    IEnumerable<VariantData> ConfiguredOptions(IProductDefinitionGraphService graphService, string inVariant, string deviceTypeId, IProductDefinitionGraph ofIpcType);
}
