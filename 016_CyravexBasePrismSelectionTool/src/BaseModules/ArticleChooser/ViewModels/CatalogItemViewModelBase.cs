/*
 * Base for nodes of the article catalog tree. Each node wraps one CatalogItem, builds its child
 * nodes on first access through the subclass's GetChildren and caches them, and tracks expansion
 * and selection. Selection changes only on article nodes. The search for an Mlfb walks the
 * children and expands the path to the first match.
 */
using System.Collections.ObjectModel;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public abstract class CatalogItemViewModelBase : ViewModelBase
	{
		private ObservableCollection<CatalogItemViewModelBase>? _children;
		private bool _isExpanded;
		private bool _isSelected;

		protected CatalogItemViewModelBase(CatalogItem catalogItem)
		{
			CatalogItem = catalogItem;
		}

		public CatalogItem CatalogItem { get; }

		public ObservableCollection<CatalogItemViewModelBase> Children
		{
			get
			{
				// Children are loaded once and cached, so later catalog changes are not picked up
				// by this node.
				if (_children != null) return _children;
				var children = GetChildren(CatalogItem);
				_children = new ObservableCollection<CatalogItemViewModelBase>(children);
				return _children;
			}
		}

		public bool HasArticles
		{
			get
			{
				// Recurses through Children, so reading this property loads descendants until an
				// article is found. A subtree without articles is loaded completely.
				return IsArticle || Children.Any(child =>
						child.IsArticle || child.HasArticles);
			}
		}

		public bool IsArticle => CatalogItem.IsArticle;

		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (_isExpanded == value) return;

				_isExpanded = value;
				RaisePropertyChanged(nameof(IsExpanded));
			}
		}

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				// Group nodes ignore selection, so setting IsSelected on them has no effect.
				if (_isSelected == value || !IsArticle) return;

				_isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		public string? Name => CatalogItem.Text;

		protected abstract IEnumerable<CatalogItemViewModelBase> GetChildren(CatalogItem parentCatalogItem);

		public bool DigForAndSelectLastArticle(string mlfb)
		{
			// Searches depth-first in child order. A group that contains the match is expanded
			// together with this node, and a matching article is selected. Returns false when no
			// descendant has this Mlfb.
			foreach (var item in Children)
			{
				if (item.IsArticle == false)
				{
					if (item.DigForAndSelectLastArticle(mlfb) == false)
					{
						continue;
					}

					item.IsExpanded = true;
					IsExpanded = true;
					return true;
				}

				if (item.CatalogItem.Mlfb == mlfb)
				{
					item.IsSelected = true;
					IsExpanded = true;
					return true;
				}
			}

			return false;
		}

		public override void Reset()
		{
			foreach (var x in Children)
			{
				x.Reset();
			}
		}

		/// <summary>
		/// Sets the select state to this element.
		/// If this element has children then its first child element is changed to the passing selection state instead.
		/// </summary>
		/// <param name="selectionState">The new selection state.</param>
		public void SetSelectionState(bool selectionState)
		{
			if (Children.Any())
			{
				// If the first child is a group, its IsSelected setter ignores the change.
				Children.First().IsSelected = selectionState;
			}
			else
			{
				IsSelected = selectionState;
			}
		}
	}
}
