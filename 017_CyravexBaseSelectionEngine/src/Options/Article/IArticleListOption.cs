using System;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Options.Article
{
	/// <summary>
	/// A collection option that can ask its owner to load prices for its articles.
	/// </summary>
	public interface IArticleListOption : ICollectionOption
	{
		/// <summary>
		/// Triggered when prices are requested.
		/// </summary>
		event EventHandler<RequestLoadPricesEventArgs> RequestLoadPrices;
	}
}
