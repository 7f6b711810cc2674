/*
 * Holds five load-cycle duration factor curves of 2D points for one IgbtType, and only the
 * property-name suffixes tell them apart. There is no Id, so IgbtType is the only identifying
 * value shown.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class IgbtDeratingCurvesDb
    {
        public int IgbtType { get; set; }
        public CurveDataDb<CurvePoint2DDb> LoadCycleDurationFactor_1_5 { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> LoadCycleDurationFactor_2_0 { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> LoadCycleDurationFactor_3_0 { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> LoadCycleDurationFactor_4_5 { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> LoadCycleDurationFactor_6_0 { get; set; } = null!;
    }
}
