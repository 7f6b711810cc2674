/*
 * Copies thermal results from a rotary dimensioning result into settable nullable doubles at
 * construction. Each value is read through a null-conditional chain, so a null result or link
 * yields null.
 */
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    //Note: this is a proxy class
    public class MotorEffectiveValuesData
    {
        public double? AvailableEffectiveTorque { get; set; }

        public double? EffectiveTorqueUtilization { get; set; }

        public double? EffectiveCurrent { get; set; }

        public double? TorqueAtThermalLoadPoint { get; set; }

        public double? SpeedAtThermalLoadPoint { get; set; }

        public MotorEffectiveValuesData(MotorCompleteDimensioningData dimensioningData)
        {
            // Y of the thermal load point goes to the torque value and X, below, to the speed
            // value. The available torque comes from the continuous-curve point at that load
            // point, not from the load point itself.
            TorqueAtThermalLoadPoint = dimensioningData?.DimensioningResults?.ThermalLoadPoint?.Y;
            AvailableEffectiveTorque = dimensioningData?.DimensioningResults?.ContinuousCurvePointAtThermalLoadPoint?.Y;
            EffectiveTorqueUtilization = dimensioningData?.DimensioningResults?.ThermalUtilization;
            EffectiveCurrent = dimensioningData?.MotorCurrents?.CurrentsForLoad?.EffectiveCurrentForLoad;
            SpeedAtThermalLoadPoint = dimensioningData?.DimensioningResults?.ThermalLoadPoint?.X;
        }
    }
}
