/*
 * Represents one row of the article summary: an MLFB together with the articles of one device that
 * carry it. ArticleCount adds up the proposed order quantities of those articles. ArticleText is
 * computed on each read through the meta infos' GetArticleText delegate, using the current
 * culture. RefreshByCulturChanged raises notifications for all three displayed values so that
 * bindings read them again. After Reset the row shows a count of 0 and no text.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
  public class ArticleSummaryItemViewModel : ViewModelBase
  {
    private string _articleMlfb;
    private ArticleSelectorModel _articleSelectorModel;
    private IEnumerable<Article> _articles;
    private Device _device;

    public ArticleSummaryItemViewModel(ArticleSelectorModel articleSelectorModel, string mlfb,
      IEnumerable<Article> articles, Device device)
    {
      _articleSelectorModel = articleSelectorModel;
      _articles = articles;
      _device = device;
      // Set through the property so that the MLFB change is announced.
      ArticleMlfb = mlfb;
    }

    #region Properties

    /// <summary>
    /// Anzahl der Artikel in der Artikelzusammenfassung
    /// </summary>
    public int ArticleCount
    {
      get
      {
        // Counts quantities, not entries: two articles with proposed quantities 3 and 2 give 5,
        // while null or no articles give 0.
        return _articles == null || !_articles.Any()
          ? 0
          : _articles.Sum(article => article.ProposedOrderQuantity);
      }
    }

    /// <summary>
    /// Mlfb des Artikels in der Artikelzusammenfassung
    /// </summary>
    public string ArticleMlfb
    {
      get { return _articleMlfb; }
      set
      {
        _articleMlfb = value;
        RaisePropertyChanged("ArticleMlfb");
      }
    }

    public string ArticleText
    {
      get
      {
        // Gives null once Reset has cleared the model or when there is no MLFB, and does not call
        // the delegate in that case.
        if (string.IsNullOrEmpty(ArticleMlfb) || _articleSelectorModel == null)
          return null;

        return _articleSelectorModel.MetaInfos.GetArticleText.Invoke(ArticleMlfb,
          _articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture, _device);
      }
    }

    #endregion Properties

    /// <summary>
    /// Aktualisiert den Text des Artikels bei einer Sprachänderung
    /// </summary>
    public void RefreshByCulturChanged()
    {
      RaisePropertyChanged("ArticleCount");
      RaisePropertyChanged("ArticleMlfb");
      RaisePropertyChanged("ArticleText");
    }

    /// <summary>
    /// Setzt die ViewModel-Datenfelder zurück
    /// </summary>
    public override void Reset()
    {
      _articleSelectorModel = null;
      _articleMlfb = null;
      _articles = null;
      _device = null;
    }
  }
}
