/*
 * For ET200_SP devices, applies default device properties to the root device of each selected
 * device graph and then marks the rule done. SetSupplyVoltageServoDrivesAutoRule checks that mark
 * through IsDone before its own When can succeed.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;

public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
{
    public SetDevicePropertiesAutoRule() : base()
    {
        RuleType = "Auto";
    }

    #region IRule

    public override bool When()
    {
        if (false == base.When())
        {
            return false;
        }

        // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist

        return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // The device graph alone is stored as the constraint object; Then reads it back as
        // ISolutionGraph.
        WhenResults.Add(new RuleConstraint
        {
            Object = deviceGraph,
            Rule = this
        });
    }

    public override void Then()
    {
        base.Then();

        foreach (IGraph? graph in GetWhenResultObjects<ISolutionGraph>())
        {
            if (null != graph)
            {
                // Only the first root Device of each graph receives defaults. A graph without one
                // throws a RuleException that stops the remaining graphs.
                Device? device = graph.GetRootNodesOfType<Device>().FirstOrDefault();
                if (null == device)
                {
                    throw new RuleException(this, "device is null");
                }

                RuleHelper.SetDefaultDeviceProperties(ProductService, device);
            }
        }

        // Marked done even when there were no graphs to process.
        MarkAsDone<SetDevicePropertiesAutoRule>();
    }

    #endregion
}
