using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Desktop.Common.UI.Backend.Controller.MigrateProducts;

/// <summary>
/// Replaces the discontinued products of a device by their successors. With store false it only
/// lists what it would migrate (a dry run for the pop-up); with store true it writes the successors.
/// </summary>
public interface IProductMigrator
{
    (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store);

    void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
}
