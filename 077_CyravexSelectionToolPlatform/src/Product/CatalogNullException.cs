/*
 * Argument exception that keeps the catalog entity it concerns, readable afterwards through
 * CatalogEntity.
 */
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
namespace Cyravex.SelectionTool.Platform.Product;

public class CatalogNullException : ArgumentException
{
    public CatalogItemEntity CatalogEntity { get; }

    public CatalogNullException(CatalogItemEntity catalogEntity, string message) : base(message)
    {
        CatalogEntity = catalogEntity;
    }
}
