/*
 * Turns six bound values into the list of catalog entries shown for the selected grouping. Convert
 * picks the grouping by index and keeps only children of the accepted view-model types. It narrows
 * them to the filter panel's target ids, reaching into Siplus and Inox sub-catalogs, then to
 * entries whose text or Mlfb contains the search text, and sorts them through CatalogHelper. When
 * the fifth value is a list, it is refilled with the type-filtered children plus all Siplus and
 * Inox children, narrowed by search text only. Converting loads sub-catalogs and rewrites
 * performances, so it changes the view models it reads.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Converters
{
	internal class CatalogItemsConverter : IMultiValueConverter
	{
		/// <summary>
		/// Finds the first filter item that targets this entry's id. If that item carries
		/// performance information, the method appends one PerformanceViewModel per performance,
		/// and each one shares all of the entry's services. Each wraps a new article item named by
		/// the performance's article Mlfb and parented to the entry. Its position is the entry's
		/// position plus ".0", so "3" becomes "3.0".
		/// </summary>
		private static void AddOptionalPerformances(CatalogItemViewModel catalogItem,
			IEnumerable<CatalogFilterItem> filterItems)
		{
			ArgumentNullException.ThrowIfNull(catalogItem);
			var optionalPat = filterItems.FirstOrDefault((CatalogFilterItem filter) => filter.TargetCatalogItem.Id == catalogItem.CatalogItem.Id);
			if (optionalPat is null || !optionalPat.PerformanceInformations.Any())
			{
				return;
			}
			catalogItem.Performances.AddRange(optionalPat.PerformanceInformations.Select((PerformanceItem performance) => new PerformanceViewModel(performance,
				new CatalogItem(performance.Article.Mlfb, null, null, "Article", catalogItem.CatalogItem, true)
				{
					Position = catalogItem.CatalogItem.Position + ".0"
				},
				catalogItem.MetaInfos, catalogItem.DialogService, catalogItem.PopupService, catalogItem.ProductService, catalogItem.TextAppComponent,
				catalogItem.LocaleAppComponent, catalogItem.AppSettings, catalogItem.TextProvider, catalogItem.Messenger, catalogItem.SolutionGraph,
				catalogItem.BusinessStateClient, catalogItem.CommercialService, catalogItem.TechnicalCompareService, catalogItem.AccessoryTypeService,
				catalogItem.StatisticsService, catalogItem.UserSelectionService, catalogItem.ChangeTrackingService, catalogItem.WaitingPopUpService,
				catalogItem.DeviceFactoryService)
			));
		}

		/// <summary>
		/// Case-insensitive substring match using invariant lower-casing, so the search "ab"
		/// matches the Mlfb "XAB1". The item's Text and Mlfb must not be null here.
		/// </summary>
		private static bool ContainsSearchText(CatalogItemViewModel catalogItemViewModel, string searchText)
		{
			var lower = searchText.ToLowerInvariant();
			var description = catalogItemViewModel.CatalogItem.Text.ToLowerInvariant();
			var mlfb = catalogItemViewModel.CatalogItem.Mlfb.ToLowerInvariant();

			return description.Contains(lower) || mlfb.Contains(lower);
		}

		/// <summary>
		/// Keeps only items whose runtime type is one of the six listed view-model types or derives
		/// from one; all other items are dropped.
		/// </summary>
		private static IEnumerable<CatalogItemViewModel> FilterByCatalogItemType(IEnumerable<CatalogItemViewModel> catalogItems)
		{
			return catalogItems.Where((CatalogItemViewModel item) =>
				item is DeviceTypeViewModel or ArticleViewModel or FolderViewModel or OtherViewModel or CatalogConfiguratorItemViewModel or
					CommandViewModel
			);
		}

		/// <summary>
		/// Returns the input list itself when it is empty or there is no filter. Otherwise it
		/// builds a new list, in input order, of items whose id is a filter target. For each item
		/// that does not match, it adds those children of the item's Siplus and Inox children that
		/// do match.
		/// </summary>
		private static List<CatalogItemViewModel> FilterByFilter(List<CatalogItemViewModel> catalogItems,
			FilterPresenterViewModel? filterContent)
		{
			if (!catalogItems.Any())
			{
				return catalogItems;
			}
			// Every item's performances are cleared before AddOptionalPerformances runs, so
			// performances from an earlier conversion do not pile up.
			catalogItems.ForEach((CatalogItemViewModel item) => item.Performances.Clear());
			if (filterContent == null)
			{
				return catalogItems;
			}
			var filterIds = filterContent.FilterItems.Select((CatalogFilterItem item) => item.TargetCatalogItem.Id).ToList();
			var filteredCatalogItems = new List<CatalogItemViewModel>();
			foreach (CatalogItemViewModel catalogItem in catalogItems)
			{
				if (filterIds.Contains(catalogItem.CatalogItem.Id))
				{
					filteredCatalogItems.Add(catalogItem);
					AddOptionalPerformances(catalogItem, filterContent.FilterItems);
				}
				else
				{
					var siplusViewModels = catalogItem.Children.Where((CatalogItemViewModel item) => item is SiplusViewModel).Cast<SiplusViewModel>().ToList();
					// Without Siplus or Inox children the loop moves to the next entry.
					if (!siplusViewModels.Any() && !catalogItem.Children.Any((CatalogItemViewModel item) => item is InoxViewModel))
					{
						continue;
					}
					foreach (SiplusViewModel siplusViewModel in siplusViewModels)
					{
						// Sub-catalogs are loaded on demand before their children are checked
						// against the filter ids.
						if (!siplusViewModel.SubCatalogLoaded)
						{
							siplusViewModel.LoadSubCatalog();
						}
						filteredCatalogItems.AddRange(
							from child in siplusViewModel.Children
							where filterIds.Contains(child.CatalogItem.Id)
							select child
						);
					}
					List<InoxViewModel> inoxViewModels = catalogItem.Children.Where((CatalogItemViewModel item) => item is InoxViewModel).Cast<InoxViewModel>()
						.ToList();
					if (!inoxViewModels.Any())
					{
						continue;
					}
					foreach (InoxViewModel inoxViewModel in inoxViewModels)
					{
						if (!inoxViewModel.SubCatalogLoaded)
						{
							inoxViewModel.LoadSubCatalog();
						}
						filteredCatalogItems.AddRange(
							from child in inoxViewModel.Children
							where filterIds.Contains(child.CatalogItem.Id)
							select child
						);
					}
				}
			}
			return filteredCatalogItems;
		}

		/// <summary>
		/// With null or empty search text, every item passes unchanged. Otherwise a searchable item
		/// that matches is kept. Any other item has its sub-catalog loaded, and its type-filtered
		/// children are searched recursively, so matches can come from any depth. The result is
		/// de-duplicated by Mlfb.
		/// </summary>
		private static IEnumerable<CatalogItemViewModel> FilterBySearchInput(IEnumerable<CatalogItemViewModel> catalogItems,
			string? searchText)
		{
			if (string.IsNullOrEmpty(searchText))
			{
				return catalogItems;
			}
			var filteredCatalogItems = new List<CatalogItemViewModel>();
			foreach (CatalogItemViewModel catalogItem in catalogItems)
			{
				// A matching item is kept without descending into its children, so matching
				// children of a kept item are not added separately.
				if (IsSearchable(catalogItem) && ContainsSearchText(catalogItem, searchText))
				{
					filteredCatalogItems.Add(catalogItem);
				}
				else
				{
					// Loading happens even for items that are never searchable themselves, because
					// only their children can match.
					if (!catalogItem.SubCatalogLoaded)
					{
						catalogItem.LoadSubCatalog();
					}
					if (catalogItem.Children.Count == 0)
					{
						continue;
					}
					IEnumerable<CatalogItemViewModel> children = FilterByCatalogItemType(catalogItem.Children);
					filteredCatalogItems.AddRange(FilterBySearchInput(children, searchText));
				}
			}
			return DistinctOrNoMlfbs(filteredCatalogItems);
		}

		/// <summary>
		/// Keeps the first item for each Mlfb and drops later repeats. Items with a null or empty
		/// Mlfb each get a fresh Guid as their key, so none of them is dropped. For example, Mlfbs
		/// "A", "", "A", "" yield the first "A" and both empty ones.
		/// </summary>
		private static IEnumerable<CatalogItemViewModel> DistinctOrNoMlfbs(IEnumerable<CatalogItemViewModel> filteredCatalogItems)
		{
			return from tup in filteredCatalogItems.Select((CatalogItemViewModel catIt) =>
					(string.IsNullOrEmpty(catIt.CatalogItem.Mlfb) ? Guid.NewGuid().ToString() : catIt.CatalogItem.Mlfb, catIt))
				.DistinctBy<(string, CatalogItemViewModel), string>(((string, CatalogItemViewModel) tup) => tup.Item1)
				select tup.Item2;
		}

		/// <summary>
		/// Returns null when either groupings or the index is missing. An index of -1 falls back to
		/// the first grouping, or null if the list is empty. Any other index is used directly, so a
		/// value outside the list throws ArgumentOutOfRangeException.
		/// </summary>
		private static CatalogItemViewModel? GetSelectedGrouping(IEnumerable<CatalogItemViewModel>? groupings, int? selectedIndex)
		{
			if (groupings is null || !selectedIndex.HasValue)
			{
				return null;
			}
			if (-1 != selectedIndex.GetValueOrDefault())
			{
				return groupings.ToList()[selectedIndex.GetValueOrDefault()];
			}
			return groupings.FirstOrDefault();
		}

		/// <summary>
		/// Only items with these four CatalogItemType values are compared against the search text;
		/// all others are only searched through.
		/// </summary>
		private static bool IsSearchable(CatalogItemViewModel catalogItemViewModel)
		{
			return catalogItemViewModel.CatalogItem.CatalogItemType == "Article" || catalogItemViewModel.CatalogItem.CatalogItemType == "DeviceType" ||
				catalogItemViewModel.CatalogItem.CatalogItemType == "Other" || catalogItemViewModel.CatalogItem.CatalogItemType == "ConfiguratorItem";
		}

		/// <summary>
		/// Refills filterBaseCatalogItems, inside a batch when the list supports batching, so the
		/// clear and the additions form one update. The contents are sourceCollection plus every
		/// child of its items' Siplus and Inox children, filtered by search text only.
		/// </summary>
		private static void LoadFilterBaseCatalogItems(IList<CatalogItemViewModel> filterBaseCatalogItems,
			List<CatalogItemViewModel> sourceCollection, string? searchInput)
		{
			(filterBaseCatalogItems as IBatchedObservableCollection<CatalogItemViewModel>)?.BeginBatch();
			filterBaseCatalogItems.Clear();
			var siplusChildren = new List<CatalogItemViewModel>();
			foreach (CatalogItemViewModel catalogItem in sourceCollection)
			{
				IEnumerable<SiplusViewModel> siplusViewModels = catalogItem.Children.OfType<SiplusViewModel>();
				IEnumerable<InoxViewModel> inoxViewModels = catalogItem.Children.OfType<InoxViewModel>();
				siplusViewModels.ForEach(delegate(SiplusViewModel siplus)
				{
					if (!siplus.SubCatalogLoaded)
					{
						siplus.LoadSubCatalog();
					}
					siplusChildren.AddRange(siplus.Children);
				});
				inoxViewModels.ForEach(delegate(InoxViewModel inox)
				{
					if (!inox.SubCatalogLoaded)
					{
						inox.LoadSubCatalog();
					}
					siplusChildren.AddRange(inox.Children);
				});
			}
			// This extends the caller's list in place. Convert has already materialized
			// filteredItems from it, so the returned result is unaffected.
			sourceCollection.AddRange(siplusChildren);
			filterBaseCatalogItems.AddRange(FilterBySearchInput(sourceCollection, searchInput));
			(filterBaseCatalogItems as IBatchedObservableCollection<CatalogItemViewModel>)?.EndBatch();
		}

		/// <summary>
		/// The six values are expected in this order: grouping view models, selected index, filter
		/// presenter, search text, filter-base list, and smart-sort flag.
		/// </summary>
		public object Convert(object[] values, System.Type targetType, object? parameter, CultureInfo culture)
		{
			if (6 != values.Length)
			{
				throw new ArgumentException("parameter 'values' needs exactly 6 values");
			}
			IEnumerable<CatalogItemViewModel>? catalogItemViewModels = values[0] as IEnumerable<CatalogItemViewModel>;
			int? selectedIndex = values[1] as int?;
			FilterPresenterViewModel? filterContent = values[2] as FilterPresenterViewModel;
			string? text = values[3]?.ToString();
			IList<CatalogItemViewModel>? filterBaseCatalogItems = values[4] as IList<CatalogItemViewModel>;
			// An unset binding value counts as smart sort off and is never passed to
			// Convert.ToBoolean.
			bool isSmartSortActive = values[5] != DependencyProperty.UnsetValue && System.Convert.ToBoolean(values[5]);

			CatalogItemViewModel? catalogItemViewModel = GetSelectedGrouping(catalogItemViewModels, selectedIndex);
			if (catalogItemViewModel is null)
			{
				// An empty list is returned instead of null whenever there is nothing to show.
				return new List<CatalogItemViewModel>();
			}
			if (catalogItemViewModel.Children is null || !catalogItemViewModel.Children.Any())
			{
				return new List<CatalogItemViewModel>();
			}
			// Materialized once so that both the shown result and the filter-base list start from
			// the same type-filtered children.
			List<CatalogItemViewModel> filteredItemsByType = FilterByCatalogItemType(catalogItemViewModel.Children).ToList();
			// Filter ids are applied before the search text, so the search only sees items that
			// passed the filter.
			List<CatalogItemViewModel> filteredItems = FilterBySearchInput(FilterByFilter(filteredItemsByType, filterContent), text).ToList();
			if (filterBaseCatalogItems is not null)
			{
				LoadFilterBaseCatalogItems(filterBaseCatalogItems, filteredItemsByType, text);
			}
			// Resolved from the service locator on every conversion and passed to the sort
			// together with the selected grouping.
			ISolutionGraph solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
			CatalogHelper.SortItems(isSmartSortActive, catalogItemViewModel, filteredItems, solutionGraph);
			return filteredItems;
		}

		public object[] ConvertBack(object value, System.Type[] targetTypes, object? parameter, CultureInfo culture)
		{
			return value.Yield().ToArray();
		}
	}
}
