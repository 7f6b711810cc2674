using JetBrains.Annotations;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Shared.Common.DomainModel.Commons.Annotations;

namespace Desktop.Motor.UI.Printing.DataCollector.Interfaces
{
    /// <summary>
    /// Every member is marked NotNull, so implementations must return an empty row list or empty
    /// chart data rather than null. This differs from the report head collectors, which return null
    /// when no device is set.
    /// </summary>
    public interface IDimensioningData : IDataInitialize
    {
        /// <summary>Collects the load duty point value rows</summary>
        /// <returns></returns>
        [NotNull]
        DataRowList<OperationPoint> CollectOperationPoints();

        /// <summary>
        /// Collects the motor utilization
        /// </summary>
        [NotNull]
        DataRowList<UtilizationDataRow> CollectMotorUtilization();

        /// <summary>
        /// Collects the gear box utilization
        /// </summary>
        [NotNull]
        DataRowList<UtilizationDataRow> CollectGearBoxUtilization();

        /// <summary>
        /// Collects the mechanical brake utilization
        /// </summary>
        [NotNull]
        DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization();

        /// <summary>
        /// Collects the motor inertia related data
        /// </summary>
        [NotNull]
        DataRowList<ParameterRow> CollectMotorInertia();

        /// <summary>
        /// Collects the motor speed related data
        /// </summary>
        [NotNull]
        DataRowList<ParameterRow> CollectMotorSpeed();

        /// <summary>
        /// Collects the motor current related data. Like the other members, it must not return
        /// null.
        /// </summary>
        [NotNull]
        DataRowList<ParameterRow> CollectMotorCurrents();

        /// <summary>
        /// Collects the braking resistor utilization and related data
        /// </summary>
        [NotNull]
        DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization();

        /// <summary>
        /// Collects the braking resistor data according to Library 0016 by using the pre-configured axis by constructor.
        /// </summary>
        [NotNull]
        DataRowList<ParameterRow> CollectBrakingResistorData();

        /// <summary>Collects the chart data for load and duty diagrams</summary>
        /// <returns></returns>
        [NotNull]
        ChartData CollectChartData();
    }
}
