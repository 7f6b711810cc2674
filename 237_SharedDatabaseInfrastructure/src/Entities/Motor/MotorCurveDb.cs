/*
 * Motor curve entity: a text characteristic id, a shift factor, continuous, maximum and
 * voltage-limit curves built from 2D points, and reference voltages. It also holds the link rows
 * to operational records.
 */
using Shared.Database.Infrastructure.Entities.Common;
using System.Collections.Generic;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorCurveDb : IAutoGenerateId
    {
        public MotorCurveDb()
        {
            // Starts empty, so links can be added without a null check.
            Operational = new List<MotorCurveCombinationDbBase>();
        }

        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string CharacteristicId { get; set; }
        public double MaxCurveShiftFactor { get; set; }
        public CurveDataDb<CurvePoint2DDb>? ContinuousMotorCurve { get; set; }
        public CurveDataDb<CurvePoint2DDb>? MaxMotorCurve { get; set; }
        public CurveDataDb<CurvePoint2DDb>? VoltageLimitCurve { get; set; }
        public double ReferenceVoltage { get; set; }
        /// <summary>
        /// Optional, unlike ReferenceVoltage above, so readers must handle null here.
        /// </summary>
        public double? ReferenceVoltageContinuous { get; set; }

        // Connected tables
        public IList<MotorCurveCombinationDbBase> Operational { get; set; }
    }
}
