namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
	using System.Collections.Generic;
	using Cyravex.Business.SelectionTool.Model;

	/// <summary>
	/// Provides an abstraction of an extractor for articles of a device.
	/// </summary>
	internal interface IArticleProvider
	{
		/// <summary>
		/// Function to retrieve all available articles of a given device.
		/// </summary>
		/// <param name="fromDevice">The device to retrieve articles from.</param>
		/// <returns>The articles of the device.</returns>
		IEnumerable<Article> GetArticles(Device fromDevice);
	}
}
