/*
 * Groups the derating curves of one frequency converter. Each curve is a CurveDataDb of 2D points,
 * except the three ambient-condition curves, which use 3D points. FreqConvProductDb holds one of
 * these as its DeratingCurve property.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvDeratingCurveDb
    {
        /// <summary>
        /// The null! initializers leave every curve null until it is assigned; they only silence
        /// the compiler's nullable warning, so a reader must not assume a curve exists.
        /// </summary>
        public CurveDataDb<CurvePoint3DDb> AmbientConditionFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> WaterCoolingFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> LineVoltageFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> PulseFrequencyFactorContinuousCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> PulseFrequencyFactorMaxCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> RotationalSpeedFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> OutputFrequencyFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> BrakingChopper { get; set; } = null!;
        public CurveDataDb<CurvePoint3DDb> AmbientConditionFactorCurrentForHighOverload { get; set; } = null!;
        public CurveDataDb<CurvePoint3DDb> AmbientConditionFactorCurrentForReluctance { get; set; } = null!;
    }
}
