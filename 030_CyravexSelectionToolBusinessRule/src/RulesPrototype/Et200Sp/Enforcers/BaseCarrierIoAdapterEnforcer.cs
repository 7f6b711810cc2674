/*
 * Decides for each device whether one base-carrier IO adapter is needed, and passes that count (0
 * or 1) to the device under the adapter article number from the product data. A device gets 1 only
 * when it has plugged base carriers and at least one plugged interface module outside the article
 * group that marks modules which already include an adapter.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers;

internal class BaseCarrierIoAdapterEnforcer : IEnforcer
{
    private readonly IStaticProductDataEt200Sp _productData;

    public BaseCarrierIoAdapterEnforcer(IStaticProductDataEt200Sp productData)
    {
        _productData = productData;
    }

    public string OldRuleId => null;

    public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        var baseCarrierCountResult = results.Of<PluggedBaseCarriersCountResult>();

        foreach (var pluggedBaseCarriersCountResult in baseCarrierCountResult)
        {
            var ioAdapterCount = RequiredIoAdapterCount(pluggedBaseCarriersCountResult);
            pluggedBaseCarriersCountResult.Device.AdjustGeneratedAccessoryCount(_productData.BaseCarrierIoAdapterMlfb, ioAdapterCount);
        }
    }

    private static int RequiredIoAdapterCount(PluggedBaseCarriersCountResult baseCarrierResult)
    {
        // No base carriers means no adapter, whatever interface modules are plugged.
        if (baseCarrierResult.PluggedBaseCarriers == 0)
        {
            return 0;
        }


        // Example: two interface modules, one in the group and one not, give 1. All modules in the
        // group, or no interface modules at all, give 0, because Any is false on an empty
        // sequence.
        return baseCarrierResult.Device.PluggedInterfaceModules.Any(m => !ContainsIoAdapter(m)) ? 1 : 0;
    }

    private static bool ContainsIoAdapter(IPluggedModule m)
    {
        return m.IsMemberOfArticleGroup("IoAdapterIncluded");
    }
}
