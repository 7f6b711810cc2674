/*
 * Adds an informational violation when an energy-meter module sits directly after an interface
 * module. For the device in the selected graph, the energy-meter modules in its racks are
 * collected. Each one's incoming slot is followed to the predecessor slot and to the module
 * plugged there. The first meter whose predecessor is in the Interfacemodule article group is
 * reported and checking stops, so each device gets at most one violation.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;
using Cyravex.SelectionTool.Business.Calculation;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseAiEnergyAfterInterfaceModuleRule : BaseDeviceRule
{
    private readonly string _deviceType;

    protected BaseAiEnergyAfterInterfaceModuleRule(string deviceType)
    {
        _deviceType = deviceType;
        RuleType = "Info";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var aiEnergyMeters = device.GetPluggedModulesInRacksByArticleGroups(["EnergyMeter"], deviceGraph, ProductService, false).ToList();
        CheckAiEnergyMeters(aiEnergyMeters, deviceGraph);
    }

    private void CheckAiEnergyMeters(IEnumerable<Module> aiEnergyMeters, ISolutionGraph deviceGraph)
    {
        foreach (var aiEnergyMeter in aiEnergyMeters)
        {
            // A meter with no incoming slot, no predecessor slot or no plugged predecessor module
            // is skipped rather than reported.
            var slotIncoming = aiEnergyMeter.GetSlotIncoming(deviceGraph);
            if (null == slotIncoming)
            {
                continue;
            }
            var predecessorSlot = slotIncoming.GetPredecessorSlot(deviceGraph);
            if (null == predecessorSlot)
            {
                continue;
            }

            var predecessorModule = predecessorSlot.PluggedModule(deviceGraph);
            if (null == predecessorModule)
            {
                continue;
            }

            if (ProductService.IsMemberOfArticleGroup(predecessorModule.Mlfb, "Interfacemodule"))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(aiEnergyMeter, this)
                {
                    InvolvedObjects = [aiEnergyMeter]
                });
                // Returning after the first match limits the report to one energy meter per
                // device.
                return;
            }
        }
    }

    /// <summary>
    /// Both the base condition and IterateDevices must hold, and IterateDevices is given a filter
    /// on the configured device type id.
    /// </summary>
    public override bool When()
    {
        return base.When() && IterateDevices(d => _deviceType == d.DeviceTypeId);
    }
}
