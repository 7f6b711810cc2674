/*
 * Declares the axis overview print data source. It gives mechanical system flags and data, motion
 * profile and inertia tables, motor and converter overview data, motion control, certificate and
 * safety tables, and the motor output chart. The mechanics state is the only member that takes an
 * accessor.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve overview specific data that is used during printing
    /// </summary>
    public interface IOverviewDataSource : IBaseDataSource
    {
        bool HasMechanicalSystem { get; }
        bool IsRotaryMechanicalSystem { get; }
        MechanicsData GetMechanicsData();
        TableData GetMotionProfileData();
        PrintableTable<ParameterRow> GetInertiaData();
        /// <summary>
        /// Needs the accessor to work out the state, unlike the other overview members.
        /// </summary>
        OverallState GetMechanicsState(IReadOnlyAccessor accessor);
        MotorOverviewData GetMotorDriveData();
        ConverterOverviewData GetConverterData();
        TableData GetMotionControlData();
        TableData GetProductCertificateData();
        TableData GetSafetyFeaturesData();
        ChartData GetMotorOuptutChart();
    }
}
