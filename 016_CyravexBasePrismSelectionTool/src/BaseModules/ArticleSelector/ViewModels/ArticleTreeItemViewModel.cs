/*
 * Each node of the article catalog tree wraps one CatalogItem. Its constructor builds the whole
 * subtree at once by asking the factory for children recursively. Every node subscribes to the
 * model's PriceChanged event, and Reset unsubscribes the node and its descendants and clears them.
 * Selecting a node makes its catalog item the model's current article. SelectCatalogTreePath walks
 * down the tree by position prefix, expanding each node on the way, until it selects the node
 * whose position matches exactly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
  public class ArticleTreeItemViewModel : ViewModelBase
  {
    public IList<ArticleTreeItemViewModel> Children { get; } = new ObservableCollection<ArticleTreeItemViewModel>();

    public ArticleTreeItemViewModel(ArticleSelectorModel articleSelectorModel, CatalogItem catalogItem, ICatalogFactory factory)
    {
      _articleSelectorModel = articleSelectorModel;
      // Every node in the tree holds its own subscription, so Reset must run on each node to
      // remove them all.
      _articleSelectorModel.PriceChanged += OnPriceChanged;

      CurrentCatalogItem = catalogItem;

      foreach (CatalogItem child in factory.GetChildren(CurrentCatalogItem))
      {
        Children.Add(new ArticleTreeItemViewModel(_articleSelectorModel, child, factory));
      }
    }

    public string ArticleText
    {
      get
      {
        if (null == CurrentCatalogItem || _articleSelectorModel == null)
          return null;

        return _articleSelectorModel.MetaInfos.ProductService.GetIdText(CurrentCatalogItem.Id,
          _articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture, false);
      }
    }

    public CatalogItem CurrentCatalogItem { get; private set; }

    public string Description
    {
      get
      {
        // The description is looked up under the "DescriptionSpecific" key for the current
        // culture.
        return _articleSelectorModel.MetaInfos.ProductService.GetDescription(CurrentCatalogItem.Id,
          _articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture, "DescriptionSpecific");
      }
    }

    /// <summary>
    /// Ist das Description-Feld sichtbar?
    /// </summary>
    public bool DescriptionVisibility
    {
      // The description is shown only when it differs from the item's Id.
      get { return Description != CurrentCatalogItem.Id; }
    }

    public bool HasEditPrice
    {
      // True only when a GetEditPrice delegate exists and returns a non-null value for the current
      // device and this item; false when there is no model or no delegate.
      get { return _articleSelectorModel?.MetaInfos.GetEditPrice?.Invoke(_articleSelectorModel.CurrentDevice, CurrentCatalogItem) != null; }
    }

    public bool IsExpanded
    {
      get { return _isExpanded; }
      set
      {
        // Setting the current value again raises no notification.
        if (value == _isExpanded)
          return;

        _isExpanded = value;
        RaisePropertyChanged("IsExpanded");
        // CurrentCatalogItem is announced too, so views bound to it re-evaluate when a node opens
        // or closes.
        RaisePropertyChanged("CurrentCatalogItem");
      }
    }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        if (value == _isSelected)
          return;

        _isSelected = value;

        // Only selection is pushed into the model; deselecting leaves the model's current article
        // as it was.
        if (_isSelected && null != CurrentCatalogItem)
        {
          _articleSelectorModel.CurrentArticle = CurrentCatalogItem;
        }

        RaisePropertyChanged("IsSelected");
      }
    }

    public string ToolTipText
    {
      get
      {
        // Only article items get a tooltip, which is their Id.
        if (null == CurrentCatalogItem || !CurrentCatalogItem.IsArticle)
          return null;

        return CurrentCatalogItem.Id;
      }
    }

    #region Member

    private readonly ArticleSelectorModel _articleSelectorModel;
    private bool _isExpanded;
    private bool _isSelected;

    #endregion Member

    /// <summary>
    /// Aktualisiert den Text des Artikels bei einer Sprachänderung
    /// </summary>
    public void RefreshByCulturChanged()
    {
      if (this.Children == null)
        return;

      foreach (ArticleTreeItemViewModel child in this.Children)
      {
        child.RefreshByCulturChanged();
      }
      RaisePropertyChanged("ArticleText");
    }

    /// <summary>
    /// Setzt die ViewModel-Datenfelder zurück
    /// </summary>
    public override void Reset()
    {
      foreach (ArticleTreeItemViewModel child in this.Children)
      {
        child.Reset();
      }
      Children.Clear();
      if (_articleSelectorModel != null)
        _articleSelectorModel.PriceChanged -= OnPriceChanged;
      this.CurrentCatalogItem = null;
    }

    private void OnPriceChanged(CatalogItem catalogItem)
    {
      // Compares by reference, so only the node holding this exact item updates its edit-price
      // flag.
      if(CurrentCatalogItem != catalogItem)
        return;
      RaisePropertyChanged("HasEditPrice");
    }

    /// <summary>
    /// Rekursive Funktion, die abhängig von einem übergebenen Pfad die Ansicht auf den entsprechenden Katalogartikel ausrichtet
    /// </summary>
    /// <param name="catalogPosition">Der Pfad des entsprechenden Katalogorts</param>
    /// <returns>true, wenn der Katalogort gefunden und ausgewählt wurde</returns>
    public bool SelectCatalogTreePath(string catalogPosition)
    {
      // For example, when the target is "1.2.3", a node at "1.2" is a prefix, so it expands and
      // searches its children. A node at "1.2.3" selects itself, and a node at "2" returns false.
      var ownPosition = this.CurrentCatalogItem.Position;
      if (ownPosition != null && catalogPosition.StartsWith(ownPosition))
      {
        if (catalogPosition == ownPosition)
        {
          IsSelected = true;
          return true;
        }
        IsExpanded = true;
        // Any stops at the first child that finds the target, so later siblings are not visited or
        // expanded.
        return Children?.Any(child => child.SelectCatalogTreePath(catalogPosition)) ?? false;
      }
      return false;
    }
  }
}
