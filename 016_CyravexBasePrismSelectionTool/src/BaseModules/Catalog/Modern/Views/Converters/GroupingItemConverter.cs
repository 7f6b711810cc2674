using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Logging;
using Microsoft.Practices.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Converters;

/// <summary>
/// Builds the groups for the tabs. The generated "All" group always comes first, followed by the
/// groups found in the source list.
/// </summary>
internal class GroupingItemConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// If our source is not a list of catalog items, we return an empty collection
		if (value is not IList<CatalogItemViewModel> subCatalogItems)
		{
			return new ObservableCollection<GroupingViewModel>();
		}

		// Only entries that are GroupingViewModel count as groups. Every other entry matters only
		// when there are no groups at all.
		var groupings = subCatalogItems.OfType<GroupingViewModel>().ToList();
		
		// If there are no groups, we generate a default group that contains all catalog items.
		if (!groupings.Any())
		{
			return new ObservableCollection<GroupingViewModel>
			{
				CreateDefaultGroup(subCatalogItems)
			};
		}

		// With this, we can work with normal CatalogItems for the Ungrouped Group, but have the groups displayed in an extra group for selection
		var ungroupedCatalogItems = groupings.SelectMany(group => group.Children);
		// When groups exist, "All" holds the children of every group, flattened. Non-group entries
		// in the source are not included.
		var defaultGroup = CreateDefaultGroup(ungroupedCatalogItems);
		// We always put the generated group at the beginning
		groupings.Insert(0, defaultGroup);

		// A new collection is built on every call, so the binding target gets a fresh instance.
		return new ObservableCollection<GroupingViewModel>(groupings);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}

	private GroupingViewModel CreateDefaultGroup(IEnumerable<CatalogItemViewModel> children)
	{
		var enumerable = children.ToList();
		var first = enumerable.FirstOrDefault();
		// True only when every child's parent allows smart sort. An empty list also gives true.
		var anySmartSortAllowed = enumerable.All(c => c.CatalogItem?.ParentCatalogItem?.IsSmartSortAllowed ?? false);
		try
		{
			// On empty input `first` is null, so the group's text and all its services are null.
			var parent = new GroupingViewModel(new GroupingCatalogItem(first?.TextProvider.GetText("PortView.DEVTYP.All"), anySmartSortAllowed),
				first?.MetaInfos, first?.DialogService, first?.PopupService,
				first?.ProductService, first?.TextAppComponent, first?.LocaleAppComponent, first?.AppSettings,
				first?.TextProvider, first?.Messenger, first?.SolutionGraph,
				first?.BusinessStateClient, first?.CommercialService, first?.TechnicalCompareService,
				first?.AccessoryTypeService, first?.StatisticsService, first?.UserSelectionService,
				first?.ChangeTrackingService, first?.WaitingPopUpService, first?.DeviceFactoryService, false);
			
			// Merges folders in place before they are attached, so "All" never lists one folder id
			// twice.
			GroupSameFoldersById(enumerable);
			
			parent.Children.AddRange(enumerable);

			return parent;
		}
		catch (Exception ex)
		{
			// Any failure is logged and yields null instead of a group.
			GLog.Error(this, new CatalogPresenterException("Could no generate summary group. Look at inner exception.", ex));
			return null;
		}
	}

	/// <summary>
	/// Replaces items that share a CatalogItem.Id with one CombinedCatalogFolderViewModel appended
	/// at the end. Example: folders A, B, A become B, then A(combined).
	/// </summary>
	private static void GroupSameFoldersById(List<CatalogItemViewModel> subCatalogItems)
	{
		// We have to create a new list, otherwise we're changing the original collection within the foreach which would cause an exception
		foreach (var sci in subCatalogItems.Where(ci => ci.CatalogItem != null && ci.IsFolder).ToList())
		{
			if (FolderOccursMoreThanOnce(subCatalogItems, sci))
			{
				// Includes `sci` itself, so the combined item wraps every duplicate, the first
				// occurrence among them.
				var subCatalogItemToRemove = subCatalogItems.Where(sc => IsSameFolder(sc, sci)).ToList();
				var combinedCatalogFolderViewModel = new CombinedCatalogFolderViewModel(
					new CombinedCatalogItem(sci.CatalogItem, subCatalogItemToRemove.Select(sm => sm.CatalogItem)),
					sci.MetaInfos, sci.DialogService, sci.PopupService,
					sci.ProductService, sci.TextAppComponent, sci.LocaleAppComponent, sci.AppSettings,
					sci.TextProvider, sci.Messenger, sci.SolutionGraph,
					sci.BusinessStateClient, sci.CommercialService, sci.TechnicalCompareService,
					sci.AccessoryTypeService, sci.StatisticsService, sci.UserSelectionService,
					sci.ChangeTrackingService, sci.WaitingPopUpService, sci.DeviceFactoryService);

				foreach (var subCatalogItem in subCatalogItemToRemove)
				{
					subCatalogItems.Remove(subCatalogItem);
				}
				subCatalogItems.Add(combinedCatalogFolderViewModel);
			}
		}
	}

	private static bool FolderOccursMoreThanOnce(List<CatalogItemViewModel> subCatalogItems,
		CatalogItemViewModel sci)
	{
		return subCatalogItems.Count(sc => IsSameFolder(sc, sci)) > 1;
	}

	private static bool IsSameFolder(CatalogItemViewModel sc, CatalogItemViewModel sci)
	{
		// Matches on CatalogItem.Id only. IsFolder of `sc` is not checked.
		return sc.CatalogItem.Id == sci.CatalogItem.Id;
	}
}
