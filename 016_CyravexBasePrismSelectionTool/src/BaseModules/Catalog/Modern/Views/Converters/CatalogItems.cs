/*
 * Defines two catalog entries built in code. One bundles a set of catalog items and copies its
 * text, parent, enabled state and smart-sort flag from a single given item; the other is a named
 * grouping whose smart-sort flag is passed in directly.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Converters
{
	internal sealed class CombinedCatalogItem : CatalogItem
	{
		/// <summary>
		/// Only the text of catalogItem goes to the base constructor. Its other properties are
		/// copied afterwards, and catalogItems is stored as given.
		/// </summary>
		public CombinedCatalogItem(ICatalogItem catalogItem, IEnumerable<ICatalogItem> catalogItems) : base("CombinedFolder", catalogItem.Text,
			null, "Folder", null, true)
		{
			this.ParentCatalogItem = catalogItem.ParentCatalogItem;
			CatalogItems = catalogItems;
			IsSmartSortAllowed = catalogItem.IsSmartSortAllowed;
			this.IsEnabled = catalogItem.IsEnabled;
		}

		public IEnumerable<ICatalogItem> CatalogItems { get; }
		public override bool IsSmartSortAllowed { get; }
	}

	internal sealed class GroupingCatalogItem : CatalogItem
	{
		public GroupingCatalogItem(string text, bool isSmartSortAllowed) : base(null, text, null, "Grouping", null, true)
		{
			IsSmartSortAllowed = isSmartSortAllowed;
		}

		public override bool IsSmartSortAllowed { get; }
	}
}
