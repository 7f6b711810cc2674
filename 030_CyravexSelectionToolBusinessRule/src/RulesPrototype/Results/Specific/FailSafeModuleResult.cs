/*
 * Reports a device together with the fail-safe modules a rule found on it.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class FailSafeModuleResult : BaseResult
    {
        public IEnumerable<IModule> Modules { get; }

        public FailSafeModuleResult(IBusinessObject associatedObject,IEnumerable<IModule> modules ):base(associatedObject) 
        {
            // The sequence reference is stored as given and not materialised, so a lazy query is
            // evaluated again on each enumeration.
            Modules = modules;
        }
    }
}
