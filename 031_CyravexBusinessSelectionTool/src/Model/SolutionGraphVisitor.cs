/*
 * Walks a solution graph depth first from its solution node and calls an overridable hook for each
 * element it reaches, so subclasses can act on just the element types they need. Visit stores the
 * graph in Graph before the walk, and every child lookup uses that stored graph. At the solution
 * level the order is networks, article containers, configuration option containers, projects, and
 * then devices placed directly under the solution. Each project visits its subprojects before its
 * own devices, and each device visits its unplugged articles before its article containers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;


namespace Cyravex.Business.SelectionTool.Model
{
    public class SolutionGraphVisitor
    {
        protected ISolutionGraph Graph { get; private set; }

        /// <summary>
        /// Reusing one visitor on another graph replaces Graph, which every later lookup reads.
        /// </summary>
        public void Visit(ISolutionGraph graph)
        {
            Graph = graph;
            VisitSolution(graph.GetSolution());
        }

        /// <summary>
        /// Empty hooks like this one do nothing unless overridden.
        /// </summary>
        protected virtual void VisitAccessory(Accessory accessory)
        {

        }

        /// <summary>
        /// Only one of the rack, module and accessory hooks runs, checked in that order. The walk
        /// then recurses into the article's direct sub-articles and afterwards its network
        /// interfaces, so nested articles are visited before this article's interfaces.
        /// </summary>
        protected virtual void VisitArticle(Article article)
        {
            Rack rack = article as Rack;
            Module module = article as Module;
            Accessory accessory = article as Accessory;

            if (null != (rack))
            {
                VisitRack(rack);
            }
            else if (null != (module))
            {
                VisitModule(module);
            }
            else if (null != (accessory))
            {
                VisitAccessory(accessory);
            }

            var embeddedArticles = article.GetSubArticlesDirect<Article>(Graph);

            VisitArticles(embeddedArticles);

            List<NetworkInterface> networkInterfaces = article.GetNetworkInterfaces(Graph).ToList();

            VisitNetworkInterfaces(networkInterfaces);
        }

        protected virtual void VisitArticleContainer(ArticleContainer articleContainer)
        {
            var articles = Graph.GetArticles<Article>(articleContainer);

            VisitArticles(articles);
        }

        protected virtual void VisitArticleContainers(IEnumerable<ArticleContainer> articleContainers)
        {
            foreach (ArticleContainer articleContainer in articleContainers)
            {
                VisitArticleContainer(articleContainer);
            }
        }

        protected virtual void VisitConfigurationOptionContainers(IEnumerable<ConfigurationOptionContainer> configurationOptionContainers)
        {
            foreach (ConfigurationOptionContainer configurationOptionContainer in configurationOptionContainers)
            {
                VisitConfigurationOptionContainer(configurationOptionContainer);
            }
        }

        protected virtual void VisitConfigurationOptionContainer(ConfigurationOptionContainer configurationOptionContainer)
        {
            var configurationOptions = ConfigurationOptionHelper.GetConfigurationOptions(Graph);

            foreach (ConfigurationOption configurationOption in configurationOptions)
            {
                VisitConfigurationOption(configurationOption);
            }
        }

        protected virtual void VisitConfigurationOption(ConfigurationOption configurationOption)
        {

        }

        protected virtual void VisitArticles(IEnumerable<Article> articles)
        {
            foreach (Article article in articles)
            {
                VisitArticle(article);
            }
        }

        /// <summary>
        /// Visits the device's unplugged articles first, then the ArticleContainer nodes directly
        /// beneath it, whose articles are visited in turn.
        /// </summary>
        protected virtual void VisitDevice(Device device)
        {
            var articles = device.GetArticlesUnpluggedWithOrderOnly<Article>(Graph, true).ToList();

            VisitArticles(articles);

            var articleContainers = Graph.GetDirectChildren<ArticleContainer>(device).ToList();

            VisitArticleContainers(articleContainers);
        }

        protected virtual void VisitDevices(IEnumerable<Device> devices)
        {
            foreach (Device device in devices)
            {
                VisitDevice(device);
            }
        }

        protected virtual void VisitModule(Module module)
        {
            module.GetSubArticlesDirect<Article>(Graph);
        }

        protected virtual void VisitNetwork(Network.Network network)
        {

        }

        protected virtual void VisitNetworkInterface(NetworkInterface networkInterface)
        {

        }

        protected virtual void VisitNetworkInterfaces(IEnumerable<NetworkInterface> networkInterfaces)
        {
            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                VisitNetworkInterface(networkInterface);
            }
        }

        protected virtual void VisitNetworks(IEnumerable<Network.Network> networks)
        {
            foreach (Network.Network network in networks)
            {
                VisitNetwork(network);
            }
        }

        /// <summary>
        /// Recurses into subprojects before the project's direct devices, so devices of nested
        /// projects are visited first.
        /// </summary>
        protected virtual void VisitProject(Project project)
        {
            var projects = Graph.GetProjects(project);

            VisitProjects(projects);

            var devices = Graph.GetDirectDevices(project);

            VisitDevices(devices);
        }

        protected virtual void VisitProjects(IEnumerable<Project> projects)
        {
            foreach (Project project in projects)
            {
                VisitProject(project);
            }
        }

        protected virtual void VisitRack(Rack rack)
        {

        }

        /// <summary>
        /// A graph without a solution node ends the walk at once.
        /// </summary>
        protected virtual void VisitSolution(Solution solution)
        {
            if (null == (solution))
            {
                return;
            }

            var networks = solution.GetNetworks(Graph);

            VisitNetworks(networks);

            var articleContainers = Graph.GetArticleContainers(solution);

            VisitArticleContainers(articleContainers);

            var configurationOptionContainers = Graph.GetConfigurationOptionContainers(solution);

            VisitConfigurationOptionContainers(configurationOptionContainers);

            var projects = Graph.GetProjects(solution);

            VisitProjects(projects);

            var devices = Graph.GetDirectChildren<Device>(solution);

            VisitDevices(devices);
        }
    }
}
