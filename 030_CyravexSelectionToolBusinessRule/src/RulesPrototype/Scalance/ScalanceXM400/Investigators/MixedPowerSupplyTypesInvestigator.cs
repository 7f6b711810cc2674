/*
 * Produces a hint for each MismatchedModulesResult that the result list returns for XM400 devices.
 * Each message names the device as its main object and lists the device's Switch as also affected.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400.Investigators
{
    internal class MixedPowerSupplyTypesInvestigator : IInvestigator
    {
        private static string Id  => "ScalanceXM400.MixedPowerSupplyTypesRule";

        public string OldRuleId => null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            foreach (var result in results.In<IScalanceXm400Device>().Of<MismatchedModulesResult>())
            {
                // The explicit cast throws InvalidCastException if AssociatedObject is not an
                // IScalanceXm400Device.
                IScalanceXm400Device device = (IScalanceXm400Device)result.AssociatedObject;

                // Passing the Switch in the also-affected list links the message to the switch
                // module as well as to the device.
                var alsoAffectedObjectsDevice = new List<object> { device.Switch };

                yield return new Message(
                    Id,
                    Id,
                    result.AssociatedObject,
                    MessageType.Hint,
                    alsoAffectedObjectsDevice);
            }
        }
    }
}
