using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;

namespace Cyravex.SelectionTool.Platform.Data.Provider;

/// <summary>
/// Builds product data providers.
/// </summary>
public interface IProductProviderFactory
{
	/// <summary>
	/// Builds the siplus data provider.
	/// </summary>
	/// <param name="productService">The product service.</param>
	/// <param name="productDatabaseService">The product database service.</param>
	/// <param name="groupService">The group service.</param>
	/// <returns>The built siplus data provider.</returns>
	IProductDataProvider BuildSiplusDataProvider(IProductService productService, IProductDatabaseService productDatabaseService, IGroupService groupService);
}
