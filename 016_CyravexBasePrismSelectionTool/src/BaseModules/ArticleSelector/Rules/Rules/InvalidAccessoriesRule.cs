/*
 * Flags each accessory of a device whose MLFB is not in the device's catalog, yielding one
 * InvalidAccessoryResult per flagged accessory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Results;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Rules.Rules
{
    internal class InvalidAccessoriesRule : IRule<IArticleSelectorDevice>
    {
        public IEnumerable<IResult> Execute(IArticleSelectorDevice input)
        {
           // Builds the allowed MLFBs into a set once per device, so each accessory check is a
           // single lookup.
           var allowed = input.GetAvailableMlfbs().ToHashSet();
            // Accessories belonging to the "IpcSoftwarePackages" device type are skipped and never
            // reported, whatever their MLFB.
            return input.Accessories
                .Where(a => !a.IsMemberOfDeviceType("IpcSoftwarePackages"))
                .Where(a => !allowed.Contains(a.Mlfb))
                .Select(a => new InvalidAccessoryResult(input, a));
        }
    }
}
