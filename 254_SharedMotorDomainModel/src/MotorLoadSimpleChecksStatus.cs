/*
 * Holds two motor load check results, maximum mechanical torque and maximum speed, and folds them
 * into one combined result through the shared sum-state calculator.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    public class MotorLoadSimpleChecksStatus
    {
        public MotorLoadSimpleChecksStatus(
            ValidationResult ok_Mot_Torque_Max_Mechanic,
            ValidationResult ok_Mot_Speed_Max)
        {
            Ok_Mot_Torque_Max_Mechanic = ok_Mot_Torque_Max_Mechanic;
            Ok_Mot_Speed_Max = ok_Mot_Speed_Max;
        }

        public ValidationResult Ok_Mot_Torque_Max_Mechanic { get; }

        public ValidationResult Ok_Mot_Speed_Max { get; }

        public ValidationResult SumState
        {
            get
            {
                // Recomputed from both checks on each read; since both are get-only and set once
                // in the constructor, it never changes for an instance.
                return SumStateCalculator.GetSumState(new List<ValidationResult>
                    {
                        Ok_Mot_Torque_Max_Mechanic,
                        Ok_Mot_Speed_Max
                    });
            }
        }
    }
}
