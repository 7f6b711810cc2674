/*
 * Runs one evaluation pass over a solution: rules execute in parallel into the shared result list,
 * which is then swapped so the fresh results become readable. After that, either investigators
 * turn those results into messages of type T, or enforcers act on them in priority order. RunRules
 * is the common first step of both Run and ExecuteEnforcers. Failures inside the parallel loops
 * are collected and rethrown together as one AggregateException once every item has run.
 */
using System.Collections.Concurrent;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.ComponentModel;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype;

internal class Engine<T> : IEngine
    where T : IMessageBase
{
    private readonly IEnforcerList _enforcerList;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IInvestigatorList _investigatorList;
    private readonly IMessageList<T> _messageList;
    private readonly Results.IResultList _resultList;
    private readonly IRuleList _ruleList;

    private readonly FeatureMode _featureMode;

    public Engine(Results.IResultList resultList, IRuleList ruleList, IMessageList<T> messageList,
        IInvestigatorList investigatorList, IEnforcerList enforcerList, IFeatureService featureService,
        ISolutionGraph solutionGraph)
    {
            _resultList = resultList;
            _messageList = messageList;
            _ruleList = ruleList;
            _investigatorList = investigatorList;
            _enforcerList = enforcerList;
            _solutionGraph = solutionGraph;
            // The feature mode is read once here, so a mode change only takes effect for engines
            // created afterwards.
            _featureMode = featureService.GetMode(RulePrototypeFeature.Instance);
        }

    public void ExecuteEnforcers(ISolutionGraph graph)
    {
            RunRules();
            foreach (var rulePrototypeEnforcer in _enforcerList.EnforcersToExecute())
        {
                // Enforcers that carry an old rule id run only in UseNewRulesMode; those without
                // one always run, one after another in the ascending priority order given by the
                // enforcer list.
                if (!string.IsNullOrEmpty(rulePrototypeEnforcer.OldRuleId)
                    && _featureMode != RulePrototypeFeature.UseNewRulesMode)
                    continue;
                rulePrototypeEnforcer.Execute(_resultList, graph);
        }
        }

    public void RunRules()
    {
            var parallelExceptions = new ConcurrentQueue<Exception>();
            _resultList.Clear();
            var changed = false;
            ObjectChangedEventHandler dummyHandler = (_, _) => changed = true;

            // Detect any changes while executing our rules, must be run before investigators are executed in case the result is used for message generation
            _solutionGraph.ObjectChanged += dummyHandler;

        // Each rule's failure is caught here so the remaining rules still run.
        Parallel.ForEach(_ruleList.RulesToExecute(), rule =>
        {
            try
            {
                _resultList.AddRange(rule.Execute());
            }
            catch (Exception e)
            {
                parallelExceptions.Enqueue(e);
            }
        });

            _solutionGraph.ObjectChanged -= dummyHandler;

            // The change handler is detached before this throw, and a failed pass ends here
            // without calling Swap.
            if (!parallelExceptions.IsEmpty) throw new AggregateException(parallelExceptions);

            // Swap the result arrays after running so that the new results will be used when investigators are run and become visible in the graph
            _resultList.Swap();
        }

    public void Run()
    {
            RunRules();

            var parallelExceptions = new ConcurrentQueue<Exception>();
        Parallel.ForEach(_investigatorList.InvestigatorsToExecute(), investigator =>
        {
            try
            {
                // Only messages of type T are kept; any other message an investigator returns is
                // dropped.
                foreach (var message in investigator
                             .Investigate(_resultList)
                             .OfType<T>())
                    _messageList.Add(message);
            }
            catch (Exception e)
            {
                parallelExceptions.Enqueue(e);
            }
        });

            if (!parallelExceptions.IsEmpty)
            throw new AggregateException(parallelExceptions);
 
        }
}
