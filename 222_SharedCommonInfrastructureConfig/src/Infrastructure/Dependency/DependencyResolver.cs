using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Dependency
{
    /// <summary>
    /// Works out an evaluation order for options, so that each option comes after every option its
    /// conditions, choices or extensions read.
    /// </summary>
    internal class DependencyResolver
    {
        private readonly ConfigEngineDataDef _def;
        /// <summary>
        /// A resolver fills _roots and _all only once, and calling ResolveEvaluationOrder again
        /// adds duplicate roots.
        /// </summary>
        private readonly IList<OptionDep> _roots = new List<OptionDep>();
        private readonly IDictionary<string, OptionDep> _all = new Dictionary<string, OptionDep>();

        public DependencyResolver(ConfigEngineDataDef def)
        {
            _def = def;
        }

        public IList<OptionDef> ResolveEvaluationOrder()
        {
            //First build the graph
            BuildGraph();

            //Traverse this graph and build a topological list
            var order = TopologicalSort();

            //Then create the evaluation order from the topological list
            return order.Select(x => x.Def).ToList();
        }

        /// <summary>
        /// This method executes a topological sort based on depth first search of this Graph
        /// </summary>
        /// <returns>List of OptionDeps in reverse topological order</returns>
        public List<OptionDep> TopologicalSort()
        {
            var result = new List<OptionDep>();
            // A new seen list and a new pending list are used for each sort.
            TopologicalSort(_roots, result, new List<OptionDep>(), new List<OptionDep>());
            return result;
        }

        /// <summary>
        /// This function executes a recursive post order DFS (Depth first search). It starts at the root and then goes 'to the end of each leaf' and execute the graphs again
        /// from this leaf. As the reverse order is saved once an end is reached a reverse topological order list will be created.
        /// </summary>
        /// <param name="graph">Input graph from which the algorithm will start the search</param>
        /// <param name="result">Topological order list of option IDs</param>
        /// <param name="seen">Option IDs which are already used in the list</param>
        /// <param name="pending">List of cyclic dependceny. If a ID a ID which is already under investigation is encountered a cyclic dependncy is found. This should not be possible in version 17.0</param>
        private void TopologicalSort(
            IList<OptionDep> graph,
            IList<OptionDep> result,
            IList<OptionDep> seen,
            IList<OptionDep> pending)
        {
            foreach (var node in graph)
            {
                // Nodes already finished are skipped, so a node shared by several parents appears
                // only once.
                if (seen.Contains(node))
                {
                    continue;
                }

                if (!pending.Contains(node))
                {
                    pending.Add(node);
                }
                else
                {
                    // Reaching a node that is still pending means there is a back edge, which is a
                    // cycle such as A→B→A.
                    throw new DefinitionException("Cyclic dependency found on option " + node.Id);
                }

                TopologicalSort(node.Depends, result, seen, pending);

                if (pending.Contains(node))
                {
                    pending.Remove(node);
                }

                // Marking a node as seen only after its dependencies are done is what keeps the
                // order post-order.
                seen.Add(node);

                result.Add(node);
            }
        }

        /// <summary>
        /// This function builds the graph structure of the Config definition. As seen in 17.0 the ordering of the evaulation is NOT dependent on the ordering of the options within the config def !!!
        /// The graph structure is also NOT needed for the ordernumber data!
        /// </summary>
        private void BuildGraph()
        {
            BuildGraphOrderNumber(_def.PrimaryOrderNumber);

            foreach (var additionalOrderNumber in _def.AdditionalOrderNumbers)
            {
                BuildGraphOrderNumber(additionalOrderNumber);
            }

            // Roots have to be found after every order number has been added, since edges can
            // point across order numbers.
            FindRootElements();
        }

        /// <summary>
        /// Find all roots of the graph structure. Roots are defined as all nodes which have NO input. At the beginning the roots are resolved by having NO dependencies added 
        /// but at the end the roots are resolved by having no dependencies on the other way round
        /// </summary>
        private void FindRootElements()
        {
            // A root is a node that no other option depends on. Starting the DFS there and
            // following Depends still reaches every node that is not part of a cycle.
            ISet<string> candidates = new HashSet<string>(_all.Keys);
            foreach (var option in _all.Values)
            {
                foreach (var dependency in option.Depends)
                {
                    candidates.Remove(dependency.Id);
                }
            }

            // If every node lies on a cycle there are no roots, so the sort returns an empty list
            // instead of throwing.
            foreach (var candidate in candidates)
            {
                _roots.Add(GetOption(candidate));
            }
        }

        /// <summary>
        /// Builds the needed graph for one Ordernumber. Every dependency is substraced form the ConfigDef and added to the graph
        /// </summary>
        /// <param name="orderNumber">Input ordernumber - for primary orderNumber as well as for additional ordernumbers</param>
        private void BuildGraphOrderNumber(OrderNumberDef orderNumber)
        {
            foreach (var option in orderNumber.Options)
            {
                // Each top-level option starts with an empty list of predecessors.
                BuildGraphOption(option, new List<string>());
            }
        }

        /// <summary>
        /// Build Graph structure of one order ordernumber, by treating the sub-options as direct successors
        /// </summary>
        /// <param name="optionDef">Option to be included in the graph structure</param>
        /// <param name="deps">The direct predecessor of the input option</param>
        private void BuildGraphOption(OptionDef optionDef, List<string> deps)
        {
            // A node may already exist from an earlier dependency reference, and its Def is filled
            // in here. Ids that are only referenced keep a null Def.
            var option = GetOption(optionDef.Id);
            option.Def = optionDef;

            deps.AddRange(FindDependencies(optionDef.Conditions));
            deps.AddRange(FindDependencies(optionDef));

            // Distinct avoids duplicate edges when the same option is referenced more than once.
            foreach (var dep in deps.Distinct())
            {
                var other = GetOption(dep);
                option.Depends.Add(other);
            }

            //Build additional graph structures for the sub-options with this option as predecessor
            foreach (var subOption in optionDef.SubOptions)
            {
                // A sub-option always depends on its parent, so the parent is evaluated first.
                BuildGraphOption(subOption, new List<string> { optionDef.Id });
            }

        }

        /// <summary>
        /// Get the graph structure for a given ID. If this structure does not yet exist it will be generated new
        /// </summary>
        /// <param name="id">ID of the Option of the structure</param>
        /// <returns>The graph structure/note which fullfils the input ID</returns>
        private OptionDep GetOption(string id)
        {
            if (_all.ContainsKey(id))
            {
                return _all[id];
            }

            var option = new OptionDep(id);
            _all[id] = option;
            return option;
        }

        /// <summary>
        /// This function find all direct dependencies from a given option definition. This can either be directly through the conditions of an option or through the conditions of its choices or of the extensions
        /// </summary>
        /// <param name="optionDef">OptionDef for which the direct dependencies should be resolved</param>
        /// <returns>All direct dependencies</returns>
        private IEnumerable<string> FindDependencies(OptionDef optionDef)
        {
            foreach (var choice in optionDef.Choices)
            {
                foreach (var dep in FindDependencies(choice.Conditions))
                {
                    yield return dep;
                }
            }

            foreach (var extension in optionDef.Extensions)
            {
                var optionIds = extension?.DependsOnOptionIds;
                if (optionIds == null)
                {
                    continue;
                }

                foreach (var optionId in optionIds)
                {
                    yield return optionId;
                }
            }
        }

        /// <summary>
        /// Resolved the direct dependencies of the input conditions
        /// </summary>
        /// <param name="conditions">List of conditions for which the direct dependencies should be resolved</param>
        /// <returns>List of dependencies of the input</returns>
        private IEnumerable<string> FindDependencies(IList<ConditionDef> conditions)
        {
            foreach (var conditionDef in conditions)
            {
                if (conditionDef is ConditionCompareDef conditionCompareDef)
                {
                    switch (conditionCompareDef.Target)
                    {
                        case ConditionTarget.Option:
                            // A comparison with an option is a direct dependency on that option
                            // id.
                            yield return conditionCompareDef.TargetId;
                            break;
                        // A comparison with an order number depends on every option of that order
                        // number, including nested sub-options.
                        case ConditionTarget.OrderNumber:
                            var searchingId = conditionCompareDef.TargetId;
                            OrderNumberDef orderNumberDef = null;
                            if (_def.PrimaryOrderNumber.Id == searchingId)
                            {
                                orderNumberDef = _def.PrimaryOrderNumber;
                            }
                            else
                            {
                                foreach (var additionalOrderNumber in _def.AdditionalOrderNumbers)
                                {
                                    if (additionalOrderNumber.Id == searchingId)
                                    {
                                        orderNumberDef = additionalOrderNumber;
                                        break;
                                    }
                                }
                            }

                            // An order number id that is not known adds no dependency and is
                            // otherwise ignored.
                            if (orderNumberDef == null)
                            {
                                continue;
                            }

                            foreach (var dep in FindOptionIds(orderNumberDef.Options))
                            {
                                yield return dep;
                            }

                            break;
                    }
                }
                else
                {
                    // Conditions that are not comparisons are treated as groups, and their
                    // sub-conditions are searched recursively.
                    foreach (var dep in FindDependencies(conditionDef.SubConditions))
                    {
                        yield return dep;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the dependencies of an orderNumberDef. If an orderNumnberDef is used in the condition definition, the complete ordernumber needs to be evaluated
        /// </summary>
        /// <param name="options">Options of an order number definition</param>
        /// <returns>List of all options of the order number definition and its sub options</returns>
        private IEnumerable<string> FindOptionIds(IList<OptionDef> options)
        {
            foreach (var optionDef in options)
            {
                yield return optionDef.Id;

                foreach (var subOptionId in FindOptionIds(optionDef.SubOptions))
                {
                    yield return subOptionId;
                }
            }
        }
    }

    /// <summary>
    /// This class defines the graph structure of the options in an order number
    /// </summary>
    [DebuggerDisplay("{Id}")]
    internal class OptionDep
    {

        public IList<OptionDep> Depends { get; } = new List<OptionDep>();

        public OptionDep(string id)
        {
            Id = id;
        }

        /// <summary>
        /// ID of the represented OptionDef
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The OptionDef which is represented by the graph structure
        /// </summary>
        public OptionDef Def { get; set; }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as OptionDep;
            return other != null && Id.Equals(other.Id);
        }
    }
}
