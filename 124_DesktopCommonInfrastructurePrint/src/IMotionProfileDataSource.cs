/*
 * Declares the motion profile print data source. It gives a linear-drive flag, table labels, an
 * overview table, chart data (one version chosen by curve type), the per-profile tables,
 * emergency-stop parameters and the braking ramp image as bytes.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve motion profile specific data that is used during printing
    /// </summary>
    public interface IMotionProfileDataSource : IBaseDataSource
    {
        bool IsLinearDrivenMotionProfile { get; }
        Commons.Printing.MotionProfileProxyClasses.AdditionalLabelsData GetTableLabels();
        TableData GetMotionProfileDataForOverview();
        ChartData GetMotorOutputChart();
        /// <summary>
        /// The curve type string selects which chart is returned.
        /// </summary>
        ChartData GetChartData(string curveType);
        List<Commons.Printing.MotionProfileProxyClasses.MotionProfileTableData> GetMotionProfileTableData();
        PrintableTable<ParameterRow> GetEmergencyStopByConverter();
        byte[] GetBrakingRampImage();
    }
}
