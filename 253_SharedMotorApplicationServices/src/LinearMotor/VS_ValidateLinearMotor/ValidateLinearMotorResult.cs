/*
 * Holds the outcome of a linear-motor validation: the dimensioning status, the
 * configuration-engine result, the motor currents for the loads, the required output frequency and
 * the electrical braking checks. GetValidationResult folds the dimensioning applicability and the
 * braking sum state into one overall ValidationResult and treats a missing part as an error.
 * CreateWithNullValues gives an empty result, and Clone, Equals and GetHashCode let results be
 * copied and compared.
 */
using System.Collections.Generic;
using DoubleCompare = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;

namespace Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor
{
    /// <summary>Result of the <see cref="SS_ValidateLinearMotor" /> service.</summary>
    public class ValidateLinearMotorResult : EqualityComparerBase<ValidateLinearMotorResult>, ICloneable<ValidateLinearMotorResult>
    {
        /// <summary>
        /// Nothing is validated and every argument may be null, which CreateWithNullValues relies
        /// on.
        /// </summary>
        public ValidateLinearMotorResult (LinearMotorDimensioningStatus dimensioningStatus, ConfigurationEngineServiceResult configurationEngineResult,
                                          MotorCurrentsForLoads currentData, double? requiredOutputFrequency, LinearMotorElectricalBrakingChecksResult brakingCheckResults)
        {
            DimensioningStatus       = dimensioningStatus;
            ConfigurationEngineResult = configurationEngineResult;
            CurrentData              = currentData;
            RequiredOutputFrequency   = requiredOutputFrequency;
            BrakingCheckResults       = brakingCheckResults;
        }

        //-----------------------------------------------------------------------------
        public static ValidateLinearMotorResult CreateWithNullValues()
        {
            // GetValidationResult still works on such a result: both parts are null, so it sums
            // two Error entries.
            return new ValidateLinearMotorResult (null, null, null, null, null);
        }

        //-----------------------------------------------------------------------------
        public LinearMotorDimensioningStatus DimensioningStatus { get; }
        public ConfigurationEngineServiceResult ConfigurationEngineResult { get; }
        public MotorCurrentsForLoads CurrentData { get; }
        public double? RequiredOutputFrequency { get; }
        public LinearMotorElectricalBrakingChecksResult BrakingCheckResults { get; }

        //-----------------------------------------------------------------------------
        public ValidateLinearMotorResult Clone()
        {
            MotorCurrentsForLoads currentData = null;
            if (CurrentData != null)
            {
                // Only CurrentData and ConfigurationEngineResult are cloned; DimensioningStatus
                // and BrakingCheckResults go to the copy as the same references, and the nullable
                // frequency is copied by value.
                currentData = CurrentData.Clone();
            }

            ConfigurationEngineServiceResult clone = null;
            if (ConfigurationEngineResult != null)
            {
                clone = ConfigurationEngineResult.Clone();
            }

            return new ValidateLinearMotorResult (
                DimensioningStatus
              , clone
              , currentData
              , RequiredOutputFrequency
              , BrakingCheckResults
                );
        }

        //--------------------------------------------
        public ValidationResult GetValidationResult()
        {
            // A null DimensioningStatus or BrakingCheckResults becomes ValidationResult.Error
            // instead of being skipped, so the list always holds two entries; for example, a
            // result with a status but no braking checks sums Ok_Applicability together with
            // Error.
            List<ValidationResult> validationResults = new List<ValidationResult> { DimensioningStatus?.Ok_Applicability ?? ValidationResult.Error, BrakingCheckResults?.SumState ?? ValidationResult.Error };
            return Shared.Common.DomainModel.Commons.Enums.SumStateCalculator.GetSumState (validationResults);
        }

        //-----------------------------------------------------------------------------
        public override bool Equals (object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (!(obj is ValidateLinearMotorResult other))
            {
                return false;
            }

            if (!Equals (DimensioningStatus, other.DimensioningStatus))
            {
                return false;
            }

            if (!Equals (ConfigurationEngineResult, other.ConfigurationEngineResult))
            {
                return false;
            }

            if (!Equals (CurrentData, other.CurrentData))
            {
                return false;
            }

            // The optional frequency is compared with DoubleCompare.IsNullableEqual, not with the
            // object.Equals used for the other members.
            if (!DoubleCompare.IsNullableEqual (RequiredOutputFrequency,  other.RequiredOutputFrequency))
            {
                return false;
            }

            if (!Equals (BrakingCheckResults, other.BrakingCheckResults))
            {
                return false;
            }

            return true;
        }

        //-----------------------------------------------------------------------------
        public override int GetHashCode()
        {
            // Adds the same five members that Equals compares, including the nullable frequency.
            System.HashCode hash = new System.HashCode();
            hash.Add (DimensioningStatus);
            hash.Add (ConfigurationEngineResult);
            hash.Add (CurrentData);
            hash.Add (RequiredOutputFrequency);
            hash.Add (BrakingCheckResults);

            return hash.ToHashCode();
        }
    }
}
