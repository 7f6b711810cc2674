/*
 * Declares the axis print data source. On top of the shared IBaseDataSource sections, it gives
 * axis flags, the axis name, the overview tables for motion control, certificates and safety,
 * device status messages, the mechanics state, and texts for the common overview.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve axis specific data that is used during printing
    /// </summary>
    public interface IAxisDataSource : IBaseDataSource
    {
        string GetName();
        bool IsAxis4DriveSystem { get; }
        bool IsMultiAxis { get; }
        TableData GetMotionControlDataForOverview();
        /// <summary>
        /// Takes the accessor whose status messages are gathered, unlike the parameterless overview
        /// tables.
        /// </summary>
        DeviceStatusMessagesData GetAllDeviceStatusMessages(IReadOnlyAccessor accessor);
        TableData GetProductCertificateDataForOverview();
        TableData GetSafetyFeaturesDataForOverview();
        OverallState GetMechanicsStateForOverview(IReadOnlyAccessor accessor);
        string GetPowerUnitTypeFromPortfolio();
        string GetRegenerativeTextForCommonOverview();
    }
}
