/*
 * Pairs one catalog item with a list of performance entries so that filtering code can carry both
 * together.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using Business.SelectionTool.Model;

	[DebuggerDisplay("CatalogItem={TargetCatalogItem?.Id}")]
	public class CatalogFilterItem
	{
		/// <summary>
		/// Starts as an empty list, so it is not null unless a caller assigns null.
		/// </summary>
		public IEnumerable<PerformanceItem> PerformanceInformations { get; set; } = new List<PerformanceItem>();

		public CatalogFilterItem(ICatalogItem targetCatalogItem)
		{
			TargetCatalogItem = targetCatalogItem;
		}

		public ICatalogItem TargetCatalogItem { get; }
	}
}
