/*
 * Combines a motor's electrical braking ramp check and its load cycle check into one result and
 * derives an overall validation state from the parts that are present. The copy methods keep the
 * braking ramp part as the same instance and forward to the load cycle result's copy methods.
 * SumState collects the state of each non-null part and passes that list to SumStateCalculator.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainModel.MotorCheckResults
{
    public class MotorCheckAgainstLoadsResult
    {
        /// <summary>
        /// Either argument may be null; SumState skips a null part and the copy methods carry it
        /// through.
        /// </summary>
        public MotorCheckAgainstLoadsResult(MotorCheckAgainstElectricalBrakingRampResult motorCheckAgainstElectricalBrakingRampResult, MotorCheckAgainstLoadcycleResult motorCheckAgainstLoadcycleResult)
        {
            MotorCheckAgainstElectricalBrakingRampResult = motorCheckAgainstElectricalBrakingRampResult;
            MotorCheckAgainstLoadcycleResult = motorCheckAgainstLoadcycleResult;
        }

        public MotorCheckAgainstElectricalBrakingRampResult MotorCheckAgainstElectricalBrakingRampResult { get; }
        public MotorCheckAgainstLoadcycleResult MotorCheckAgainstLoadcycleResult { get; }

        /// <summary>
        /// Only the load cycle part changes; for example, a source whose load cycle part is null
        /// yields a copy whose load cycle part is also null, because the nested copy method returns
        /// null for null.
        /// </summary>
        public static MotorCheckAgainstLoadsResult CreateCopyWithSpeedUtilizationData(MotorCheckAgainstLoadsResult source, ValidationResult okSpeedUtilization, double? speedUtilization)
        {
            if (source == null)
            {
                return null;
            }

            return new MotorCheckAgainstLoadsResult(
                    source.MotorCheckAgainstElectricalBrakingRampResult,
                    MotorCheckAgainstLoadcycleResult.CreateCopyWithSpeedUtilizationData(source.MotorCheckAgainstLoadcycleResult, okSpeedUtilization, speedUtilization)
                );
        }

        /// <summary>
        /// Same shape as the speed variant, with the overload validation and results passed down to
        /// the load cycle part.
        /// </summary>
        public static MotorCheckAgainstLoadsResult CreateCopyWithOverloadUtilizationData(MotorCheckAgainstLoadsResult source, ValidationResult okOverloadUtilization, DimensioningResultsOverload overloadResults)
        {
            if (source == null)
            {
                return null;
            }

            return new MotorCheckAgainstLoadsResult(
                source.MotorCheckAgainstElectricalBrakingRampResult,
                MotorCheckAgainstLoadcycleResult.CreateCopyWithOverloadUtilizationData(source.MotorCheckAgainstLoadcycleResult, okOverloadUtilization, overloadResults)
            );
        }

        public ValidationResult SumState
        {
            get
            {
                // The list holds zero, one or two states; with both parts null it is empty, and
                // SumStateCalculator then decides the outcome.
                List<ValidationResult> sumStates = new List<ValidationResult>();
                if (MotorCheckAgainstElectricalBrakingRampResult != null)
                {
                    sumStates.Add(MotorCheckAgainstElectricalBrakingRampResult.SumState);
                }

                if (MotorCheckAgainstLoadcycleResult != null)
                {
                    // The load cycle result has no SumState of its own, so its state is read from
                    // the dimensioning status it holds.
                    sumStates.Add(MotorCheckAgainstLoadcycleResult.MotorDimensioningStatusLoadMotor.SumState);
                }

                return SumStateCalculator.GetSumState(sumStates);
            }
        }
    }
}
