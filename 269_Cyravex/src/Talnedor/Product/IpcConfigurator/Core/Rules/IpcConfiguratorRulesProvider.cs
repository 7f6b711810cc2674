/*
 * Supplies the rules for IPC devices: one rules group whose filter asks the injected product
 * service whether a Device's type id is an IPC type, and whose rules come from IpcRules.
 */
using Cyravex.Base.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Product.Modules.IpcConfigurator.Core.Rules;

namespace Cyravex.Talnedor.Product.IpcConfigurator.Core.Rules;

public class IpcConfiguratorRulesProvider : BaseRulesProvider
{
    private readonly IProductService _productService;

    public IpcConfiguratorRulesProvider(IProductService productService)
    {
        _productService = productService;
    }

    public override IEnumerable<IRulesGroup> GetRulesGroups()
    {
        // The filter lambda calls the product service each time the group tests a device; the
        // provider only stores the service reference.
        yield return CreateRulesGroup<Device>(
            device => _productService.IsIpcDeviceType(device.DeviceTypeId),
            IpcRules());
    }

    private IEnumerable<IRule> IpcRules()
    {
        yield return new FieldPgWasSubstituteRule();
    }
}
