/*
 * Abstract base for products configurator factories that also acts as its own model initializer,
 * since ModelInitializer returns this instance. Subclasses supply the article actions, the
 * triggered actions and the root graph. The meta infos passed to the constructor are kept for
 * them.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Core
{
	/// <summary>
	///     Stellt die Fabrikationsmöglichkeiten der Engine bereit.
	/// </summary>
	public abstract class ProductsConfiguratorFactory :
		ModelInitializer,
		IUserSelectionConfiguratorFactory
	{
		protected ProductsConfiguratorFactory(ProductsConfiguratorMetaInfos metaInfos)
		{
			ProductsConfiguratorMetaInfos = metaInfos;
		}

		public IModelInitializer ModelInitializer => this;

		public abstract IEnumerable<IArticleAction> ArticleActions { get; }
		public abstract IEnumerable<ITriggeredAction> TriggeredActions { get; }

		protected ProductsConfiguratorMetaInfos ProductsConfiguratorMetaInfos { get; }

		public abstract IGraph CreateRootGraph();

		/// <summary>
		/// Optional booleans are cleared by calling ClearValue on the option itself.
		/// </summary>
		protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
		{
			option.ClearValue();
		}
	}
}
