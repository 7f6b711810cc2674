/*
 * Builds a fresh engine for each request from the rules manager, sharing the injected result list
 * and feature service across calls. Update runs rules and general investigators, raises Updated
 * and returns the messages. Evaluate runs enforcers and then catalog filter investigators, and
 * ExecuteEnforcers runs rules and enforcers only. The graph argument feeds the rule list and the
 * enforcers, while the injected graph is the one watched for changes during rule runs.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Rules;
using Cyravex.Base.AppComponents.Rules.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Program.Solution.RulePrototype.Service;

internal class RuleEngineService : IRuleEngineService
{
    private readonly IFeatureService _featureService;
    private readonly Results.IResultList _resultList;
    private readonly IRulesManager _rulesManager;
    private readonly ISolutionGraph _solutionGraph;

    public RuleEngineService(Results.IResultList resultList, IFeatureService featureService, IRulesManager rulesManager,
        ISolutionGraph solutionGraph)
    {
            _resultList = resultList;
            _featureService = featureService;
            _rulesManager = rulesManager;
            _solutionGraph = solutionGraph;
        }

    /// <summary>
    /// Recomputed on every read: keeps investigators that implement IInvestigator and returns their
    /// non-empty old rule ids, duplicates included.
    /// </summary>
    public IEnumerable<string> PossibleOldRuleIds =>
        new InvestigatorList(_rulesManager.Investigators()).InvestigatorsToExecute()
            .OfType<IInvestigator>()
            .Select(x => x.OldRuleId)
            .Where(x => !string.IsNullOrEmpty(x))
            .ToList();

    public IMessageList<IMessage> Update(ISolutionGraph graph)
    {
            var solutionGraph = graph;
            var ruleList = new RuleList(_rulesManager, solutionGraph);
            var messageList = new Messages.MessageList<IMessage>();
            var investigatorList = new InvestigatorList(_rulesManager.Investigators());
            var enforcerList = new EnforcerList(_rulesManager);
            var engine = new Engine<IMessage>(_resultList, ruleList, messageList, investigatorList, enforcerList,
                _featureService, _solutionGraph);
            engine.Run();

        // Subscribers get the same message list instance that is returned.
        Updated?.Invoke(this, new RuleEngineUpdatedEventArgs(messageList));

        return messageList;
    }

    public void ExecuteEnforcers(ISolutionGraph graph)
    {
            var solutionGraph = graph;
            var ruleList = new RuleList(_rulesManager, solutionGraph);
            var enforcerList = new EnforcerList(_rulesManager);
            // No message or investigator list is passed; Engine.ExecuteEnforcers reads only the
            // result, rule and enforcer lists.
            var engine = new Engine<IMessageBase>(_resultList, ruleList, null, null, enforcerList, _featureService, _solutionGraph);
        engine.ExecuteEnforcers(graph);
    }

    public IMessageList<ICatalogItemMessage> Evaluate(ISolutionGraph graph)
    {
            var solutionGraph = graph;
            var ruleList = new RuleList(_rulesManager, solutionGraph);
            var messageList = new Messages.MessageList<ICatalogItemMessage>();
            var investigatorList = new InvestigatorList(_rulesManager.CatalogFilterInvestigators());
            var enforcerList = new EnforcerList(_rulesManager);
            var engine = new Engine<ICatalogItemMessage>(_resultList, ruleList, messageList, investigatorList,
                enforcerList, _featureService, _solutionGraph);
        // ExecuteEnforcers already runs the rules, and Run runs them again before the
        // investigators, so the rules execute twice per Evaluate.
        engine.ExecuteEnforcers(graph);
        engine.Run();

        // Unlike Update, no Updated event is raised here.
        return messageList;
    }

    public event EventHandler<RuleEngineUpdatedEventArgs>? Updated;
}
