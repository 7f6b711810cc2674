/*
 * Catalog node that fetches its children from the product service for the same device type, with
 * its own CatalogItem as the parent. Only children that pass MetaInfos.Filter and contain an
 * article are kept.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public class CatalogItemsViewModel : CatalogItemViewModelBase
	{
		private readonly ArticleChooserMetaInfos _metaInfos;

		public CatalogItemsViewModel(ArticleChooserMetaInfos metaInfos, CatalogItem catalogItem) : base(catalogItem)
		{
			_metaInfos = metaInfos;
		}

		protected override IEnumerable<CatalogItemViewModelBase> GetChildren(CatalogItem parentCatalogItem)
		{
			return _metaInfos.ProductService.GetCatalog(_metaInfos.DeviceTypeId, parentCatalogItem)
				.Select(catalogItem => new CatalogItemsViewModel(_metaInfos, catalogItem))
				.Where(HasModules);
		}

		private bool HasModules(CatalogItemsViewModel item)
		{
			// HasArticles recurses, so filtering a child loads its descendants until an article is
			// found.
			return _metaInfos.Filter(item.CatalogItem) && item.HasArticles;
		}
	}
}
