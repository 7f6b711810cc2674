/*
 * Holds one curve pair, continuous and maximum, at a reference voltage. Operational holds the
 * combination rows that tie this curve to operational records.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.LinearMotor;

public class LinearMotorCurveDb : IAutoGenerateId
{
    public LinearMotorCurveDb()
    {
        // Operational starts as an empty list, so combinations can be added to a new curve without
        // a null check.
        this.Operational = new List<LinearMotorCurveCombinationDb>();
    }

    public int Id { get; set; }

    public string CharacteristicId { get; set; }

    public double ReferenceVoltage { get; set; }

    public double MaxCurveShiftFactor { get; set; }

    public CurveDataDb<CurvePoint2DDb> ContinuousMotorCurve { get; set; }

    public CurveDataDb<CurvePoint2DDb> MaxMotorCurve { get; set; }

    public IList<LinearMotorCurveCombinationDb> Operational { get; set; }
}
