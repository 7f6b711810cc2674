using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using JetBrains.Annotations;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels
{
  /// <summary>
  /// Logic for the properties of a <see cref="Device"/>.
  /// </summary>
  [UsedImplicitly]
  public class PropertiesLogic
  {
    private readonly ISolutionGraph _solutionGraph;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IProductService _productService;
    private readonly ITextProvider<string> _textProvider;

    private const string ArticleTextId = "OtherDeviceConfigurator.Article";

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertiesLogic"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="localeAppComponent">The locale application component.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="textProvider">The text provider.</param>
    public PropertiesLogic(ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, IProductService productService, ITextProvider<string> textProvider)
    {
      _solutionGraph = solutionGraph;
      _localeAppComponent = localeAppComponent;
      _productService = productService;
      _textProvider = textProvider;
    }

    /// <summary>
    /// Gets a new MLFB.
    /// </summary>
    /// <param name="articles">The articles.</param>
    /// <returns></returns>
    public string GetNewMlfb(IReadOnlyCollection<Article> articles)
    {
      // Finds the smallest positive integer, as invariant text, not already used as an MLFB; with
      // "1" and "2" taken it returns "3".
      string newMlfb;
      var counter = 1;

      // ReSharper disable LoopCanBeConvertedToQuery
      do
      {
        newMlfb = counter.ToString(System.Globalization.CultureInfo.InvariantCulture);
        counter++;
      } while (articles.Any(article => article.Mlfb == newMlfb));

      return newMlfb;
    }

    /// <summary>
    /// Gets all articles for given device that is not in article group named PART.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns></returns>
    public IEnumerable<Article> GetArticles(Device device)
    {
      // Articles with this MLFB are excluded from the list shown for the device.
      return device.GetArticlesUnpluggedWithOrderOnly<Article>(_solutionGraph, false).Where(article => article.Mlfb != "TST_0000028");
    }

    /// <summary>
    /// Gets the new article text.
    /// </summary>
    /// <param name="mlfb">The MLFB.</param>
    /// <returns></returns>
    public string GetNewArticleText(string mlfb)
    {
      var culture = _localeAppComponent.CurrentCulture;
      var articleText = _productService.GetArticleText(mlfb, culture, "OtherDevice");
      // When the product service has no text, or only echoes the MLFB, a fallback of the localized
      // article label, an underscore and the MLFB is built.
      return string.IsNullOrEmpty(articleText) || articleText == mlfb
        ? $"{_textProvider.GetText(ArticleTextId)}_{mlfb}"
        : articleText;
    }

    /// <summary>
    /// Articles in the "ForeignProduct" group report their custom maker, or the "Other" text if
    /// none is set; all others get the fixed maker text.
    /// </summary>
    public string GetMaker(string mlfb)
    {
      if (_productService.IsMemberOfArticleGroup(mlfb, "ForeignProduct"))
      {
        var makerName = _productService.GetCustomMaker(mlfb);
        return string.IsNullOrEmpty(makerName) ? _textProvider.GetText("Other") : makerName;
      }

      return _textProvider.GetText("Siemens");
    }

    /// <summary>
    /// Changes the maker.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="makerPropertyValue">The maker property value.</param>
    public void ChangeMaker(Article article, string makerPropertyValue)
    {
      article.SetProperty("Maker", makerPropertyValue);
    }

    /// <summary>
    /// Tries to change the name of the article.
    /// </summary>
    /// <param name="article"></param>
    /// <param name="name"></param>
    /// <returns> True if the name was changed; otherwise, false.</returns>
    public bool TryChangeArticleName(Article article, string name)
    {
      // Null, empty or whitespace-only names, and a name equal to the current one after trimming,
      // are rejected without a change.
      if (string.IsNullOrEmpty(name))
      {
        return false;
      }

      var newName = name.Trim();
      if (string.IsNullOrEmpty(newName))
      {
        return false;
      }

      if (newName == article.Name)
      {
        return false;
      }

      // The name is written through the "ArticleText" property rather than a Name setter.
      article.SetProperty("ArticleText", newName);

      return true;
    }

    /// <summary>
    /// Returns false, leaving the article unchanged, for null, blank or unchanged MLFBs;
    /// surrounding whitespace is trimmed first.
    /// </summary>
    public bool TryChangeMlfb(Article articleToChange, string newMlfb)
    {
      if (string.IsNullOrEmpty(newMlfb))
      {
        return false;
      }

      var newArticleType = newMlfb.Trim();
      if (string.IsNullOrEmpty(newArticleType))
      {
        return false;
      }

      if (articleToChange.Mlfb == newArticleType)
      {
        return false;
      }

      // For an MLFB that is not a known article with no real text, the article keeps its current
      // text before the MLFB changes.
      if (!_productService.IdIsArticle(newArticleType))
      {
        var oldText = _productService.GetArticleText(articleToChange.Mlfb, _localeAppComponent.CurrentCulture, null);
        var newTextFromPlMLFB = _productService.GetArticleText(newArticleType, _localeAppComponent.CurrentCulture, null);
        if (newTextFromPlMLFB == newArticleType || string.IsNullOrEmpty(newTextFromPlMLFB))
        {
          // Notifications are suppressed while the old text is written back, so that write raises
          // no change of its own.
          articleToChange.NotificationEnabled = false;
          articleToChange.SetProperty("ArticleText", oldText);
          articleToChange.NotificationEnabled = true;
        }
      }

      articleToChange.Mlfb = newArticleType;

      return true;
    }
  }
}
