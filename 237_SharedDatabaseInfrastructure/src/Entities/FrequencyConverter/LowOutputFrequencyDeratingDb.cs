/*
 * Holds low-output-frequency derating curves for one IgbtType, one curve per pulse frequency named
 * in the property. Rows are told apart by occurrence percentage, overload flag and overload
 * duration range.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class LowOutputFrequencyDeratingDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public int IgbtType { get; set; }
        public double OccurrencePercentageGreaterThan { get; set; }
        public bool IsOverload { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a row can leave the duration range open.
        /// </summary>
        public double? OverloadDurationFrom { get; set; }
        public double? OverloadDurationTo { get; set; }
        public CurveDataDb<CurvePoint2DDb> DeratingFrequencyFactor_1_25kHz { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> DeratingFrequencyFactor_2_0kHz { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> DeratingFrequencyFactor_2_5kHz { get; set; } = null!;
        /// <summary>
        /// This three-state flag sits among the curves; null stays distinct from false.
        /// </summary>
        public bool? IsSynchronousMotor { get; set; }
        public CurveDataDb<CurvePoint2DDb> DeratingFrequencyFactor_4_0kHz { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> DeratingFrequencyFactor_4_0_plus_kHz { get; set; } = null!;
    }
}
