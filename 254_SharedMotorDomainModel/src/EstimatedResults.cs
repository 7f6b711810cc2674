/*
 * Holds estimated thermal utilization (unadjusted and adjusted) and torque utilization values,
 * with two validation flags that start as Ok. DimensioningStatus combines both flags through
 * SumStateCalculator each time it is read, so it follows later changes to either flag.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    public class EstimatedResults
    {
        public ValidationResult OkThermalUtilization { get; set; } = ValidationResult.Ok;

        public ValidationResult DimensioningStatus
        {
            get { return SumStateCalculator.GetSumState(new List<ValidationResult>() { this.OkThermalUtilization, this.OkUtilizationOfMaxPossibleTorque }); }
        }

        public double ThermalUtilizationUnadjusted { get; set; }

        public double ThermalUtilizationAdjusted { get; set; }

        public double UtilizationOfMaxPossibleTorque { get; set; }

        public ValidationResult OkUtilizationOfMaxPossibleTorque { get; set; } = ValidationResult.Ok;

    }
}
