/*
 * Manages configuration options in a solution graph: one container node linked from the solution,
 * option nodes linked from that container, and ConfigurationOptionAssignment connections from
 * options to articles. The container must exist before options are added or listed, because both
 * look up the single container in the graph. Each new option gets a Sort one past the current
 * maximum, so listing follows insertion order. Assigning and removing articles hand edge work to
 * ConnectionHelper, and an assignment is skipped when a matching connection already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Text;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
    public static class ConfigurationOptionHelper
    {
        /// <summary>
        /// Text keys resolved through the text provider; the option key's text is used as a format
        /// string that receives the option number.
        /// </summary>
        private const string DefaultBaseOptionName = "ConfigurationOptions.BaseOption.DefaultName";
        private const string DefaultBaseName = "ConfigurationOptions.Option.DefaultName";
        private const int NumberOfDefaultOptions = 3;

        public static void AddBaseOptionIfNeeded(ISolutionGraph solutionGraph, ITextProvider<string> textProvider)
        {
            // SingleOrDefault throws if the graph holds more than one base option.
            var baseConfigurationOption = GetConfigurationOptions(solutionGraph).SingleOrDefault(t => t.IsBaseOption);

            if (null != baseConfigurationOption)
            {
                return;
            }

            var baseConfigOption = SolutionFactory.CreateBaseConfigurationOption(textProvider.GetText(DefaultBaseOptionName), string.Empty);
            AddConfigurationOption(solutionGraph, baseConfigOption);
        }

        public static void AddConfigurationOption(ISolutionGraph solutionGraph, ConfigurationOption configurationOption)
        {
            var container = GetConfigurationOptionContainer(solutionGraph);
            // Sort is one past the highest existing Sort, or 1 when there are no options; with
            // sorts 1, 2 and 3 the new option gets 4. Any Sort already set on configurationOption
            // is overwritten.
            var maxSort = GetConfigurationOptions(solutionGraph).Select(co => co.Sort).DefaultIfEmpty(0).Max() + 1;

            configurationOption.Sort = maxSort;

            solutionGraph.AddNode(configurationOption);

            // The edge check keeps the container-to-option link from being doubled when that edge
            // is already there.
            if (!solutionGraph.ExistsEdge(container, configurationOption))
            {
                solutionGraph.AddEdge(new IdentifiableAssociation {Source = container, Target = configurationOption});
            }
        }

        public static void AddConfigurationOptionContainer(ISolutionGraph graph, Solution solution, ConfigurationOptionContainer container)
        {
            graph.AddNode(container);

            if (!graph.ExistsEdge(solution, container))
            {
                graph.AddEdge(new IdentifiableAssociation {Source = solution, Target = container});
            }
        }

        /// <summary>
        ///     When a new project is loaded, there may exist some standard configuration options, which needs to be added. This will only
        ///     add options, when nothing is ever added to the configuration options.
        /// </summary>
        public static void AddDefaultOptionsIfNeeded(
            ConfigurationOptionContainer container,
            ISolutionGraph solutionGraph,
            ITextProvider<string> textProvider)
        {
            // The flag, not the number of options, decides; once it is set, deleting every option
            // does not bring the defaults back.
            if (container.ConfigurationOptionsInitialized)
            {
                return;
            }

            var placeholderName = textProvider.GetText(DefaultBaseName);

            for (int i = 1; i <= NumberOfDefaultOptions; i++)
            {
                // With a text such as "Option {0}", the loop yields Option 1, Option 2 and Option
                // 3, and each gets the next Sort after any existing options.
                var option = SolutionFactory.CreateConfigurationOption(string.Format(placeholderName, i), string.Empty);
                AddConfigurationOption(solutionGraph, option);
            }

            // Set only after all three options were added; an exception partway through leaves the
            // flag false.
            container.ConfigurationOptionsInitialized = true;
        }

        public static void AssignToConfigurationOption(ISolutionGraph solutionGraph, ConfigurationOption configurationOption, Article article)
        {
            // An existing assignment makes this a no-op, so calling it twice for the same pair
            // adds one connection.
            if (IsConnected(solutionGraph, configurationOption, article))
            {
                return;
            }

            var configurationOptionAssignment = new Connection {ConnectionType = "ConfigurationOptionAssignment"};

            // ConnectionHelper.Add throws if the option or the article is not already a node in
            // the graph.
            ConnectionHelper.Add(solutionGraph, configurationOptionAssignment, configurationOption, article);
        }

        public static ConfigurationOptionContainer CreateNewContainerIfNeeded(Solution solution, ISolutionGraph solutionGraph)
        {
            // SingleOrDefault throws when the solution already has more than one container child.
            var container = GetConfigurationOptionContainers(solutionGraph, solution).SingleOrDefault();

            if (null != container)
            {
                return container;
            }

            container = SolutionFactory.CreateConfigurationOptionContainer();
            AddConfigurationOptionContainer(solutionGraph, solution, container);

            return container;
        }

        public static IEnumerable<Article> GetArticlesConnectedToOption(ISolutionGraph graph, ConfigurationOption option)
        {
            // Runs a breadth-first outgoing search from the option and keeps only Article nodes.
            return Search<IGraph, INode, IEdge>.BreathFirst
                .OutgoingNodes(graph, option)
                .OfType<Article>();
        }

        public static ConfigurationOption GetBaseConfigurationOption(ISolutionGraph solutionGraph)
        {
            // Unlike AddBaseOptionIfNeeded, FirstOrDefault does not throw on several base options;
            // it returns the first one by Sort.
            var baseConfigOption = GetConfigurationOptions(solutionGraph)
                .FirstOrDefault(option => option.IsBaseOption);
            if (baseConfigOption == null)
            {
                throw new ArgumentException("Basis configuration option is not set.");
            }

            return baseConfigOption;
        }

        private static ConfigurationOptionContainer GetConfigurationOptionContainer(ISolutionGraph solutionGraph)
        {
            // Single throws when the graph has no container or more than one, so
            // CreateNewContainerIfNeeded or AddConfigurationOptionContainer must run before
            // options are added or listed.
            return solutionGraph.GetIdentifiables<ConfigurationOptionContainer>().Single();
        }

        public static IEnumerable<ConfigurationOptionContainer> GetConfigurationOptionContainers(this ISolutionGraph solutionGraph, Solution solution)
        {
            return solutionGraph.GetDirectChildren<ConfigurationOptionContainer>(solution);
        }

        public static IEnumerable<ConfigurationOption> GetConfigurationOptions(ISolutionGraph solutionGraph)
        {
            ConfigurationOptionContainer configOptionContainer = GetConfigurationOptionContainer(solutionGraph);

            // Ordered by Sort, the value AddConfigurationOption increments from.
            return solutionGraph.GetDirectChildren<ConfigurationOption>(configOptionContainer)
                .OrderBy(option => option.Sort);
        }

        public static IEnumerable<ConfigurationOption> GetConfigurationOptions(ISolutionGraph graph, Article article)
        {
            // Mirrors GetArticlesConnectedToOption by searching the article's incoming nodes and
            // keeping ConfigurationOption nodes.
            return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(graph, article).OfType<ConfigurationOption>();
        }

        public static bool IsConnected(ISolutionGraph solutionGraph, ConfigurationOption configOption, Article article)
        {
            // Reads the article's incoming ConfigurationOptionAssignment connections and matches
            // source and target by Id.
            return ConnectionHelper.GetConnections(solutionGraph, article, true, conn
                        => conn.ConnectionType == "ConfigurationOptionAssignment")
                .Any(conn => conn.Source.Id == configOption.Id && conn.Target.Id == article.Id);
        }

        public static bool IsConnected(ISolutionGraph solutionGraph, IEnumerable<ConfigurationOption> configOptions, Article article)
        {
            return configOptions.Any(configurationOption => IsConnected(solutionGraph, configurationOption, article));
        }

        private static bool IsConnectionToArticle(Article article, Connection connection)
        {
            // Compares the target with article using ==, whereas IsConnected compares Ids.
            return connection.Target as Article == article && connection.ConnectionType == "ConfigurationOptionAssignment";
        }

        public static void RemoveConfigurationOption(ISolutionGraph solutionGraph, ConfigurationOption configurationOption)
        {
            solutionGraph.Remove(configurationOption);
        }

        public static void RemoveFromConfigurationOption(ISolutionGraph solutionGraph, ConfigurationOption configurationOption, Article article)
        {
            // Only edges leaving the option directly are considered; ToArray materialises them
            // before the graph is changed.
            var configAssignments = ConnectionHelper.GetDirectOutgoingConnections(solutionGraph, configurationOption, c => IsConnectionToArticle(article, c));

            ConnectionHelper.Remove(solutionGraph, configAssignments.ToArray());
        }
    }
}
