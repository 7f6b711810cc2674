/*
 * Reports a failure for each ET200SP device that has a Profibus interface module and at least one
 * TmEcc module plugged. Results are first narrowed to those belonging to ET200SP devices, then
 * split into interface-module results and TmEcc results. Each interface-module result whose device
 * also has a non-empty TmEcc result yields one message, with the interface module's Mlfb as its
 * text parameter.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators
{
    [ExcludeFromCodeCoverage]
    internal class NoTmEccWithProfibusImInvestigator : IInvestigator
    {
        private const string Id = @"ET200SP.NoTMEccForDpInterfaceModule";
        private const string TextId = @"ET200SP.NoTMEccForDpInterfaceModule";

        public string OldRuleId => null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            IReadOnlyResultList et200Sp = results.In<IEt200SpDevice>();
            IReadOnlyResultList<ProfibusInterfaceModuleResult> profibusInterfaceModules = et200Sp.Of<ProfibusInterfaceModuleResult>();
            IReadOnlyResultList<TmEccModulesResult> tmEccResults = et200Sp.Of<TmEccModulesResult>();
            // Enumeration is deferred, so the TmEcc search runs only when the caller iterates the
            // messages, once per interface-module result.
            return profibusInterfaceModules
                .Where(pbr => HasTmEccModulePlugged(tmEccResults, pbr.AssociatedObject))
                .Select(pbr => new Message(
                    Id, 
                    TextId,
                    pbr.AssociatedObject, 
                    MessageType.Failure,
                    new object[] { pbr.InterfaceModule.Mlfb })); // TextId parameters
        }

        private static bool HasTmEccModulePlugged(IEnumerable<TmEccModulesResult> tmEccResults, IBusinessObject device)
        {
            // Matching relies on the associated object's Equals; for DeviceBase wrappers this
            // means same runtime type and equal wrapped device. A TmEcc result with an empty
            // module list does not count.
            return tmEccResults.Any(tmEcc => tmEcc.AssociatedObject.Equals(device) && tmEcc.Modules.Any());
        }
    }
}
