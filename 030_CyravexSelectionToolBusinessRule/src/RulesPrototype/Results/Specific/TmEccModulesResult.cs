/*
 * Reports a device together with the TM ECC modules a rule found on it.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class TmEccModulesResult : BaseResult
    {
        public TmEccModulesResult(IBusinessObject device, IEnumerable<IModule> modules) : base(device)
        {
            Modules = modules;
        }

        /// <summary>
        /// Stored as the given sequence reference, so a lazy source is re-enumerated each time it
        /// is read.
        /// </summary>
        public IEnumerable<IModule> Modules { get; }
    }
}
