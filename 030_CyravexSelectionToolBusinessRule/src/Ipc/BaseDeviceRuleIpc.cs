/*
 * IPC device rules inherit from this base. It adds one condition to the inherited When: at least
 * one passed fact for AllAutoRulesCompletedRule must already have been inserted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Ipc.Auto;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public abstract class BaseDeviceRuleIpc : BaseDeviceRule
    {
        public override bool When() => base.When() &&
            FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any();
    }
}
