/*
 * Adds or removes pen block accessories on the modules of each 400 V load group of an ET200_S
 * device, following the "AddPenBlock" property on the group's supply module. When only passes if a
 * load-group fact exists, and then it lets the base class walk the devices. For each selected
 * device, OnDeviceSelected stores the device graph and the device as constraints, and Then reads
 * them back by type. The global solution graph is edited, and the device subgraph is rebuilt only
 * when some module changed. Then inserts the passed fact on every run, so the completion rule can
 * see that this rule ran.
 */
using Cyravex;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class AddPenBlockAutoRule : BaseDeviceAutoRule
{
    public AddPenBlockAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }

    /// <summary>
    /// Adds one pen block to the module, or two if the module's article belongs to the
    /// "ReverseStarter" group.
    /// </summary>
    private void CreateAndAddPenBlocksToModule(Module module, LoadGroupModule loadGroup400V, ISolutionGraph solutionGraph)
    {
        var isReverseStarter = ProductService.IsMemberOfArticleGroup(module.Mlfb, "ReverseStarter");

        // The loop runs at most twice and stops after the first pass unless the module is a
        // reverse starter. So a reverse starter gets 2 pen blocks and any other module gets 1.
        for (var i = 0; i < 2; i++)
        {
            var penBlock = GetPenBlock(module, loadGroup400V);
            module.Add(penBlock, solutionGraph);

            if (isReverseStarter is false)
                break;
        }
    }

    private Accessory GetPenBlock(Module module, LoadGroupModule loadGroup400V)
    {
        var penBlock = GetShorterPenBlock(module, loadGroup400V);

        // A missing width counts as 45 mm. Only a width strictly above 45 mm picks the wider
        // block, so 45 mm or no width keeps the shorter one.
        if (ProductService.GetArticlePropertyValue(module.Mlfb, "Width").DefaultIfNull(45.As(Unit.MilliMeter)) > 45.As(Unit.MilliMeter))
            penBlock = GetWiderPenBlock(module, loadGroup400V);

        // Tags the accessory so it can be told apart from accessories the user added.
        penBlock.AddProperty("CreatedByAutoRule", bool.TrueString);
        return penBlock;
    }

    /// <summary>
    /// The supply module of the load group gets a different article from the other modules in the
    /// group.
    /// </summary>
    private static Accessory GetShorterPenBlock(Module module, LoadGroupModule loadGroup400V)
    {
        return (module != loadGroup400V.ModuleWithSupply) ? SolutionFactory.CreateAccessory("3RK1903-2AA10") : SolutionFactory.CreateAccessory("3RK1903-2AA00");
    }

    private static Accessory GetWiderPenBlock(Module module, LoadGroupModule loadGroup400V)
    {
        return (module != loadGroup400V.ModuleWithSupply) ? SolutionFactory.CreateAccessory("3RK1903-2AC10") : SolutionFactory.CreateAccessory("3RK1903-2AC00");
    }

    /// <summary>
    /// Then reads these back with GetWhenResultObjects by type and First, so both must be
    /// registered.
    /// </summary>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
        WhenResults.Add(new RuleConstraint(device, this));
    }

    public override void Then()
    {
        base.Then();

        var devicesHaveChanged = false;

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var deviceGraph = GetWhenResultObjects<ISolutionGraph>().First();
        var device = GetWhenResultObjects<Device>().First();
        // Null means no load-group data matches this device. Nothing is changed, but the passed
        // fact is still inserted.
        var loadGroupsModel = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);

        if (loadGroupsModel is not null)
        {
            // Snapshot of the load groups, because the graph is changed inside the loop.
            var loadGroups400V = loadGroupsModel.LoadGroups400V.ToList();
            foreach (var loadGroup400V in loadGroups400V)
            {
                // A missing or non-string property gives null here, which goes to the add branch.
                // Only the exact false string removes pen blocks.
                var loadGroupAddPenBlock = loadGroup400V.ModuleWithSupply["AddPenBlock"] as string;
                if (loadGroupAddPenBlock == bool.FalseString)
                {
                    foreach (var module in loadGroup400V.Modules)
                    {
                        if (module.GetAccessories(deviceGraph).Any(accessory => Mlfbs.Et200S.GetAllPenBlocks.Contains(accessory.Mlfb)))
                        {
                            // Only the first matching pen block is removed per module in one run.
                            var penBlock = module.GetAccessories(deviceGraph).First(accessory => Mlfbs.Et200S.GetAllPenBlocks.Contains(accessory.Mlfb));
                            solutionGraph.Remove(penBlock);

                            module["AddPenBlock"] = bool.FalseString;
                            devicesHaveChanged = true;
                        }
                    }
                }
                else
                {
                    foreach (var module in loadGroup400V.Modules)
                    {
                        // Any existing pen block skips the module, so running the rule again adds
                        // no duplicates.
                        if (module.GetAccessories(deviceGraph).Any(accessory => Mlfbs.Et200S.GetAllPenBlocks.Contains(accessory.Mlfb)))
                            continue;

                        CreateAndAddPenBlocksToModule(module, loadGroup400V, solutionGraph);

                        module["AddPenBlock"] = bool.TrueString;
                        devicesHaveChanged = true;
                    }
                }
            }
        }

        // The device subgraph is only rebuilt when a pen block was added or removed.
        if (devicesHaveChanged)
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);

        FactLocator.Insert(new RulePassedFact<AddPenBlockAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        // Without load-group facts, Then would have nothing to work on, so the rule does not fire.
        if (!FactLocator.Resolve<ILoadGroupsEt200SFact>(this).Any())
            return false;

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
