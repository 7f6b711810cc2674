/*
 * Holds, read-only, the motor values the thermal model reads, set once through a single positional
 * constructor, together with the point type of the winding temperature curve. Neither class checks
 * its inputs: the constructor accepts any numbers, and the curve list is kept as the reference
 * passed in.
 */
namespace Shared.Motor.DomainServices.ThermalModel.MotorDataStructures
{
    /// <summary>
    /// Nameplate data of one motor as the thermal model needs it; speeds in 1/min, inductances in H.
    /// The constructor's order must match its callers.
    /// </summary>
    public class ThermalCalculationMotorProductData
    {
        public int PolePairs { get; }
        public double RatedSpeed { get; }
        public double MaxSpeed { get; }
        /// <summary>
        /// The list itself is stored, not a copy, so the caller must not change it after
        /// construction if the data is to stay fixed.
        /// </summary>
        public IReadOnlyList<CurvePoint> WindingTempCurve { get; }
        public bool IsWindingCold { get; }
        public double MaxCurrent { get; }
        public double StrandResistanceCold { get; }
        public double InductanceAtIk { get; }
        public double InductanceAtImax { get; }
        public double Inductance { get; }
        public double ShortCircuitCurrent { get; }
        public double StallCurrent { get; }
        public double TorqueConstantAtI0 { get; }
        public double TorqueConstantAtIMax { get; }
        public double VoltageConstant { get; }
        public bool IsRotorCold { get; }

        /// <summary>
        /// Ten of the parameters in a row, from maxCurrent to voltageConstant, are doubles, so an
        /// argument put in the wrong place among them still compiles. Callers that write named
        /// arguments are protected against this.
        /// </summary>
        public ThermalCalculationMotorProductData(int polePairs, double ratedSpeed, double maxSpeed,
            IReadOnlyList<CurvePoint> windingTempCurve, bool isWindingCold, double maxCurrent,
            double strandResistanceCold, double inductanceAtIk, double inductanceAtImax, double inductance,
            double shortCircuitCurrent, double stallCurrent, double torqueConstantAtI0, double torqueConstantAtIMax,
            double voltageConstant, bool isRotorCold)
        {
            PolePairs = polePairs;
            RatedSpeed = ratedSpeed;
            MaxSpeed = maxSpeed;
            WindingTempCurve = windingTempCurve;
            IsWindingCold = isWindingCold;
            MaxCurrent = maxCurrent;
            StrandResistanceCold = strandResistanceCold;
            InductanceAtIk = inductanceAtIk;
            InductanceAtImax = inductanceAtImax;
            Inductance = inductance;
            ShortCircuitCurrent = shortCircuitCurrent;
            StallCurrent = stallCurrent;
            TorqueConstantAtI0 = torqueConstantAtI0;
            TorqueConstantAtIMax = torqueConstantAtIMax;
            VoltageConstant = voltageConstant;
            IsRotorCold = isRotorCold;
        }
    }

    /// <summary>
    /// One point of the winding temperature curve: X speed in 1/min, Y temperature.
    /// </summary>
    public class CurvePoint
    {
        public double X { get; }
        public double Y { get; }

        /// <summary>
        /// Immutable once built; no ordering of points by X is enforced here.
        /// </summary>
        public CurvePoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
