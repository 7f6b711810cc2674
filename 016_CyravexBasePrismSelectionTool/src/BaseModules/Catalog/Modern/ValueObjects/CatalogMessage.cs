/*
 * Base catalog message that carries a sender and a meta-info token.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects
{
    using Messaging;

	internal class CatalogMessage : Message
	{
		protected CatalogMessage(object sender, CatalogMetaInfos token)
			: base(sender)
		{
			Token = token;
		}

		public object Token { get; }
	}
}
