/*
 * Declares the frequency converter print data source. Apart from the shared sections, each member
 * takes the accessor to print and returns one section of its product report: descriptive tables,
 * catalog data, utilization rows, braking-resistor catalog and suitability rows, details and
 * options, or the product image as a byte array.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve converter specific data that is used during printing
    /// </summary>
    public interface IFreqConvDataSource : IBaseDataSource
    {
        TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor);
        TableData GetArticleNumbers(IReadOnlyAccessor accessor);
        CatalogData GetCatalogData(IReadOnlyAccessor accessor);
        TableData GetOperatingConditions(IReadOnlyAccessor accessor);
        DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor);
        /// <summary>
        /// Braking-resistor sections come separately from the converter's own catalog and
        /// utilization data.
        /// </summary>
        CatalogData GetBrakingResistorCatalogData(IReadOnlyAccessor accessor);
        DataRowList<UtilizationDataRow> GetBrakingResistorSuitabilityData(IReadOnlyAccessor accessor);
        DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor);
        byte[] GetProductImage(IReadOnlyAccessor accessor);
    }
}
