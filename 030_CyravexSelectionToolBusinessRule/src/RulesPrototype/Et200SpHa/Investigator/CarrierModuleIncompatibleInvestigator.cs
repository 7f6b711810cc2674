/*
 * Reports an error for each carrier-module-mode result of an ET200SP HA device whose mode is the
 * eight-wide, no-power-bus value and whose device also has an infeed result saying it lacks
 * infeed. Both kinds of result come from the same device-scoped list and are matched through their
 * associated object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Investigator;

internal class CarrierModuleIncompatibleInvestigator : IInvestigator
{
    private const string TextId = "ET200_SP_HA.CarrierModuleIncompatible";

    public static string Id
    {
        get { return TextId; }
    }

    public string OldRuleId { get; }

    public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
    {
        IReadOnlyResultList et200SpHaDevieces = results.In<IEt200SpHaDevice>();
        IReadOnlyResultList<CarrierModuleModeResult> carrierModuleModes = et200SpHaDevieces.Of<CarrierModuleModeResult>();
        IReadOnlyResultList<InfeedResult> infeedResult = et200SpHaDevieces.Of<InfeedResult>();

        // A mode result whose device has no InfeedResult at all yields no message, because
        // NoInfeed needs a matching entry that reports HasInfeed as false.
        return carrierModuleModes.Where(x => x.CarrierModuleMode == "CarrierModuleMode.Only8WideNoPowerBus"
                                             && NoInfeed(infeedResult, x.AssociatedObject))
                                 .Select(x => new Message(Id, TextId, x.AssociatedObject, MessageType.Error, OldRuleId));
    }

    private static bool NoInfeed(IEnumerable<InfeedResult> infeedResults, IBusinessObject device)
    {
        // One matching entry with HasInfeed false is enough, even if another entry for the same
        // device reports infeed.
        return infeedResults.Any(x => x.AssociatedObject.Equals(device) && !x.HasInfeed);
    }
}
