/*
 * Represents one article of the migrated solution graph as a node in a summary tree. The
 * constructor builds child nodes from the article's direct sub-articles, and each child does the
 * same, so the whole subtree exists once the root is constructed. Nodes start expanded, and any
 * whose type text is not "Rack" are collapsed. Mlfb, slot name and localized text are computed on
 * every read from the article, the graph and the wizard model's product service. Dispose drops the
 * article and the child collection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Product.MigrationWizard.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Details;

public class SummaryDeviceDetailsItemViewModel : ViewModelBase
{
  private readonly ISolutionGraph _migratedDeviceSolutionGraph;
  private readonly MigrationWizardModel _migrationWizardModel;
  /// <summary>
  /// Starts true; DefineArticleProperties collapses every node whose article type is not "Rack".
  /// </summary>
  private bool _isExpanded = true;

  private ObservableCollection<SummaryDeviceDetailsItemViewModel> _summaryItems;

  public SummaryDeviceDetailsItemViewModel(Article           article,
                                           ISolutionGraph    migratedDeviceSolutionGraph,
                                           MigrationWizardModel migrationWizardModel)
  {
    _migratedDeviceSolutionGraph = migratedDeviceSolutionGraph;
    _migrationWizardModel        = migrationWizardModel;
    Article                      = article;
    // Children are built first, and each child constructor recurses, so deep graphs create many
    // view models in one call.
    DefineChildren();
    DefineArticleProperties();
  }

  internal Article Article { get; private set; }

  public bool IsExpanded
  {
    get => _isExpanded;
    set
    {
      // Raises a change notice on every set, even when the value is unchanged.
      _isExpanded = value;
      RaisePropertyChanged(nameof(IsExpanded));
    }
  }

  public bool IsSelected { get; set; }

  public string Mlfb => null == Article ? string.Empty : Article.Mlfb;

  public string SlotName
  {
    get
    {
      if (null == Article)
      {
        return string.Empty;
      }

      // The incoming slot is looked up in the graph on each read and not cached; no slot gives an
      // empty name.
      Slot slotIncoming = Article.GetSlotIncoming(_migratedDeviceSolutionGraph);
      return null != slotIncoming ? slotIncoming.Name : string.Empty;
    }
  }

  /// <summary>
  /// Created lazily; after Dispose clears the field, a later read creates a new empty collection.
  /// </summary>
  public ObservableCollection<SummaryDeviceDetailsItemViewModel> SummaryItems => _summaryItems ??= [];

  public string Text => null == Article
    ? string.Empty
    : _migrationWizardModel.ProductService.GetArticleText(Article.Mlfb, _migrationWizardModel.LocaleAppComponent.CurrentCulture);

  private void DefineArticleProperties()
  {
    if (Article != null && Article.Type != "Rack")
    {
      IsExpanded = false;
    }
  }

  private void DefineChildren()
  {
    if (null == Article)
    {
      return;
    }

    // DistinctBy keeps the first sub-article for each Id, so an article reached twice appears
    // once.
    IEnumerable<Article> articles = Article.GetSubArticlesDirect<Article>(_migratedDeviceSolutionGraph).DistinctBy(article => article.Id);
    // Rack children keep the graph's order, while other parents sort children by Mlfb, so order
    // numbers "B" and "A" are shown as A, then B.
    if (Article.Type != "Rack")
    {
      articles = articles.OrderBy(article => article.Mlfb);
    }

    SummaryItems.AddRange(articles.Select(item => new SummaryDeviceDetailsItemViewModel(item, _migratedDeviceSolutionGraph, _migrationWizardModel)));
  }

  public override void Dispose()
  {
    base.Dispose();

    Article = null;
    _summaryItems = null;
  }
}
