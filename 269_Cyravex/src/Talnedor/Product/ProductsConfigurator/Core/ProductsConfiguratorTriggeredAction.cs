/*
 * Base for products configurator triggered actions. It keeps the meta infos for subclasses, and
 * IsPrefered returns false for every id.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.ProductsConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.ProductsConfigurator.Core
{
	/// <summary>
	///     Basisklasse für TriggeredActions für die Produktkonfiguratoren (SOFT, RIPC, ...).
	/// </summary>
	internal abstract class ProductsConfiguratorTriggeredAction : TriggeredActionBase
	{
		protected ProductsConfiguratorTriggeredAction(ProductsConfiguratorMetaInfos metaInfos)
		{
			ProductsConfiguratorMetaInfos = metaInfos;
		}

		protected ProductsConfiguratorMetaInfos ProductsConfiguratorMetaInfos { get; }

		protected override bool IsPrefered(string id)
		{
			return false;
		}
	}
}
