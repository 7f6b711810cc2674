/*
 * Reports an error when a device has a module with one fixed article number plugged into any slot
 * whose name is not "0". Subclasses call CheckSlotForPowerSupply. It searches the modules in the
 * device's racks and passes the device and the slot that feeds the found module to
 * TriggerViolation. TriggerViolation records a violation naming that slot, then retracts the
 * device and the global solution graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BasePowerSupplyNotAllowedForSelectedSlotRule : PureBaseDeviceRule
{
    public BasePowerSupplyNotAllowedForSelectedSlotRule()
    {
        RuleType = "Error";
    }

    protected void CheckSlotForPowerSupply(Device device)
    {
        // Only the first matching module is used, so a device with several such modules outside
        // slot "0" still gets one violation that names one slot.
        var exposedModule = device
            .GetArticlesPluggedInRacks<Module>(SolutionGraph)
            .Where(module => module.Mlfb == "6ES7505-0RB00-0AB0")
            .FirstOrDefault(module => module.GetSlotIncoming(SolutionGraph).Name != "0");

        var slot = exposedModule?.GetSlotIncoming(SolutionGraph);
        
        if (exposedModule is null)
        {
            return;
        }
        
        TriggerViolation(device, slot, SolutionGraph);
    }

    private void TriggerViolation(Device device, Slot? slot, ISolutionGraph graph)
    {
        ConstraintViolations.Add(
            new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[]
                {
                    slot.Name
                }
            }
        );

        FactLocator.Retract(device);
        FactLocator.Retract(graph);
    }
}
