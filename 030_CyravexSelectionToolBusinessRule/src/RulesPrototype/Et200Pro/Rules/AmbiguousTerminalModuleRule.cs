/*
 * Flags an Et200Pro device whose first interface module carries an accessory marked as having an
 * ambiguous cable medium. A device without an interface module produces nothing, and at most one
 * result is yielded per device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Rules
{
    internal sealed class AmbiguousTerminalModuleRule : IRule<IEt200ProDevice>
    {
        public IEnumerable<IResult> Execute(IEt200ProDevice device)
        {
            // Only the first interface module is examined; any further ones are ignored.
            IPluggedModule pluggedInterfaceModule = device.PluggedInterfaceModules.FirstOrDefault();
            if (pluggedInterfaceModule == null)
            {
                yield break;
            }
            // check, whether or not the given terminal module has an ambiguous medium specification
            if (pluggedInterfaceModule.Accessories().Select(a => a.GetArticlePropertyValue("CableMediumMultipleChoice")).Select(p =>
            {
                // A null or unparseable value leaves b false, so such an accessory never counts as
                // ambiguous; bool.TryParse accepts "true" in any letter case.
                bool.TryParse(p, out bool b);
                return b;
            }).Any(isAmbiguous => isAmbiguous))
            {
                yield return new AmbiguousTerminalModuleResult(device);
            }
        }
    }
}
