/*
 * Migrates a line module to its successor product. It reads the current configuration's order
 * numbers, looks up a successor order number, and loads the successor line module for that number
 * at the DC link's line voltage. It then builds the full article number and, when asked, stores
 * the result on the line module. It returns the migrated product pair, error message keys and
 * remark messages. SetUpdatedArticles supplies the articles that a storing call passes along.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common;

namespace Desktop.Converter.UI.Backend.LineModule;

public class LineModuleProductMigrator : IProductMigrator
{
    private readonly IDCLink _dcLink;
    private readonly ILineModule _lineModule;

    private IReadOnlyList<UpdatedDeviceArticles> _updatedArticles;
    private IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    private IDBAdapterForLineModules DbAdapterForLineModules { get; }
    private IDCLinkForLineModuleFactory DcLinkDataFactory { get; }

    public LineModuleProductMigrator(IDCLink dcLink,
        ILineModule lineModule,
        IDBAdapterForSysConstr dbAdapterForSysConstr,
        IDBAdapterForLineModules dbAdapterForLineModules,
        IDCLinkForLineModuleFactory dcLinkDataFactory)
    {
        _dcLink = dcLink;
        _lineModule = lineModule;
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        DbAdapterForLineModules = dbAdapterForLineModules;
        DcLinkDataFactory = dcLinkDataFactory;
    }

    public (IEnumerable<MigratedProduct> migratedProduct, IEnumerable<string> errorMessages, IEnumerable<string> remarkMessage) MigrateProducts(bool store)
    {
        // Message key returned as the only error when no successor number exists or no line module
        // matches it.
        const string productNotMigratableMessage = "Sizer_ID_Error_Product_Migration";

        // Get the old device material numbers
        var orderNumbers = ((IReadOnlyBaseConverter)_lineModule).GetOrderNumbersForConfiguration();

        if (orderNumbers is null)
        {
            // Without order numbers there is nothing to migrate, so all three sequences are empty
            // and no error is reported.
            return (Enumerable.Empty<MigratedProduct>(), Enumerable.Empty<string>(), Enumerable.Empty<string>());
        }

        // Determine the updated article numbers
        var migratedProduct = DbAdapterForSysConstr.GetSuccessorProduct(orderNumbers.PrimaryOrderNumber, string.Empty);

        // Covers both a null lookup result and an empty successor number.
        if (string.IsNullOrEmpty(migratedProduct?.SuccessorOrderNumber))
        {
            return (Enumerable.Empty<MigratedProduct>(), new[] { productNotMigratableMessage }, Enumerable.Empty<string>());
        }

        // The successor lookup needs the line voltage of this line module's DC link, taken from
        // its dimensioning-spec provider.
        var voltage = DcLinkDataFactory.GetDimSpecProvider(_dcLink.Id).LineVoltage;
        var newLineModule = DbAdapterForLineModules.GetLineModuleByOrderNumber(migratedProduct.SuccessorOrderNumber, voltage);

        if (newLineModule is null)
        {
            return (Enumerable.Empty<MigratedProduct>(), new[] { productNotMigratableMessage }, Enumerable.Empty<string>());
        }

        // An empty suffix list and empty extension text mean the full article number is built from
        // the successor number alone.
        var suffixes = new List<string>(Enumerable.Empty<string>());
        var fullMlfb = SuccessorProductHelper.BuildFullArticleOrdNbWithExtensionTexts(migratedProduct.SuccessorOrderNumber,
            suffixes,
            string.Empty);

        // With store false the same result is returned, but the line module is left unchanged.
        if (store)
        {
            _lineModule.SetMigratedLineModuleProduct(migratedProduct.SuccessorOrderNumber, fullMlfb, newLineModule, _updatedArticles);
        }

        // Both numbers get hyphens added, and the successor's migration message becomes the single
        // remark.
        return (new List<MigratedProduct>
            {
                new(ArticleWithQuantity.AddHyphens(orderNumbers.PrimaryOrderNumber), ArticleWithQuantity.AddHyphens(fullMlfb))
            },
            Enumerable.Empty<string>(),
            new[] { migratedProduct.MigrationMessage });
    }

    /// <summary>
    /// Stored as given, including null, and read only when MigrateProducts is called with store
    /// true.
    /// </summary>
    public void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles) => _updatedArticles = updatedArticles;
}
