/*
 * For each ET200_M device, adds a cable-cell accessory to every racked module in the
 * DigitalInput326Ex article group that has none yet. When only selects the devices by type, and
 * OnDeviceSelected does all the work and then records a passed fact for this rule, whether or not
 * anything was added.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

public class CableCellForDi326ExAutoRule : BaseDeviceAutoRule
{
    public CableCellForDi326ExAutoRule()
    {
        this.RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var hasChanges = false;
        var solutionGraph = this.FactLocator.ResolveGlobal<ISolutionGraph>();
        if (solutionGraph == null)
        {
            // Accessories are added to the global solution graph, so the rule cannot run without
            // one.
            throw new NullReferenceException(nameof(solutionGraph));
        }

        var device = this.GetDevice(deviceGraph);
        if (device == null)
        {
            throw new RuleException(this, "Device ist null");
        }

        // If there are any 6ES7 326-4BD01-0AB0/D01 modules, there must be a cable
        // cell (6ES7 393-4AA00-0AA0).
        var dInputs = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
            .Where(mod => this.ProductService.IsMemberOfArticleGroup(mod.Mlfb, "DigitalInput326Ex")).ToList();

        foreach (var module in dInputs)
        {
            // A module that already carries any CableCell-group accessory, auto-created or not, is
            // skipped, so a repeated run adds no second cable cell.
            if (!module.GetAccessories(deviceGraph).Any(acc => this.ProductService.IsMemberOfArticleGroup(acc.Mlfb, "CableCell")))
            {
                var accessory = SolutionFactory.CreateAccessory("6ES7393-4AA00-0AA0");
                // The marker tells later steps that the rule, not the user, added this accessory.
                accessory.AddProperty("CreatedByAutoRule", bool.TrueString);
                module.Add(accessory, solutionGraph);
                hasChanges = true;
            }
        }

        // replace device only if there were changes
        if (hasChanges)
        {
            // The device subgraph is rebuilt only when at least one module got a new cable cell.
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, this.FactLocator);
        }

        this.FactLocator.Insert(new RulePassedFact <CableCellForDi326ExAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return this.IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
