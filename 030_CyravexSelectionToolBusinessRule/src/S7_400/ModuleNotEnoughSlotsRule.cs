using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if each module is pluggable.
/// </summary>
public class ModuleNotEnoughSlotsRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public ModuleNotEnoughSlotsRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // Modules without a SlotCount property are left out, so they are never checked for
        // overlap.
        var plugedModules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => ProductService.GetArticlePropertyValue(mod.Mlfb, "SlotCount").IsNull == false).ToList();
        if(!plugedModules.Any())
            return;
        foreach (var module in plugedModules)
        {
            var slotCount = ProductService.GetArticlePropertyValue(module.Mlfb, "SlotCount").AsInt();
            // Only modules whose slot count is other than one are examined; a module of width one
            // cannot overlap its neighbours.
            if (slotCount != 1)
            {
                List<Slot> plugedSlots = module.GetSlotsIncoming(deviceGraph).OrderBy(sl=>sl.SlotPositionInRack).ToList();
                // If the module already occupies as many slots as it needs, nothing is missing.
                if (plugedSlots.Count() != slotCount)
                {
                    int i = plugedSlots.Count();
                    // The walk starts at the rightmost occupied slot and moves right once for each
                    // slot still missing.
                    var lastPosition = plugedSlots.Max(slo=> slo.SlotPositionInRack);
                    var lastPlacedSlot = plugedSlots.FirstOrDefault(slo=>slo.SlotPositionInRack ==lastPosition);
                    // Example: a module with a slot count of 3 that is plugged into 1 slot checks
                    // the next two successor slots for another module.
                    for (; i < slotCount; i++)
                    {
                        //check if "n+1" module is placed behind
                        var slot = lastPlacedSlot.GetSuccessorSlot(deviceGraph);
                        // At the end of the rack the walk stops without an error.
                        if (slot == null)
                            break;
                            var mod = slot.PluggedModule(deviceGraph);
                        if (null != mod)
                        {
                            // A different module sitting in a slot this module needs means they
                            // overlap; the required slot count goes into the message.
                            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { slotCount } });
                            FactLocator.Retract(device);
                            FactLocator.Retract(deviceGraph);
                            return;
                        }

                        lastPlacedSlot = slot;
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the project is selected.
    /// </summary>
    /// <returns>IsActive (True: WhenStatement and rules will be active, False: OnProjectSelected actions are done)</returns>
    public override bool When()
    {
        if(!base.When()) return false;
        return IterateDevices((d) => "S7_400" == d.DeviceTypeId);
    }
}
