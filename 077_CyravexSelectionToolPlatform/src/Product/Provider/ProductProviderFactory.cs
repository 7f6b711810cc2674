/*
 * Creates the provider for Siplus articles, passing the three services straight to a new
 * SiplusProductDataProvider on every call, so each caller gets its own instance.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.FeatureFlag;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.Provider;

namespace Cyravex.SelectionTool.Platform.Product.Provider;

public class ProductProviderFactory : IProductProviderFactory
{
    public IProductDataProvider BuildSiplusDataProvider(
        IProductService productService,
        IProductDatabaseService productDatabaseService,
        IGroupService groupService)
    {
        return new SiplusProductDataProvider(productService, productDatabaseService, groupService);
    }
}
