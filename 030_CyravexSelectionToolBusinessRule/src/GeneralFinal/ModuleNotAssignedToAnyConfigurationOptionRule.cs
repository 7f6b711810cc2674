/*
 * Warns when a device whose configuration-control property is set has a module in its racks with
 * no configuration option. Each device graph handed to OnDeviceSelected is stored as a
 * RuleConstraint, and Then walks those graphs and skips devices without configuration control. For
 * each remaining device, Then reports at most one violation: the first module without options,
 * identified by its first incoming slot. After the loop the rule marks itself done.
 */
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Prueft, ob jede aktive Optionsbaugruppe mindestens eine Option hat.
/// </summary>
/// <seealso cref="Cyravex.SelectionTool.Business.Rules.Base.BaseDeviceRule" />
public class ModuleNotAssignedToAnyConfigurationOptionRule : BaseDeviceRule
{
    public ModuleNotAssignedToAnyConfigurationOptionRule()
    {
        RuleType = Rule.RuleTypes.Warning;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }

    public override void Then()
    {
        base.Then();

        /* Alle benötigten DS durchgehen */
        foreach (ISolutionGraph graph in GetWhenResultObjects<ISolutionGraph>())
        {
            Device device = GetDevice(graph);
            // Devices without configuration control are skipped, so only configurable devices can
            // raise this warning.
            bool isConfigurable = GraphPropertiesHelper.GetBooleanProperty(device, ArticleProperties.Keys.ConfigurationControl);
            if (isConfigurable == false)
            {
                continue;
            }
            
            // Only the first module with an empty option list is taken, so a device with several
            // such modules still yields a single violation.
            Module? moduleWithoutOption = device.GetArticlesPluggedInRacks<Module>(graph)
                .FirstOrDefault(m => (SolutionGraph.GetConfigurationOptions(m).Any() == false));

            if (moduleWithoutOption is null)
            {
                continue;
            }
            
            // A module with no incoming slot is not reported, because the violation names the slot
            // as its involved object.
            Slot? slotWithModuleWithoutOption = moduleWithoutOption.GetSlotsIncoming(SolutionGraph).FirstOrDefault();
            if (slotWithModuleWithoutOption is null)
            {
                continue;
            }
            
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = GetDevice(graph),
                Rule = this,
                InvolvedObjects = new[] { slotWithModuleWithoutOption }
            });
        }

        MarkAsDone<ModuleNotAssignedToAnyConfigurationOptionRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The predicate accepts every device, but the base When has to succeed first.
        return IterateDevices(d => true);
    }
}
