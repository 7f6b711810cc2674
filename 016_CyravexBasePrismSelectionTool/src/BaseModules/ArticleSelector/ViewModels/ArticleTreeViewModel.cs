using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Collections.Generic;
using Cyravex.Windows.Prism;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
    /// <summary>
    /// Article tree view model of the module article selector.
    /// </summary>
    public class ArticleTreeViewModel : ViewModelBase
    {
        #region Fields

        private ArticleSelectorModel articleSelectorModel;
        private ObservableCollection<ArticleTreeItemViewModel> baseChildren;
        private ArticleTreeSearchViewModel catalogSearchArea;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleTreeViewModel"/> class.
        /// </summary>
        /// <param name="articleSelectorModel">The article selector model.</param>
        public ArticleTreeViewModel(ArticleSelectorModel articleSelectorModel)
        {
            this.articleSelectorModel = articleSelectorModel;
            // The culture handler refreshes the item texts; Reset removes it again.
            this.articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged += this.OnCultureChanged;

            if (this.articleSelectorModel.CurrentDevice != null)
            {
                // Without a current device there is no tree, and BaseChildren stays empty.
                this.CreateBaseTreeStructure();
            }

            // The search area is created after the tree, so its first notification already finds
            // the roots.
            this.CatalogSearchArea = new ArticleTreeSearchViewModel(this.articleSelectorModel);
            this.CatalogSearchArea.PropertyChanged += OnCatalogSearchChanged;

            // The constructor selects the first article it finds depth-first and expands the
            // folders on the way.
            SelectFirstPossibleArticle(BaseChildren);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the base children.
        /// </summary>
        /// <value>The bas children.</value>
        public ObservableCollection<ArticleTreeItemViewModel> BaseChildren
        {
            get
            {
                if (this.baseChildren == null)
                {
                    this.baseChildren = new ObservableCollection<ArticleTreeItemViewModel>();
                }

                return this.baseChildren;
            }
        }

        /// <summary>
        /// Gets or sets the catalog search area.
        /// </summary>
        /// <value>The catalog search area.</value>
        public ArticleTreeSearchViewModel CatalogSearchArea
        {
            get
            {
                return this.catalogSearchArea;
            }

            set
            {
                this.catalogSearchArea = value;
                RaisePropertyChanged("CatalogSearchArea");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Create base tree structure. Use <see cref="ICatalogFactory.GetRootChildren"/> to get the tree roots.
        /// </summary>
        private void CreateBaseTreeStructure()
        {
            if (this.articleSelectorModel == null)
            {
                return;
            }

            var catalogFactory = this.articleSelectorModel.GetCatalogFactory();
            if (!catalogFactory.HasArticles)
            {
                return;
            }

            // The search uses this device type, so it must be set before any search runs.
            this.articleSelectorModel.CurrentCatalogDeviceType = this.articleSelectorModel.CurrentDevice.DeviceTypeId;

            var rootChildren = catalogFactory.GetRootChildren();
            foreach (var child in rootChildren)
            {
                this.BaseChildren.Add(new ArticleTreeItemViewModel(this.articleSelectorModel, child, catalogFactory));
            }

            var listItemsToRemove = new List<ArticleTreeItemViewModel>();
            foreach (var item in this.BaseChildren)
            {
                item.IsExpanded = true;
                item.IsSelected = false;
                // Only top-level folders without children are dropped; empty folders deeper in the
                // tree stay.
                if (item.CurrentCatalogItem.IsFolder && !item.Children.Any())
                {
                    listItemsToRemove.Add(item);
                }
            }

            // Removal happens after the loop because changing BaseChildren while enumerating it
            // would throw.
            this.BaseChildren.Remove(listItemsToRemove);
        }

        /// <summary>
        /// Checks if the macht is somewhare in childs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnCatalogSearchChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != ArticleTreeSearchViewModel.CurrentCatalogPositionChanged)
            {
                return;
            }

            var searchPosition = CatalogSearchArea.CurrentCatalogPosition;
            // Any stops at the first root that accepts the path, so later roots are not asked.
            var isSelected = this.BaseChildren.Any(child => child.SelectCatalogTreePath(searchPosition));
            if (!isSelected)
            {
                // one of the met matches is not a article anymore, next in list
                var removeIndex = CatalogSearchArea.RemoveNonUsedCatalogPosition(searchPosition);
                CatalogSearchArea.SelectCatalogPosition(removeIndex);
            }
        }

        /// <summary>
        /// Called when culture changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="cultureEventArgs">The <see cref="Cyravex.Base.Locale.CultureEventArgs"/> instance containing the event data.</param>
        private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            foreach (var child in this.BaseChildren)
            {
                child.RefreshByCulturChanged();
            }
        }

        /// <summary>
        /// Resets this instance to default state.
        /// </summary>
        public override void Reset()
        {
            if (this.articleSelectorModel != null)
            {
                this.articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged -= this.OnCultureChanged;
            }
            this.articleSelectorModel = null;

            // The children are reset while BaseChildren is still filled, then cleared.
            this.ResetBaseChildren();
            if (this.catalogSearchArea != null)
            {
                this.catalogSearchArea.PropertyChanged -= OnCatalogSearchChanged;
                // The handler is removed before Reset so that clearing the search state raises
                // nothing into this view.
                this.catalogSearchArea.Reset();
            }

            this.catalogSearchArea = null;
        }

        /// <summary>
        /// Recursively reset the base children.
        /// </summary>
        private void ResetBaseChildren()
        {
            foreach (var child in BaseChildren)
            {
                child.Reset();
            }

            BaseChildren.Clear();
        }

        /// <summary>
        /// Selects the first possible article.
        /// </summary>
        /// <param name="children">The children.</param>
        /// <returns>True if an article selected, otherwise false.</returns>
        private static bool SelectFirstPossibleArticle(IEnumerable<ArticleTreeItemViewModel> children)
        {
            // A null child list is treated as empty.
            var articleTreeItemViewModels = children?.ToList() ?? new List<ArticleTreeItemViewModel>();
            foreach (var child in articleTreeItemViewModels)
            {
                if (child.CurrentCatalogItem.IsArticle)
                {
                    child.IsSelected = true;
                    return true;
                }

                // Each folder on the way is expanded, even if no article is found under it.
                child.IsExpanded = true;

                if (SelectFirstPossibleArticle(child.Children))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Methods
    }
}
