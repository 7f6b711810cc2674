/*
 * Validation rule for the drive-system device type that turns the stored drive-system validation
 * state and the gearbox dimensioning status into one gearbox result. GetValidationState supplies
 * the state, which is passed into CreateTstCalculationResult. That method reads further storage
 * entries only when the state is Done. Every result carries the text key ID_ValidationMotor. Its
 * message id comes from product availability first and from the gearbox result type otherwise.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.GearedMotor;
using Desktop.Motor.PlugIn.Types;

namespace Desktop.Motor.Infrastructure.Rules
{
    public class DriveSystemStatusGearboxValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => [DriveSystemDeviceType.SizerDeviceTypeId];

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6c3a6fe1-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        [
            "ValDriveSystem_VS"
        ];

        /// <summary>
        /// Reads the int under ValDriveSystem_VS, the same key listed in
        /// RelevantStoragePropertyNames, and casts it to ValidationState unchecked, so any stored
        /// number passes through as is.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, 
                                                              string businessObjectId)
        {
            // A null storage yields Uninitialized instead of throwing, and
            // CreateTstCalculationResult checks for null separately.
            if (storage == null)
            {
                return ValidationState.Uninitialized;
            }
            if (storage.TryGetValue(businessObjectId, "ValDriveSystem_VS", out int resultState))
            {
                return (ValidationState)resultState;
            }
            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, 
                                                                           string businessObjectId, 
                                                                           ValidationState validationState)
        {
            var messageId = "";
            var message = "ID_ValidationMotor";
            var tstCalcResultType = CalculationResultType.Ok;

            // With no storage, the result is Ok with an empty message id, whatever the
            // validation state is.
            if (storage == null) return new TstCalculationResult(message, messageId, tstCalcResultType);

            // Any state other than Done is reported as a gearbox-against-load error
            // without reading the gearbox status.
            if (validationState != ValidationState.Done)
            {
                messageId = "ID_MsgErrorValidationGearBoxAgainstLoad";
                tstCalcResultType = CalculationResultType.CalculationError;
            }
            else
            {
                // Collects at most one entry, the gearbox summary state. If no gearbox status is
                // stored the list stays empty, and the sum state is whatever SumStateCalculator
                // gives for an empty list.
                var validations = new List<ValidationResult>();

                storage.TryGetValue(businessObjectId, "GearboxCategory", out GearboxCategory _);
                if (storage.TryGetValue(businessObjectId, "DimensioningStatusGearBox", out GearBoxDimensioningStatus gearBoxDimSugStatus))
                {
                    validations.Add(gearBoxDimSugStatus.SumState);
                }

                // The result type is fixed here and the message selection below does not change
                // it, so a product reported as not available can still carry an Ok, Warning or
                // Error type depending on the gearbox state.
                tstCalcResultType = GetTstCalculationResultTypeForValidationResult(SumStateCalculator.GetSumState(validations));

                // A stored availability value other than 2 selects the not-available message ahead
                // of any gearbox message. When the entry is missing, the product counts as
                // available.
                if (storage.TryGetValue(businessObjectId, "DimensioningStatusProductAvailableInDataBase", out int status)
                    && status != 2)
                {
                    messageId = "ID_Product_Not_Available";
                }
                else
                {
                    // Ok and any unlisted result type leave messageId empty, so no message
                    // is shown.
                    switch (tstCalcResultType)
                    {
                        case CalculationResultType.Error:
                            messageId = "ID_MsgGearBoxNotSuitableToLoad";
                            break;
                        case CalculationResultType.Warning:
                            messageId = "ID_MsgGearBoxProbablyOverloaded";
                            break;
                        case CalculationResultType.CalculationError:
                        case CalculationResultType.Inconclusive:
                        case CalculationResultType.Unknown:
                            messageId = "ID_MsgDriveSystemNotCalculatable";
                            break;
                    }
                }
            }
            return new TstCalculationResult(message, messageId, tstCalcResultType);
        }
    }
}
