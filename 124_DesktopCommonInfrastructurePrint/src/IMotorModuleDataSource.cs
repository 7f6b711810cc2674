using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve motor module specific data that is used during printing.
    /// </summary>
    public interface IMotorModuleDataSource : IBaseDataSource
    {
        /// <summary>
        /// Every section is read for the given motor module accessor.
        /// </summary>
        TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor);
        TableData GetArticleNumbers(IReadOnlyAccessor accessor);
        CatalogData GetCatalogData(IReadOnlyAccessor accessor);
        DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor);
        DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor);
        byte[] GetProductImage(IReadOnlyAccessor accessor);
    }
}
