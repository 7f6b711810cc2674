/*
 * Concrete chooser whose top level keeps only the root catalog items that pass MetaInfos.Filter
 * and have an article somewhere beneath them. Each is wrapped in a CatalogItemsViewModel, which
 * loads its own children the same way.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels
{
	public class CatalogItemChooserViewModel : ArticleChooserViewModel
	{
		public CatalogItemChooserViewModel(ArticleChooserMetaInfos metaInfos) : base(metaInfos)
		{
		}

		protected override IEnumerable<CatalogItemViewModelBase> GetFilteredCatalogItems(IEnumerable<CatalogItem> deviceTypeCatalog)
		{
			return deviceTypeCatalog.Select(catalogItem => new CatalogItemsViewModel(MetaInfos, catalogItem))
				.Where(item => MetaInfos.Filter(item.CatalogItem) && item.HasArticles);
		}
	}
}
