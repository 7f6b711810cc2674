/*
 * Keeps the summary list of the current device's ordered non-network articles, with one item for
 * each MLFB. The constructor subscribes to the model's culture, article-count and current-article
 * events and fills the list at once, and Reset removes those subscriptions. Every article-count
 * change, and every Refresh, throws the list away and rebuilds it. Selection is synchronised in
 * both directions: choosing an item writes its MLFB into the model, and a new current catalog
 * article selects the matching item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Logging;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
  public class ArticleSummaryViewModel : ViewModelBase
  {
    public ArticleSummaryViewModel(ArticleSelectorModel articleSelectorModel)
    {
      _articleSelectorModel = articleSelectorModel;
      _articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged += OnCultureChanged;
      _articleSelectorModel.ArticleCountInIdentifiableChanged += OnArticleCountChanged;
      _articleSelectorModel.CurrentArticleChanged += OnCurrentArticleChanged;
      // Fills the list immediately, because the count event fires only on later changes.
      OnArticleCountChanged(0, 0);
    }

    public bool HideSummary
    {
      // Gives false once Reset has cleared the model.
      get { return _articleSelectorModel != null && _articleSelectorModel.MetaInfos != null && _articleSelectorModel.MetaInfos.HideSummary; }
    }

    /// <summary>
    /// Moduleübergreifende Beschreibung des Artikel-Bereichs
    /// </summary>
    public string ModuleDescription { get; set; }

    /// <summary>
    /// Der in der Artikelzusammenfassung ausgewählte Artikel
    /// </summary>
    public ArticleSummaryItemViewModel SelectedSummaryArticles
    {
      get { return _selectedSummaryArticles; }
      set
      {
        _selectedSummaryArticles = value;
        // A null selection leaves the model's selected MLFB unchanged.
        if (_selectedSummaryArticles != null)
        {
          _articleSelectorModel.SelectedSummaryArticleMlfb = _selectedSummaryArticles.ArticleMlfb;
        }

        RaisePropertyChanged("SelectedSummaryArticles");
      }
    }

    /// <summary>
    /// Die Liste der Artikel in der Artikelzusammenfassung
    /// </summary>
    public ObservableCollection<ArticleSummaryItemViewModel> SummaryArticles
    {
      // Created lazily, so callers never see null.
      get { return _summaryArticles ?? (_summaryArticles = new ObservableCollection<ArticleSummaryItemViewModel>()); }
    }

    /// <summary>Erstellt die Einträge der Artikelzusammenfassung aus einem Velightom.</summary>  
    private void CreateDeviceSummaryItems()
    {
      // Expects a current device, because it is dereferenced without a check.
      Device device = _articleSelectorModel.CurrentDevice;
      var enqmsArticles = device.GetArticlesNonNetworkWithOrderOnly(_articleSelectorModel.MetaInfos.SolutionGraph).ToList();
      if (!enqmsArticles.Any())
        return;
      
      // For example, articles with MLFBs A, A and B produce two items, with A holding two
      // articles.
      var groupsByMlfb = enqmsArticles.GroupBy(article => article.Mlfb);
      foreach (var mlfb in groupsByMlfb)
      {
        Article firstMlfb = mlfb.FirstOrDefault();
        if (null == firstMlfb)
        {
          // Logs and stops, so the groups after this one get no item.
          GLog.Warning("Wrong number of elements", this);
          return;
        }
        ArticleSummaryItemViewModel summaryItem = new ArticleSummaryItemViewModel(_articleSelectorModel, firstMlfb.Mlfb, mlfb.Select(item => (item)), device);
        SummaryArticles.Add(summaryItem);
      }
    }

    private void OnArticleCountChanged(int oldcount, int newcount)
    {
      // Old items are reset before the list is rebuilt, so stale rows never mix with new ones.
      ResetSummaryArticles();
      CreateDeviceSummaryItems();
    }

    private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
    {
      foreach(ArticleSummaryItemViewModel item in this.SummaryArticles)
      {
        item.RefreshByCulturChanged();
      }
    }

    /// <summary>
    /// Auf die Änderung des ausgewählten Artikelkatalogeintrags reagieren
    /// </summary>
    /// <param name="catalogItem">Der ausgewählte Artikelkatalogeintrag</param>
    private void OnCurrentArticleChanged(CatalogItem catalogItem)
    {
      if (null == catalogItem)
        return;

      // Skips the lookup when the selection already matches; an MLFB missing from the list sets
      // the selection to null.
      if (SelectedSummaryArticles == null || catalogItem.Mlfb != SelectedSummaryArticles.ArticleMlfb)
      {
        SelectedSummaryArticles = SummaryArticles.FirstOrDefault(item => item.ArticleMlfb == catalogItem.Mlfb);
      }
    }

    public override void Refresh()
    {
      this.OnArticleCountChanged(0, 0);
    }

    public override void Reset()
    {
      // Unsubscribes only when a model is present, because after an earlier Reset there is nothing
      // left to unhook.
      if (_articleSelectorModel != null)
      {
        _articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged -= OnCultureChanged;
        _articleSelectorModel.ArticleCountInIdentifiableChanged -= OnArticleCountChanged;
        _articleSelectorModel.CurrentArticleChanged -= OnCurrentArticleChanged;
      }
      _articleSelectorModel = null;
      ResetSummaryArticles();
    }

    /// <summary>
    /// Setzt die SummaryArticle-Elementliste zurück.
    /// </summary>
    private void ResetSummaryArticles()
    {
      foreach (ArticleSummaryItemViewModel item in SummaryArticles)
      {
        item.Reset();
      }
      SummaryArticles.Clear();
    }

    #region Properties and Member

    private ArticleSelectorModel _articleSelectorModel;
    private ArticleSummaryItemViewModel _selectedSummaryArticles;
    private ObservableCollection<ArticleSummaryItemViewModel> _summaryArticles;

    #endregion
  }
}
