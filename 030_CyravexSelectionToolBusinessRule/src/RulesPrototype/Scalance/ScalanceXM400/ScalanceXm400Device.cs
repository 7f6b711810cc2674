/*
 * Extends the rack-based Scalance wrapper with the device's power supplies. PowerSupplies takes
 * the device's unplugged Rack articles whose RackType is "Extension". It keeps those that
 * ProductService places in both the "PowerSupply" and "ExtenderModule" article groups, and turns
 * each one into an IModule through SolutionAdapter.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400;

internal class ScalanceXm400Device : ScalanceWithRackDevice, IScalanceXm400Device
{
    private readonly Device _device;

    public ScalanceXm400Device(Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper) : base(device, ruleEngineServiceWrapper)
    {
        _device = device;
    }

    public IEnumerable<IModule> PowerSupplies
    {
        get
        {
            // Deferred: the graph and the product service are queried again each time
            // PowerSupplies is enumerated.
            IEnumerable<Rack> racks = GetRacks("Extension").Where(IsPowerSupply);

            foreach (Rack rack in racks)
            {
                yield return SolutionAdapter.CreateModule(rack);
            }
        }
    }

    private IEnumerable<Rack> GetRacks(string rackType)
    {
        return _device.GetArticlesUnplugged<Rack>(SolutionGraph).Where(x => x.RackType == rackType);
    }

    private bool Is(Article article, string articleGroup)
    {
        return ProductService.IsMemberOfArticleGroup(article.Mlfb, articleGroup);
    }

    private bool IsPowerSupply(Article article)
    {
        // Both group checks must pass, so an article that belongs to only one of the two groups is
        // not counted.
        return Is(article, "PowerSupply") && Is(article, "ExtenderModule");
    }
}
