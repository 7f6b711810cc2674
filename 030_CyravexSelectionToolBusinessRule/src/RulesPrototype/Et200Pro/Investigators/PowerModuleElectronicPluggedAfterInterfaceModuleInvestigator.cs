/*
 * Turns the results of two Et200Pro rules into error messages. For each interface module result,
 * it looks for a power module electronic result on the same device whose module sits in the very
 * next slot. One error, attached to the interface module result's associated object, is yielded
 * for each interface module that has such a neighbour.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Investigators;

internal class PowerModuleElectronicPluggedAfterInterfaceModuleInvestigator : IInvestigator
{
    private const string Id = "Et200Pro.PowerModuleElectronicAfterImRule";
    private const string TextId = "Et200Pro.PowerModuleElectronicAfterImRule";

    public string OldRuleId => null;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        // Power module results are taken from every device here; the associated-object match below
        // narrows them to the interface module's own device.
        var powerModuleResults =
            results.OfType<PowerModuleElectronicIsPluggedInRackResult>().ToList();
        // Interface module results are restricted to Et200Pro devices.
        var interfaceModuleResults = results.In<IEt200ProDevice>().Of<InterfaceModuleIsPluggedInRackResult>().ToList();

        foreach (InterfaceModuleIsPluggedInRackResult interfaceModuleResult in interfaceModuleResults)
        {
            // Example: an interface module in slot 3 and a power module electronic in slot 4 of
            // the same device give 3 == 4 - 1, so an error is raised; a power module in slot 2
            // raises none.
            if (powerModuleResults
                .Where(powerModuleElectronicIsPluggedInRackResult => IsSameDevice(powerModuleElectronicIsPluggedInRackResult, interfaceModuleResult))
                .Any(pm => IsPmeRightNeighborOf(interfaceModuleResult.InterfaceModule, pm.PowerModuleElectronic)))
            {
                yield return new Message(Id, TextId, interfaceModuleResult.AssociatedObject, MessageType.Error);
            }
        }
    }

    /// <summary>
    /// Two results belong together when their associated objects are equal by Equals.
    /// </summary>
    private static bool IsSameDevice(IResult pMResult, IResult iMResult) => pMResult.AssociatedObject.Equals(iMResult.AssociatedObject);

    private static bool IsPmeRightNeighborOf(IPluggedModule interfaceModule, IPluggedModule powerModuleElectronic) =>
        interfaceModule.SlotPositionInRack == powerModuleElectronic.SlotPositionInRack - 1;
}
