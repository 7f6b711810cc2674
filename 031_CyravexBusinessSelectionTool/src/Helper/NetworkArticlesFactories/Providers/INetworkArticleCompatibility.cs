using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Helper.NetworkArticlesFactories.Providers
{
    /// <summary>
    /// Defines a provider that is able to return a list of compatible articles for network articles
    /// </summary>
    public interface INetworkArticleCompatibility {
        /// <summary>
        /// Returns a list of compatible articles 
        /// </summary>
        /// <param name="graph">graph that contains the devices</param>
        /// <param name="networkTypes">type of the network</param>
        /// <param name="includeModulesWithoutInterfaces">if true modules without ports will be returned, e.g. norm plates for SiRacks, Cables for Automation Systems</param>
        /// <returns>A list of compatible articles</returns>
        IEnumerable<Article> GetNetworkCompatibleArticles(ISolutionGraph graph, IEnumerable<string> networkTypes, bool includeModulesWithoutInterfaces = false);
    }
}
