/*
 * Turns the stored motor validation state and gearbox dimensioning results into one titled
 * calculation result for rotary motors and drive systems. GetValidationState reads the integer
 * stored under "ValMotor_VS", and CreateTstCalculationResult only goes into detail when that state
 * is Done. In the detailed path, the overall result type is the sum state of the collected gearbox
 * results. A message is then picked from an ordered chain of single-status checks, where the first
 * match wins. If no single check matches, the message falls back to one chosen from the result
 * type.
 */
using System;
using Shared.Common.Infrastructure.PropertyNames.Motor;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Shared.Motor.DomainModel.GearedMotor;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.Infrastructure.Rules
{
    public sealed class MotorStatusGearboxValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => this.GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { RotaryMotorDeviceType.SizerDeviceTypeId, DriveSystemDeviceType.SizerDeviceTypeId };
        public override ExtensibleGroupType ExtGroupType => null;
        public override Guid RuleId => Guid.Parse("6c3a6fd5-66f1-11e7-9598-0800200c9a66");
        /// <summary>
        /// This key must match the one read in GetValidationState, so keep the two in step when
        /// renaming.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValMotor_VS" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Without storage there is nothing to read, so the state is Undefined, which
            // CreateTstCalculationResult treats as not Done.
            if (storage == null)
                return ValidationState.Undefined;

            // The stored integer is cast straight to the enum. A missing key gives Undefined.
            return storage.TryGetValue(businessObjectId, "ValMotor_VS", out int validationState) ? (ValidationState)validationState : ValidationState.Undefined;
        }

        protected override Desktop.Common.Infrastructure.Commons.TstCalculationResult CreateTstCalculationResult(
            IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string message = "";
            string title = "ID_ValidationMotor";
            CalculationResultType resultType = CalculationResultType.None;

            // Any state other than Done, including Undefined from a missing key, skips all detail
            // reads and reports a calculation error.
            if (ValidationState.Done != validationState)
            {
                message = "ID_MsgErrorValidationGearBoxAgainstLoad";
                resultType = CalculationResultType.CalculationError;
            }
            else
            {
                // This list feeds only the overall result type at the SumStateCalculator call. The
                // single statuses below pick the message.
                var allValidationResults = new List<ValidationResult>();

                // first collect all simple states
                var ok_Lifetime = ValidationResult.__Uninitialized__;
                var ok_LeverArm = ValidationResult.__Uninitialized__;
                var ok_MaxRadialForce = ValidationResult.__Uninitialized__;
                var ok_MaxTiltingTorque = ValidationResult.__Uninitialized__;
                var ok_SlidingBearingStressGear = ValidationResult.__Uninitialized__;
                var ok_SlidingBearingLubricationOutput = ValidationResult.__Uninitialized__;
                var ok_CrownWheelStressGear = ValidationResult.__Uninitialized__;

                // get gearbox category
                storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.GearboxCategory, out Shared.Common.DomainModel.Commons.Enums.GearboxCategory gearboxCategory);

                // get result for the gearbox dimensioning result
                storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusGearBox, out GearBoxDimensioningStatus resultGearBox);

                // get result for the adapter
                storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusAdapter, out Shared.Motor.DomainModel.GearedMotor.Adapter.GearBoxAdapterDimensioningStatus resultAdapter);

                // Planetary gearboxes take their sum state and single statuses from the planetary
                // details entry. Every other category sums the mechanical gearbox state and the
                // adapter state. The gearbox and adapter statuses read above are still tested for
                // the environment and adapter-torque messages whatever the category.
                if (gearboxCategory == Shared.Common.DomainModel.Commons.Enums.GearboxCategory.Planetary)
                {
                    // If the planetary details entry is missing, nothing is added and every single
                    // status stays __Uninitialized__.
                    if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.PlanetaryGearboxDetailsResults, out PlanetaryGearboxDetailsResults resultsPlanetaryGearBoxes))
                    {
                        allValidationResults.Add(resultsPlanetaryGearBoxes.SumState);

                        // A missing sub-result falls back to __Uninitialized__, which matches none
                        // of the Error or Warning tests in the message chain.
                        ok_Lifetime = resultsPlanetaryGearBoxes.LifetimeResults?.LifetimeStatus ?? ValidationResult.__Uninitialized__;
                        ok_LeverArm = resultsPlanetaryGearBoxes.LeverArm?.Status ?? ValidationResult.__Uninitialized__;
                        ok_MaxRadialForce = resultsPlanetaryGearBoxes.MaxRadialForce?.Status ?? ValidationResult.__Uninitialized__;
                        ok_MaxTiltingTorque = resultsPlanetaryGearBoxes.MaxTiltingTorque?.Status ?? ValidationResult.__Uninitialized__;
                        ok_SlidingBearingStressGear = resultsPlanetaryGearBoxes.LifetimeResults?.InnerSlidingBearingStatus ?? ValidationResult.__Uninitialized__;
                        ok_SlidingBearingLubricationOutput = resultsPlanetaryGearBoxes.LifetimeResults?.OutputSlidingBearingStatus ?? ValidationResult.__Uninitialized__;
                        ok_CrownWheelStressGear = resultsPlanetaryGearBoxes.LifetimeResults?.CrownWheelStatus ?? ValidationResult.__Uninitialized__;
                    }
                }
                else
                {
                    if (resultGearBox != null)
                    {
                        allValidationResults.Add(resultGearBox.Mechanical.SumState);
                    }

                    if (resultAdapter != null)
                    {
                        allValidationResults.Add(resultAdapter.SumState);
                    }
                }

                // The overall result type comes only from the collected sum states. The message
                // chain below changes it only for the environment error.
                resultType = GetTstCalculationResultTypeForValidationResult(SumStateCalculator.GetSumState(allValidationResults));

                // check the single statuses
                if (storage.TryGetValue(businessObjectId, MotorStoragePropertyNames.DimensioningStatusProductAvailableInDataBase, out int dimensioningStatusProductAvailableInDataBase) && dimensioningStatusProductAvailableInDataBase != (int)ValidationState.Done)
                {
                    // Any stored value other than Done, for example Failed, selects this message.
                    // A missing key skips the branch. The result type keeps its summed value.
                    message = "ID_Product_Not_Available";
                }
                else if (resultGearBox?.DimSpecsAndPortfolio?.DimensioningStatusEnvironment?.SumState == ValidationResult.Error)
                {
                    message = "ID_MsgErrorGearboxEnvironment";
                    // This is the only single-status branch that overrides the summed result type,
                    // forcing Error even when the sum was milder.
                    resultType = CalculationResultType.Error;
                }
                else if (resultAdapter?.Ok_Adapter_Torque_Continuous == ValidationResult.Error)
                {
                    // The null-conditional read makes a missing adapter status compare as null, so
                    // this branch does not match.
                    message = "ID_MsgErrorMaxAdapterTorque";
                }
                else if (ok_LeverArm == ValidationResult.Error)
                {
                    // The ok_ statuses below are set only on the planetary path. For other
                    // categories they stay __Uninitialized__ and never match.
                    message = "Sizer_ID_MsgErrorLeverArm";
                }
                else if (ok_MaxRadialForce == ValidationResult.Error)
                {
                    message = "Sizer_ID_MsgErrorMaxRadialForce";
                }
                else if (ok_MaxTiltingTorque == ValidationResult.Error)
                {
                    message = "Sizer_ID_MsgErrorMaxTiltingTorque";
                }
                else if (ok_SlidingBearingStressGear == ValidationResult.Error)
                {
                    message = "Sizer_ID_MsgErrorSlidingBearingStressGear";
                }
                else if (ok_SlidingBearingLubricationOutput == ValidationResult.Error)
                {
                    message = "Sizer_ID_MsgErrorSlidingBearingLubricationOutput";
                }
                else if (ok_CrownWheelStressGear == ValidationResult.Error)
                {
                    message = "Sizer_ID_MsgErrorCrownWheelStressGear";
                }
                else if (ok_Lifetime == ValidationResult.Warning)
                {
                    // Lifetime is tested only for Warning, and only after every error status has
                    // been checked, so an error message takes precedence.
                    message = "Sizer_ID_MsgWarningGearboxLifetime";
                }
                else
                {
                    // Used when no single status explains the result. Result types not listed
                    // here, such as None, leave the message empty.
                    switch (resultType)
                    {
                        case CalculationResultType.Error:
                            message = "ID_MsgGearBoxNotSuitableToLoad";
                            break;
                        case CalculationResultType.Warning:
                            message = "ID_MsgGearBoxProbablyOverloaded";
                            break;
                        case CalculationResultType.CalculationError:
                        case CalculationResultType.Inconclusive:
                        case CalculationResultType.Unknown:
                            message = "ID_MsgMotorNotCalculatable";
                            break;
                    }
                }
            }

            // The title is always "ID_ValidationMotor". Only the message and the result type vary.
            return new Desktop.Common.Infrastructure.Commons.TstCalculationResult(title, message, resultType);
        }
    }
}
