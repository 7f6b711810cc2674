/*
 * Combines the two parts of a linear motor load check, the electrical braking checks and the
 * load-cycle check, into one result. Either part may be null, and SumState merges the sum states
 * of the parts that are present.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.LinearMotor;

namespace Shared.Motor.DomainModel.LinearMotorCheckResults
{
    public class LinearMotorCheckAgainstLoadsResult
    {
        public LinearMotorCheckAgainstLoadsResult(
            LinearMotorElectricalBrakingChecksResult motorCheckAgainstElectricalBrakingRampResult,
            LinearMotorCheckAgainstLoadCycleResult motorCheckAgainstLoadCycleResult)
        {
            MotorCheckAgainstElectricalBrakingRampResult = motorCheckAgainstElectricalBrakingRampResult;
            MotorCheckAgainstLoadCycleResult = motorCheckAgainstLoadCycleResult;
        }
        public LinearMotorElectricalBrakingChecksResult? MotorCheckAgainstElectricalBrakingRampResult { get; }
        public LinearMotorCheckAgainstLoadCycleResult? MotorCheckAgainstLoadCycleResult { get;  }

        public ValidationResult SumState
        {
            get
            {
                // If both parts are null, the list stays empty and is still passed to GetSumState.
                // The load-cycle part's MotorDimensioningStatusLoadMotor is dereferenced without a
                // check, so a present load-cycle result must carry a status.
                var states = new List<ValidationResult>();
                if (this.MotorCheckAgainstElectricalBrakingRampResult is not null)
                {
                    states.Add(MotorCheckAgainstElectricalBrakingRampResult.SumState);
                }
                if (this.MotorCheckAgainstLoadCycleResult is not null)
                {
                    states.Add(MotorCheckAgainstLoadCycleResult.MotorDimensioningStatusLoadMotor.SumState);
                }

                return SumStateCalculator.GetSumState(states);
            }
        }
    }
}
