using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve converter specific data that is used during printing
    /// </summary>
    public interface IConverterDataSource : IBaseDataSource
    {
        /// <summary>
        /// Converter data for the axis the factory was created for; the nullable results may be
        /// null when no value exists.
        /// </summary>
        ConverterOverviewData GetConverterOverviewDetails();
        string GetConverterRatedCurrentForCommonOverview();
        string GetPowerUnitForCommonOverview();
        string GetConverterTextForCommonOverview();
        int? GetConverterSeriesId();
        double? GetTerminalVoltage();
        double? GetDcLinkVoltage();
        DatasheetObject GetDatasheetLink();
    }
}
