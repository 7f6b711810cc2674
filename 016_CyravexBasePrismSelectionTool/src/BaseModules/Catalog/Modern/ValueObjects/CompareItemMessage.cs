/*
 * Catalog message that also carries the catalog item view model to compare, alongside the sender
 * and the meta-info token it passes to the base.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects
{
	using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
	using ViewModels.Details;

	internal class CompareItemMessage : CatalogMessage
	{
		public CompareItemMessage(object sender, CatalogMetaInfos token, CatalogItemViewModel catalogItem)
			: base(sender, token)
		{
			CatalogItem = catalogItem;
		}

		public CatalogItemViewModel CatalogItem { get; private set; }
	}
}
