/*
 * Abstract link row between an operational record and a motor curve. Each end is held as an
 * integer key together with its navigation property.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public abstract class MotorCurveCombinationDbBase
    {
        public int OperationalId { get; set; }
        public MotorOperationalDbBase? Operational { get; set; }

        public int CurveId { get; set; }
        public MotorCurveDb? Curve { get; set; }
    }
}
