/*
 * Abstract base for choosing one article from a device-type catalog tree, with text search and an
 * optional accessory step. Subclasses decide which top-level nodes appear through
 * GetFilteredCatalogItems. SelectCommand sets Mlfb, which also drives the details pane and the
 * Apply state. Apply either finishes at once or opens an AccessoriesChooserViewModel; a second
 * Apply then completes the accessory step. The outcome is reported through the Finished or Aborted
 * event.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public abstract class ArticleChooserViewModel : ViewModelBase, IArticlesChooserPresenter
	{
		private AccessoriesChooserViewModel? _accessoriesChooser;
		private ObservableCollection<CatalogItemViewModelBase>? _catalogItems;
		private string? _mlfb;
		private ObservableCollection<CatalogItemViewModelBase>? _normalCatalog;
		/// <summary>
		/// Flat list of catalog articles, each paired with its normalized lower-case Mlfb and text.
		/// It is built once from the filtered tree and searched on every SearchText change.
		/// </summary>
		private IEnumerable<Tuple<CatalogItemViewModelBase, string, string>>? _searchCache;
		private string? _searchText;
		private bool _showSearchResult;

		protected ArticleChooserViewModel(ArticleChooserMetaInfos metaInfos)
		{
			MetaInfos = metaInfos;
			CreateCommands();
			CreateCatalog();
			// Details is created after the catalog, so nothing in CreateCatalog may set Mlfb,
			// because the Mlfb setter forwards to Details.
			Details = new ArticleChooserDetailsViewModel(MetaInfos.ProductService, MetaInfos.LocaleAppComponent);
		}

		public DelegateCommand AbortCommand { get; private set; }

		public AccessoriesChooserViewModel? AccessoriesChooser
		{
			get => _accessoriesChooser;
			private set
			{
				if (Equals(value, _accessoriesChooser)) return;
				_accessoriesChooser = value;
				RaisePropertyChanged(nameof(AccessoriesChooser));
			}
		}

		public DelegateCommand ApplyCommand { get; private set; }

		public ObservableCollection<CatalogItemViewModelBase>? CatalogItems
		{
			get => _catalogItems;
			private set
			{
				if (Equals(value, _catalogItems)) return;
				_catalogItems = value;
				RaisePropertyChanged(nameof(CatalogItems));
			}
		}

		public ArticleChooserDetailsViewModel Details { get; set; }
		protected ArticleChooserMetaInfos MetaInfos { get; }

		public string? Mlfb
		{
			get => _mlfb;
			set
			{
				if (_mlfb == value) return;

				_mlfb = value;

				// Keeps the details pane in step with the selection and re-evaluates Apply, which
				// depends on Mlfb.
				Details.Mlfb = value;
				ApplyCommand.RaiseCanExecuteChanged();
				RaisePropertyChanged(nameof(Mlfb));
			}
		}

		public string? SearchText
		{
			get => _searchText;
			set
			{
				if (value == _searchText) return;

				_searchText = value;
				RaisePropertyChanged(nameof(SearchText));
				UpdateSearchResults();
			}
		}

		public DelegateCommand<CatalogItemViewModelBase?> SelectAndFinishCommand { get; private set; }

		public DelegateCommand<CatalogItemViewModelBase?> SelectCommand { get; private set; }

		public bool ShowSearchResult
		{
			get => _showSearchResult;
			set
			{
				if (value == _showSearchResult) return;

				_showSearchResult = value;
				RaisePropertyChanged(nameof(ShowSearchResult));
			}
		}


		private void CreateCatalog()
		{
			// Resets first, then builds the filtered tree, then the search cache over that tree,
			// and finally publishes CatalogItems through UpdateSearchResults. The cache needs
			// _normalCatalog to be set before it is built.
			Reset();
			var deviceTypeCatalog = GetRootCatalogItems();
			_normalCatalog = new ObservableCollection<CatalogItemViewModelBase>(GetFilteredCatalogItems(deviceTypeCatalog).ToList());
			_searchCache = CreateSearchCache().ToList();

			UpdateSearchResults();
		}

		protected virtual IEnumerable<CatalogItem> GetRootCatalogItems()
		{
			// With no device family for the device type, the catalog is empty. Otherwise a root
			// item named after the family, at position "0", is passed to the service to fetch the
			// top level.
			var deviceFamily = MetaInfos.ProductService.GetDeviceFamily(MetaInfos.DeviceTypeId);
			if (null == deviceFamily)
			{
				return Enumerable.Empty<CatalogItem>();
			}

			var rootItem = new CatalogItem(deviceFamily.Name, string.Empty)
			{
				Position = 0.ToString()
			};

			return MetaInfos.ProductService.GetCatalog(MetaInfos.DeviceTypeId, rootItem);
		}

		protected abstract IEnumerable<CatalogItemViewModelBase> GetFilteredCatalogItems(IEnumerable<CatalogItem> deviceTypeCatalog);

		private void CreateCommands()
		{
			ApplyCommand = new DelegateCommand(OnApplyCommandCommandExecute, OnApplyCommandCommandCanExecute);
			AbortCommand = new DelegateCommand(OnAbortCommandCommandExecute);
			SelectAndFinishCommand = new DelegateCommand<CatalogItemViewModelBase?>(OnSelectAndFinishCommandExecute);
			SelectCommand = new DelegateCommand<CatalogItemViewModelBase?>(SelectCommandExecute);
		}

		private IEnumerable<Tuple<CatalogItemViewModelBase, string, string>> CreateSearchCache()
		{
			foreach (var item in GetFlatCatalog(_normalCatalog!))
			{
				var mlfbNormalized = MetaInfos.MlfbSearchService.NormalizeMlfb(item.CatalogItem.Mlfb).ToLower();
				var catItemNameNormalized = MetaInfos.MlfbSearchService.NormalizeMlfb(item.CatalogItem.Text!).ToLower();

				yield return Tuple.Create(item, mlfbNormalized, catItemNameNormalized);
			}
		}

		/// <summary>
		/// Depth-first walk that keeps only article nodes and descends into each non-article node's
		/// Children, which loads them. Each call has its own set, so an Mlfb is deduplicated only
		/// among siblings; the same article under two groups appears twice.
		/// </summary>
		private static IEnumerable<CatalogItemViewModelBase> GetFlatCatalog(
			IEnumerable<CatalogItemViewModelBase> deviceTypeCatalog)
		{
			var processedMlfbs = new HashSet<string>();
			var result = new List<CatalogItemViewModelBase>();
			foreach (var item in deviceTypeCatalog)
			{
				if (item.IsArticle)
				{
					if (!processedMlfbs.Contains(item.CatalogItem.Mlfb))
					{
						result.Add(item);
						processedMlfbs.Add(item.CatalogItem.Mlfb);
					}
				}
				else
				{
					result.AddRange(GetFlatCatalog(item.Children));
				}
			}

			return result;
		}

		private void OnAbortCommandCommandExecute()
		{
			RaiseAborted();
		}


		private void OnAccessoriesChanged()
		{
			ApplyCommand.RaiseCanExecuteChanged();
		}

		private void OnAccessoriesFinished()
		{
			// The handlers are detached first, so later events from this chooser no longer reach
			// this view model. The selected accessories are copied to a list before Reset runs.
			AccessoriesChooser.Finished -= OnAccessoriesFinished;
			AccessoriesChooser.SelectionChanged -= OnAccessoriesChanged;
			var selectedAccessories = AccessoriesChooser.SelectedAccessories.ToList();
			AccessoriesChooser.Reset();
			AccessoriesChooser = null;
			RaiseFinished(new ArticleChooserResult(Mlfb, selectedAccessories, 1));
		}

		private bool OnApplyCommandCommandCanExecute()
		{
			if (Mlfb == null)
			{
				return false;
			}

			// While the accessory step is open, Apply also needs an accessory group to be
			// selected.
			return AccessoriesChooser == null || AccessoriesChooser.SelectedAccessoryGroup != null;
		}

		private void OnApplyCommandCommandExecute()
		{
			// Checks the guard again because OnSelectAndFinishCommandExecute calls this method
			// directly.
			if (!OnApplyCommandCommandCanExecute()) return;

			// With IgnoreAccessories set, the article finishes with no accessories. If the
			// accessory step is already open, this Apply completes it. Otherwise the step is
			// opened for the single chosen Mlfb, and Apply is re-evaluated because it now also
			// needs a selected group.
			if (MetaInfos.IgnoreAccessories)
			{
				RaiseFinished(new ArticleChooserResult(Mlfb, Enumerable.Empty<string>(), 1));
				return;
			}

			if (AccessoriesChooser != null)
			{
				OnAccessoriesFinished();
				return;
			}

			AccessoriesChooser = new AccessoriesChooserViewModel(Enumerable.Repeat(Mlfb, 1), MetaInfos);

			AccessoriesChooser.Finished += OnAccessoriesFinished;
			AccessoriesChooser.SelectionChanged += OnAccessoriesChanged;
			ApplyCommand.RaiseCanExecuteChanged();
			AccessoriesChooser.Refresh();
		}

		private void OnSelectAndFinishCommandExecute(CatalogItemViewModelBase? catalogItem)
		{
			// Acts only on a selected article node: it takes that node's Mlfb and runs Apply. With
			// IgnoreAccessories set, one invocation finishes the chooser.
			if (catalogItem == null) return;
			if (!catalogItem.IsSelected) return;
			if (!catalogItem.IsArticle) return;

			Mlfb = catalogItem.CatalogItem.Mlfb;
			OnApplyCommandCommandExecute();
		}

		private string PrepareStringForSearch(string? searchText)
		{
			return MetaInfos.MlfbSearchService.NormalizeMlfb(searchText).ToLower();
		}

		private void RaiseAborted()
		{
			Aborted?.Invoke();
		}

		private void RaiseFinished(ArticleChooserResult result)
		{
			Finished?.Invoke(result);
		}

		private void SelectCommandExecute(CatalogItemViewModelBase? catalogItem)
		{
			// A node that is not an article, or is not selected, clears Mlfb, which disables
			// Apply.
			if (catalogItem!.IsSelected && catalogItem.IsArticle)
			{
				Mlfb = catalogItem.CatalogItem.Mlfb;
			}
			else
			{
				Mlfb = null;
			}
		}

		public void SelectMainArticle(string? mlfb)
		{
			// Collapses the top level, then searches each top-level item depth-first and selects
			// the first match with its path expanded. An empty mlfb stops after Mlfb is cleared.
			// When no match is found, only the first top-level item is expanded.
			foreach (var item in CatalogItems!)
			{
				item.IsExpanded = false;
			}

			Mlfb = mlfb;

			if (string.IsNullOrEmpty(mlfb)) return;

			foreach (var item in CatalogItems)
			{
				if (item.DigForAndSelectLastArticle(mlfb))
				{
					return;
				}
			}

			if (CatalogItems.Any())
			{
				CatalogItems.First().IsExpanded = true;
			}
		}

		private void UpdateSearchResults()
		{
			// Empty search text restores the tree and expands every top-level item. Otherwise
			// CatalogItems becomes a new flat collection of cached articles whose normalized Mlfb
			// or text contains the normalized search text as a substring.
			ShowSearchResult = !string.IsNullOrEmpty(_searchText);

			if (!ShowSearchResult)
			{
				CatalogItems = _normalCatalog;

				if (CatalogItems!.Any())
				{
					CatalogItems!.ForEach(item => item.IsExpanded = true);
				}

				return;
			}

			var normalizedSearchText = PrepareStringForSearch(SearchText);

			var filteredCache = _searchCache!.Where(item => item.Item2.Contains(normalizedSearchText) || item.Item3.Contains(normalizedSearchText));

			CatalogItems = new ObservableCollection<CatalogItemViewModelBase>(filteredCache.Select(item => item.Item1));
		}

		/// <summary>
		/// Aborted is raised by AbortCommand. Finished carries the chosen Mlfb and the accessories,
		/// with an empty accessory list when IgnoreAccessories is set.
		/// </summary>
		public event Action? Aborted;
		public event Action<ArticleChooserResult>? Finished;
	}
}
