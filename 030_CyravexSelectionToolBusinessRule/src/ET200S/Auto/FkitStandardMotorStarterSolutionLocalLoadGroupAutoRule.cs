/*
 * Adds a fitting-kit accessory to the standard direct and reverse starters of ET200_S load groups.
 * When runs only if at least one ILoadGroupsEt200SFact exists, and then lets IterateDevices choose
 * ET200_S devices. OnDeviceSelected records each device with its graph as a two-element array.
 * Then reads those arrays back and finds the device's load group fact. Any qualifying starter that
 * has no accessory in article group "Fkit" gets a new one, added through the global solution
 * graph, and the device subgraph is then replaced.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class FkitStandardMotorStarterSolutionLocalLoadGroupAutoRule : BaseDeviceAutoRule
{
    public FkitStandardMotorStarterSolutionLocalLoadGroupAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // A graph without a device adds no constraint, so Then never sees a null device from this
        // rule.
        if (null == device)
        {
            return;
        }

        // The array order, graph first and device second, is what the pattern checks in Then
        // expect.
        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }

    /// <summary>
    /// Rule content
    /// </summary>

    public override void Then()
    {
        base.Then();

        // used for optimization
        var replaceDeviceSubGraph = false;
        // The global graph is resolved once and used for every device, both to add accessories and
        // to replace subgraphs.
        var globalSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var result in GetWhenResultObjects<object[]>())
        {
            // Arrays of any other length are skipped without a check of their contents.
            if (2 == result.Length)
            {
                if (result[0] is not ISolutionGraph deviceGraph || result[1] is not Device device)
                {
                    continue;
                }

                // Only the first load group fact whose Device matches is used; with none, this
                // device gets no accessories.
                var loadGroupFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
                if (null != loadGroupFact)
                {
                    foreach (var loadGroupSolutionLocal in loadGroupFact.LoadGroupsSolutionLocal)
                    {
                        // A module qualifies only if it is a direct or reverse starter and is also
                        // in article group "Standard".
                        foreach (var module in loadGroupSolutionLocal.Modules.Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "DirectStarter") || ProductService.IsMemberOfArticleGroup(mod.Mlfb, "ReverseStarter")).Where(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Standard")))
                        {
                            // Skipping starters that already carry an "Fkit" accessory keeps
                            // repeated runs from adding a second kit.
                            if (!module.GetAccessories(deviceGraph).Any(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Fkit")))
                            {
                                Accessory fkit;
                                // A direct starter gets the first article number; any other
                                // qualifying module, which here can only be a reverse starter,
                                // gets the second.
                                if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "DirectStarter"))
                                {
                                    fkit = SolutionFactory.CreateAccessory("3RK1903-1CA00");
                                }
                                else
                                {
                                    fkit = SolutionFactory.CreateAccessory("3RK1903-1CA01");
                                }

                                // The marker property tags the accessory as added automatically
                                // rather than chosen by the user.
                                fkit.AddProperty("CreatedByAutoRule", bool.TrueString);
                                module.Add(fkit, globalSolutionGraph);
                                replaceDeviceSubGraph = true;
                            }
                        }
                    }
                }

                if (replaceDeviceSubGraph)
                {
                    // This runs only after all load groups of the device are handled, so one
                    // replacement covers every kit added.
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalSolutionGraph, FactLocator);
                }
            }
        }

        // The passed fact is inserted even when no device needed a kit.
        FactLocator.Insert(new RulePassedFact<FkitStandardMotorStarterSolutionLocalLoadGroupAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        if (!FactLocator.Resolve<ILoadGroupsEt200SFact>(this).Any())
        {
            return false;
        }
        
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
