/*
 * Declares a rule engine over ISolutionGraph: Update and Evaluate return message lists of
 * different message kinds, ExecuteEnforcers returns nothing, and the Updated event carries
 * RuleEngineUpdatedEventArgs.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Base.Services
{
    public interface IRuleEngineService
    {
        IEnumerable<string> PossibleOldRuleIds { get; }
        IMessageList<IMessage> Update(ISolutionGraph graph);
        IMessageList<ICatalogItemMessage> Evaluate(ISolutionGraph graph);
        void ExecuteEnforcers(ISolutionGraph graph);
        event EventHandler<RuleEngineUpdatedEventArgs> Updated;
    }
}
