/*
 * Adapts a plugin article data provider to the application's DataSource and lookup calls. Texts,
 * maker info and graphics are first requested from the provider by mlfb alone, and only when that
 * returns null is the provider asked again with the matching articles found in the solution graph.
 * Every provider call is wrapped so that an exception is logged as a warning and turned into an
 * empty result: null, an empty sequence, or, for GetName, the article's mlfb. Graphics come back
 * as tuples of id, image type name, and either a file path or the provider's object as it is.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.IO;

// This class is used to wrapper a plugin article data provider from script land.

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

public class PluginArticleDataProviderWrapper : DataSource
{
    /// <summary>
    /// Culture used for graphics lookups. Text lookups take their culture as a parameter, and
    /// GetName uses CultureInfo.CurrentCulture.
    /// </summary>
    private readonly CultureInfo _currentCulture;
    private readonly PluginArticleDataProvider _provider;

    public PluginArticleDataProviderWrapper(PluginArticleDataProvider provider, CultureInfo currentCulture)
    {
        _provider = provider;
        _currentCulture = currentCulture;
    }

    private IEnumerable<IReadOnlyArticle> GetArticlesInGraph(string mlfb)
    {
        var graph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
        var graphServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

        // Order deltas are excluded. The query is deferred, so the graph is read only when the
        // provider enumerates the result.
        return graph.GetIdentifiables<Article>().Where(art => art.Mlfb == mlfb && art is not OrderDelta)
            .Select(art => new ReadOnlyArticleAccessor(graphServices, art));
    }

    public string? GetArticleText(string mlfb, CultureInfo culture)
    {
        try
        {
            // The mlfb-only overload is tried first, and a non-null text, even an empty one, is
            // returned without reading the graph.
            string? text = _provider.GetArticleText(mlfb, culture);
            if (text != null)
            {
                return text;
            }
            var articles = GetArticlesInGraph(mlfb);
            return _provider.GetArticleText(mlfb, culture, articles);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception in GetArticleText()");
            return null;
        }
    }

    public string? GetArticleTextShort(string mlfb, CultureInfo culture)
    {
        try
        {
            string? text = _provider.GetArticleTextShort(mlfb, culture);
            if (text != null)
            {
                return text;
            }
            var articles = GetArticlesInGraph(mlfb);
            return _provider.GetArticleTextShort(mlfb, culture, articles);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception in GetArticleTextShort()");
            return null;
        }
    }

    public string? GetArticleUrl(string mlfb)
    {
        try
        {
            return _provider.GetUrl(mlfb);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception in GetUrl()");
            return null;
        }
    }

    public override IEnumerable<Tuple<string, string, object>> GetGraphics(string id, ImageTypes imageType)
    {
        // Graphics are located relative to the plugin's root folder. When no root path is found
        // for the provider's type, the sequence ends empty.
        string rootPath = PluginPaths.RootPath;
        string? pluginRootPath = PluginPaths.GetPluginRootPath(this._provider.GetType());
        if (pluginRootPath == null)
        {
            yield break;
        }

        // Image paths are built from this path, so the file paths yielded below are relative to
        // PluginPaths.RootPath.
        string pluginRelativePath = PathHelper.GetRelativePath(rootPath, pluginRootPath);

        if (imageType == ImageTypes.Article)
        {
            object? graphic;
            // The result is stored in a variable and yielded after the try block, because C# does
            // not allow yield return inside a try block that has a catch clause.
            try
            {
                graphic =
                    _provider.GetArticleGraphic(id, _currentCulture) ??
                    _provider.GetArticleGraphic(id, _currentCulture, GetArticlesInGraph(id));
            }
            catch (Exception exception)
            {
                GLog.Warning(this, exception, "Exception in GetArticleGraphic()");
                yield break;
            }
            if (graphic == null)
            {
                yield break;
            }
            // A string is treated as an image path relative to the plugin folder. An empty string
            // yields nothing and logs nothing.
            if (graphic is string text)
            {
                if (!String.IsNullOrEmpty(text))
                {
                    // Leading and trailing backslashes are trimmed so that Path.Combine appends
                    // the path instead of treating a leading backslash as rooted. For example,
                    // \img\a.png with plugin path Plugins\X becomes Plugins\X\img\a.png.
                    string relativeImagePath = text.Trim('\\');
                    string imagePath = Path.Combine(pluginRelativePath, relativeImagePath);
                    // A missing file is logged as a warning and produces no tuple.
                    if (File.Exists(imagePath))
                    {
                        yield return Tuple.Create(id,
                            ImageTypes.Article.ToString(),
                            (object)imagePath);
                    }
                    else
                    {
                        GLog.Warning("Graphic '" + relativeImagePath + "' does not exist", this);
                    }
                }
            }
            else
            {
                // Any graphic that is not a string is handed on unchanged as the tuple's third
                // item.
                yield return Tuple.Create(id,
                    ImageTypes.Article.ToString(),
                    graphic);
            }
        }

        // The thumbnail branch repeats the article steps, using the thumbnail lookups and image
        // type.
        if (imageType == ImageTypes.Thumbnail)
        {
            object? graphic;
            try
            {
                graphic =
                    _provider.GetArticleThumbnailGraphic(id, _currentCulture) ??
                    _provider.GetArticleThumbnailGraphic(id, _currentCulture, GetArticlesInGraph(id));
            }
            catch (Exception exception)
            {
                GLog.Warning(this, exception, "Exception in GetArticleThumbnailGraphic()");
                yield break;
            }
            if (graphic == null)
            {
                yield break;
            }
            if (graphic is string text)
            {
                if (!String.IsNullOrEmpty(text))
                {
                    string relativeImagePath = text.Trim('\\');
                    var imagePath = Path.Combine(pluginRelativePath, relativeImagePath);
                    if (File.Exists(imagePath))
                    {
                        yield return Tuple.Create(id,
                            ImageTypes.Thumbnail.ToString(),
                            (object)imagePath);
                    }
                    else
                    {
                        GLog.Warning(this, "Graphic '" + relativeImagePath + "' does not exist");
                    }
                }
            }
            else
            {
                yield return Tuple.Create(id,
                    ImageTypes.Thumbnail.ToString(),
                    graphic);
            }
        }
    }

    public MakerInfo? GetMakerInfo(string mlfb)
    {
        try
        {
            var info = _provider.GetMakerInfo(mlfb);
            if (info != null)
            {
                return info;
            }

            var articles = GetArticlesInGraph(mlfb);
            return _provider.GetMakerInfo(mlfb, articles);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception while getting maker info");
            return null;
        }
    }

    public MakerInfo? GetMakerInfo(Article article)
    {
        try
        {
            // Unlike the mlfb overload, this one asks the provider once, passing only the given
            // article, with no mlfb-only attempt first.
            var info = _provider.GetMakerInfo(article.Mlfb, new[] { CreateReadonly(article) });
            return info;
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception while getting maker info");
            return null;
        }
    }

    public string? GetName(Article article)
    {
        try
        {
            var readOnlyArticles = new[]
            {
                CreateReadonly(article)
            };

            return _provider.GetArticleText(article.Mlfb, CultureInfo.CurrentCulture, readOnlyArticles);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception while getting article name");
            // On failure the mlfb stands in as the name, but a null from the provider is still
            // returned as null.
            return article.Mlfb;
        }
    }

    public IEnumerable<NetworkInfo> GetNetworkInfos(string mlfb)
    {
        // A new Article is created from the mlfb instead of being looked up in the graph.
        var readOnlyArticle = new ReadOnlyArticleAccessor(ServiceLocator.Current.GetInstance<IGraphAccessorServices>(), new Article(mlfb));
        try
        {
            return _provider.GetNetworkInfos(readOnlyArticle);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception in GetNetworkInfos()");
            return [];
        }
    }

    public string? GetSiemensMallAvailabilityText(string mlfb, CultureInfo culture)
    {
        try
        {
            return _provider.GetSiemensMallAvailabilityText(mlfb, culture);
        }
        catch (Exception exception)
        {
            GLog.Warning(this, exception, "Exception in GetSiemensMallAvailabilityText()");
            return null;
        }
    }

    /// <summary>
    /// Resolves the accessor services from the service locator on each call.
    /// </summary>
    private static IReadOnlyArticle CreateReadonly(Article article)
    {
        var accessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();
        return new ReadOnlyArticleAccessor(accessorServices, article);
    }
}
