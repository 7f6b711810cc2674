/*
 * Adapts a plugin article container data provider so that callers can pass a model
 * ArticleContainer. Each request wraps the container in a read-only accessor and asks the provider
 * for its text in the given culture.
 */
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;

// This class is used to wrapper a plugin article container data provider from script land.

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginArticleContainerDataProviderWrapper
{
    private readonly PluginArticleContainerDataProvider _provider;

    public PluginArticleContainerDataProviderWrapper(PluginArticleContainerDataProvider provider)
    {
        _provider = provider;
    }

    public string GetArticleContainerText(ArticleContainer articleContainer, CultureInfo culture)
    {
        // The accessor services are resolved from the service locator on every call instead of
        // being held.
        var accessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
        var accessor = new ReadOnlyArticleContainerAccessor(accessorServices, articleContainer);

        return _provider.GetText(accessor, culture);
    }
}
