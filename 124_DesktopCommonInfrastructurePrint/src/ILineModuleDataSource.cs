/*
 * Declares the line module print data source. Its product report sections take the accessor to
 * print; the assigned control unit id and the common overview text take no argument; and the
 * combined overview details are looked up by axis id. The shared properties, labels and state come
 * from IBaseDataSource.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve line module specific data that is used during printing.
    /// </summary>
    public interface ILineModuleDataSource : IBaseDataSource
    {
        string GetAssignedControlUnitId();
        string GetLineModuleTextForCommonOverview();
        /// <summary>
        /// Takes an axis id, so the line module data is fetched for the given axis.
        /// </summary>
        ConverterOverviewData GetCombiOverviewDetails(string axisId);
        TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor);
        TableData GetArticleNumbers(IReadOnlyAccessor accessor);
        CatalogData GetCatalogData(IReadOnlyAccessor accessor);
        DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor);
        DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor);
        byte[] GetProductImage(IReadOnlyAccessor accessor);
    }
}
