/*
 * Collects rule providers and rule factories and serves their contents to a rules engine and to
 * callers. Providers contribute rule groups that AddToRulesEngine pushes into an engine. Factories
 * contribute rectifiers, which are indexed by message id when the factory is added, and enforcers,
 * investigators, catalog filters and rules, which are gathered from all factories in the order
 * they were added.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.Base.Rules
{
    public class RulesManager : IRulesManager
    {
        private readonly Dictionary<string, List<IRectifier>> _rectifiersDictionary = [];
        private readonly List<IRuleFactory> _ruleFactories = [];
        private readonly List<IRulesGroup> _rulesGroups = [];
        private readonly List<IRulesProvider> _rulesProviders = [];

        private void Add(IEnumerable<IRulesGroup> rulesGroups)
        {
            _rulesGroups.AddRange(rulesGroups);
        }

        public IEnumerable<IRectifier> RectifiersFor(IMessage message)
        {
            // A message id without registered rectifiers gives an empty sequence rather than null.
            if (_rectifiersDictionary.TryGetValue(message.Id, out List<IRectifier> rectifiers))
                return rectifiers;
            return Enumerable.Empty<IRectifier>();
        }

        private void Register(string id, IRectifier rectifier)
        {
            // Registration appends, so several rectifiers for the same message id accumulate in
            // the order they were added.
            if (_rectifiersDictionary.ContainsKey(id))
                _rectifiersDictionary[id].Add(rectifier);
            else
                _rectifiersDictionary.Add(id, [rectifier]);
        }

        public void Add(IRulesProvider provider)
        {
            ArgumentNullException.ThrowIfNull(provider);

            // A provider already in the list is ignored, so its groups are added only once.
            if (_rulesProviders.Contains(provider)) return;
            _rulesProviders.Add(provider);
            Add(provider.GetRulesGroups());
        }

        public void AddToRulesEngine(IRulesEngine rulesEngine)
        {
            // Each call pushes every stored group again, and each group's rules go to the engine
            // before the group itself.
            foreach (var rulesGroup in _rulesGroups)
            {
                foreach (var rule in rulesGroup.Rules)
                    rulesEngine.AddRule(rule);
                rulesEngine.AddGroup(rulesGroup);
            }
        }

        public void Add(IRuleFactory factory)
        {
            // Factories are not checked for duplicates, so adding one twice registers its
            // rectifiers twice.
            _ruleFactories.Add(factory);
            foreach (var rectifier in factory.Rectifiers())
                Register(rectifier.MessageId, rectifier);
        }

        /// <summary>
        /// The query is deferred, so factories added after this call still appear when the result
        /// is enumerated.
        /// </summary>
        public IEnumerable<IEnforcer> Enforcers() => _ruleFactories.SelectMany((IRuleFactory f) => f.Enforcers());
        public IEnumerable<IInvestigator> Investigators() => _ruleFactories.SelectMany((IRuleFactory f) => f.Investigators());
        public IEnumerable<IInvestigatorCatalogFilter> CatalogFilterInvestigators() => _ruleFactories.SelectMany((IRuleFactory f) => f.CatalogFilterInvestigators());
        /// <summary>
        /// The same graph is passed to every factory, and their rules are concatenated in factory
        /// order.
        /// </summary>
        public IEnumerable<Business.SelectionTool.RulePrototype.IRule> Rules(Business.SelectionTool.Model.ISolutionGraph graph) => _ruleFactories.SelectMany((IRuleFactory f) => f.Rules(graph));
    }
}
