/*
 * Reports an error for a Simocode Pro V device when any non-failsafe digital module sits in a slot
 * to the left of the rightmost failsafe digital module, and records conformity otherwise. The
 * digital modules are split by their failsafe article property. The rightmost failsafe slot
 * position is then compared against every non-failsafe module's slot position. A violation also
 * retracts both the device and its graph from the fact locator.
 */
using Products = Cyravex.Business.SelectionTool.Model.DeviceTypes.IndustrialControls;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls;

/// <summary>
/// No digital module (DM) may be patched to the left of a failsafe DM.
/// Examples:
/// Valid: 20 (F16 failsafe) & 21 (F16 non-failsafe)
/// Invalid: 20 (F16 non-failsafe) & 21 (F16 failsafe)
/// </summary>
public class NoDmLeftFromFailsafeDmRule : IndustrialControlsBaseDeviceRule
{
    public NoDmLeftFromFailsafeDmRule(IIndustrialControlAnalyzer deviceAnalyzer) : base(deviceAnalyzer)
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        // The lookup is keyed by the IsFailsafe result, so indexing it with false or true yields
        // an empty sequence rather than failing when a side has no modules.
        var digitalModulesByIsFailSafe = DeviceAnalyzer.GetDigitalModules(device, deviceGraph, ProductService).ToLookup(IsFailsafe);

        var nonFailsafe = digitalModulesByIsFailSafe[false];
        var failsafe = digitalModulesByIsFailSafe[true];
        // DefaultIfEmpty makes Max return 0 instead of throwing when no failsafe module is
        // plugged. Example: failsafe at 21 and non-failsafe at 20 gives 20 < 21, a violation.
        // Failsafe at 20 and non-failsafe at 21 is conformant.
        var rightMostFailsafe = failsafe.Select(m => deviceGraph.GetSlot(m).SlotPositionInRack).DefaultIfEmpty().Max();
        
        if (AnyLeftOf(rightMostFailsafe, nonFailsafe, deviceGraph))
        {
            SetViolation(deviceGraph, device);
            return;
        }
        
        SetConformity(device);
    }
    
    private bool IsFailsafe(Article article)
    {
        return ProductService.GetArticlePropertyValue(article.Mlfb, ArticleProperties.Keys.IsFailsafe).AsBool();
    }

    private static bool AnyLeftOf(int slotPosition, IEnumerable<Article> modules, ISolutionGraph deviceGraph)
    {
        // A position of 0 means no failsafe module was found, so the check short-circuits to false
        // and any non-failsafe layout passes.
        return slotPosition != 0 && modules.Any(m => deviceGraph.GetSlot(m).SlotPositionInRack < slotPosition);
    }

    private void SetConformity(Cyravex.Business.SelectionTool.Model.Device device)
    {
        Conformities.Add(new RuleConformity
        {
            Object = device, Rule = this
        });
    }

    private void SetViolation(ISolutionGraph deviceGraph, Cyravex.Business.SelectionTool.Model.Device device)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device, Rule = this
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        return IterateDevices(d => d.DeviceTypeId.Equals(Products.SimocodeProV));
    }
}
