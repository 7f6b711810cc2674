using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;


namespace Shared.Motor.DomainServices.MotorCalculations
{
    /// <summary>
    /// Outcome of a thermal check: load point, matching curve point, utilization and its
    /// validation.
    /// </summary>
    internal readonly struct ThermalCheckResults
    {
        public ThermalCheckResults(CurvePoint2D thermalLoadPoint,
                                   CurvePoint2D continuousCurvePointAtThermalLoadPoint, double? thermalUtilization, ValidationResult okThermalUtilization)
        {
            ThermalLoadPoint = thermalLoadPoint;
            ContinuousCurvePointAtThermalLoadPoint = continuousCurvePointAtThermalLoadPoint;
            ThermalUtilization = thermalUtilization;
            OkThermalUtilization = okThermalUtilization;
        }

        // Operating point that is decisive for the motor temperature.
        // X axis: rotational speed at motor output in min-1; Y axis: torque at the motor output in Nm.
        // Has a value only in case of L-> Lm-> fm or L-> fthermal -> Lm-> fm operation.
        public CurvePoint2D? ThermalLoadPoint { get; }

        // Point on the continuous operating curve that corresponds to the thermal load point.
        // X axis: rotational speed at motor output in min-1; Y axis: torque at the motor output in Nm.
        public CurvePoint2D? ContinuousCurvePointAtThermalLoadPoint { get; }

        // Available thermal torque = thermal load point (Y axis; at 100% thermal utilization).
        public double? AvailableThermalTorque =>
            ThermalLoadPoint?.Y * 100 / ThermalUtilization;

        // Thermal utilization (in %) = thermal load point (at 100% thermal utilization) / continuous operating curve
        public double? ThermalUtilization { get; }

        // Checking utilization point in relation to the continuous operating curve
        public ValidationResult OkThermalUtilization { get; }
    }
}
