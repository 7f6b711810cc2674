/*
 * Yields an error for each power-bus incompatibility on a device whose carrier module runs in a
 * mode that uses the power bus. Power-bus results are indexed by device. Each qualifying
 * carrier-mode result then looks up its device's incompatibilities and emits one message per
 * result, with the slot position as parameter.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

using static Cyravex.Business.SelectionTool.Model.DeviceProperties.Values;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Results.Specific;

internal class TerminalBlockPowerBusIncompatibleInvestigator : IInvestigator
{
    private const string TextId = "ET200_SP_HA.TerminalBlockPowerBusIncompatible";

    private static string Id => TextId;

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        var et200SpHaDevices = results.In<IEt200SpHaDevice>();

        var carrierModuleModeResults =
            et200SpHaDevices.Of<CarrierModuleModeResult>()
                .Where(result => CarrierModuleMode.ModesWithPowerbus.Any(mode => mode == result.CarrierModuleMode));

        var powerBusIncompatibleResults = et200SpHaDevices.Of<PowerBusIncompatibleResult>();

        // Because the method is an iterator, this runs only when enumeration starts. Devices
        // without incompatible results get no key, so they produce no messages.
        var terminalBlockIncompatibleResultsByAssociatedObject = powerBusIncompatibleResults
            .GroupBy(r => r.AssociatedObject)
            .ToDictionary(g => g.Key, g => g);

        foreach (var carrierModuleModeResult in carrierModuleModeResults)
        {
            if (terminalBlockIncompatibleResultsByAssociatedObject.TryGetValue(
                    carrierModuleModeResult.AssociatedObject,
                    out var incompatibleResults))
            {
                foreach (var incompatibleResult in incompatibleResults)
                {
                    yield return new Message(
                        Id, TextId, incompatibleResult.AssociatedObject, MessageType.Error,
                        [incompatibleResult.SlotPosition], OldRuleId
                    );
                }
            }
        }
    }

    public string OldRuleId => null;
}
