 /*
  * Takes three kinds of plugin provider wrappers, for articles, article containers and network
  * graphics, through Add overloads chosen by the element type.
  */
 using System.Collections.Generic;
using Cyravex.Plugin;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public interface IPluginProductServiceDataSource
    {
        void Add(IEnumerable<PluginArticleDataProviderWrapper> articleDataProviders);
        void Add(IEnumerable<PluginArticleContainerDataProviderWrapper> articleContainerDataProviders);
        void Add(IEnumerable<PluginNetworkGraphicsProviderWrapper> networkGraphicsProviders);
    }
}
