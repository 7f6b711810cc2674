/*
 * Main validation rule for the drive-system device type, condensing many stored dimensioning
 * statuses into one result. GetValidationState supplies the state from ValDriveSystem_VS.
 * CreateTstCalculationResult then runs a chain of checks in fixed order: the first check that
 * fails sets the message id, message and result type, and the rest are skipped. The private
 * helpers each read one or more storage entries, and most of them treat a missing entry as
 * passing. Explosion protection and encoder safety, taken from the portfolio check, are carried
 * forward through out variables into later steps of the chain.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Desktop.Motor.PlugIn.Types;

namespace Desktop.Motor.Infrastructure.Rules
{
    public class DriveSystemStatusValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => [DriveSystemDeviceType.SizerDeviceTypeId];

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6c39faa9-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        [
            "ValDriveSystem_VS"
        ];

        /// <summary>
        /// Casts the stored int straight to ValidationState. A missing entry gives Uninitialized,
        /// which CreateTstCalculationResult reports as a CalculationError.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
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
            var messageId = string.Empty;
            var message = string.Empty;
            var tstCalcResultType = CalculationResultType.Ok;

            // For a state other than Done only the message is set, and the message id stays empty.
            if (validationState != ValidationState.Done)
            {
                message = "ID_MsgErrorValidationDriveSystem";
                tstCalcResultType = CalculationResultType.CalculationError;
            }
            else if (!IsProductAvailableInDatabase(storage, businessObjectId))
            {
                messageId = "ID_ValidationDriveSystem";
                message = "ID_Product_Not_Available";
                tstCalcResultType = CalculationResultType.Error;
            }
            //Suitable for the environment (Ignition protection)
            else if (!IsSuitableForOperatingConditions(storage, businessObjectId))
            {
                messageId = "ID_ValidationDriveSystemAgainstOperatingConditions";
                message = "ID_MsgErrorDriveSystemOperatingConditions";
                tstCalcResultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForPortfolioSelection(storage, businessObjectId, out var okEx, out var okSafety))
            {
                messageId = "ID_ValidationDriveSystemVsPortfolioSettings";
                message = "ID_MsgErrorDriveSystemPortfolioSelection";
                tstCalcResultType = CalculationResultType.Error;
            }
            else if (!IsSuitableForEnvironment(storage, businessObjectId, okEx))
            {
                // Shares its message id with the portfolio and product-series branches, so only
                // the message key tells the environment failure apart.
                messageId = "ID_ValidationDriveSystemVsPortfolioSettings";
                message = "ID_MsgErrorDriveSystemEnvironment";
                tstCalcResultType = CalculationResultType.Error;
            }
            else if (okSafety == ValidationResult.Error)
            {
                messageId = "Sizer_ID_ValidationDriveSystemVsPortfolioSettingsSafety";
                message = "Sizer_ID_MsgErrorDriveSystemSafety";
                tstCalcResultType = CalculationResultType.Error;
            }
            //Not selected in Portfolio
            else if (!IsSuitableForProductSeries(storage, businessObjectId))
            {
                messageId = "ID_ValidationDriveSystemVsPortfolioSettings";
                message = "ID_MsgErrorDriveSystemNotSelectedInPortfolio";
                tstCalcResultType = CalculationResultType.Error;
            }
            //Suitable for dimensioning(frame size, no. of poles, efficiency class, ...)
            else if (!IsSuitableForDimensioning(storage, businessObjectId, out var okEfficiencyClass))
            {
                messageId = "ID_ValidationDriveSystemAgainstDimensioning";
                message = "ID_MsgErrorDriveSystemDimensioning";
                tstCalcResultType = CalculationResultType.Error;
            }
            else if (!IsSuitableBrakingResistor(storage, businessObjectId))
            {
                messageId = "ID_BrakingResistor_Suitability";
                message = "ID_MsgErrorBrakingResistorIsNotSuitable";
                tstCalcResultType = CalculationResultType.Error;
            }
            //Suitable for the load
            else if (!IsSuitableForTheLoad(storage, businessObjectId, out var resultLoad))
            {
                // Only Unknown and Error are mapped here. Any other unsuitable load state keeps
                // the defaults: an Ok result with empty message id and message.
                switch (resultLoad)
                {
                    case ValidationResult.Unknown:
                        messageId = "ID_ValidationDriveSytemAgainstLoad";
                        message = "ID_MsgDriveSystemUnknown";
                        tstCalcResultType = CalculationResultType.Unknown;
                        break;
                    case ValidationResult.Error:
                        messageId = "ID_ValidationDriveSytemAgainstLoad";
                        message = "ID_MsgErrorDriveSystemLoad";
                        tstCalcResultType = CalculationResultType.Error;
                        break;
                }
            }
            else if (resultLoad == ValidationResult.Warning)
            {
                messageId = "ID_ValidationDriveSytemAgainstLoad";
                message = "ID_MsgDriveSystemProbablyOverloaded";
                tstCalcResultType = CalculationResultType.Warning;
            }
            else if (ErrorBecauseEnergyDissipation(storage, businessObjectId))
            {
                messageId = "ID_EnergyDissipation";
                message = "ID_MsgWarningRegenerativeEnergy";
                tstCalcResultType = CalculationResultType.Error;
            }

            return new TstCalculationResult(messageId, message, tstCalcResultType);
        }

        /// <summary>
        /// Treats the product as available when the entry is missing or holds 2. Any other stored
        /// value makes it unavailable.
        /// </summary>
        private bool IsProductAvailableInDatabase(IPersistentStorage storage,string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusProductAvailableInDataBase", out int status)
                && status != 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums product certificates, selected solutions and gearbox category into one pass/fail
        /// result. Explosion protection and encoder safety are handed out separately so the caller
        /// can report them with their own messages in later steps.
        /// </summary>
        private bool IsSuitableForPortfolioSelection(IPersistentStorage storage,string businessObjectId,
            out ValidationResult explosionProtection, out ValidationResult encoderSafety)
        {
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusPortfolioSettings",
                    out MotorDimensioningStatusPortfolioSettings selectionDimensioningStatus))
            {
                var okSelectedSolutions = SumStateCalculator.GetSumState(selectionDimensioningStatus.OkProductCertificates,
                    selectionDimensioningStatus.OkSelectedSolutions,
                    selectionDimensioningStatus.OkGearboxCategory);

                explosionProtection = selectionDimensioningStatus.OkExplosionProtection;
                encoderSafety = selectionDimensioningStatus.OkMotorEncoder4Safety;
                return okSelectedSolutions == ValidationResult.Ok;
            }

            explosionProtection = ValidationResult.Ok;
            encoderSafety = ValidationResult.Ok;
            return true;
        }

        /// <summary>
        /// Combines the explosion-protection value from the portfolio check with the environment
        /// and mains summary states, where they are stored. Passes only if the combined sum state
        /// is exactly Ok.
        /// </summary>
        private bool IsSuitableForEnvironment(IPersistentStorage storage, string businessObjectId,
            ValidationResult explosionProtection
            )
        {
            var list = new List<ValidationResult>(3)
            {
                explosionProtection
            };

            if (storage.TryGetValue(businessObjectId, "DimensioningStatusEnvironment",
                    out MotorOrGearboxDimensioningStatusEnvironment environmentDimensioningStatus))
            {
                list.Add(environmentDimensioningStatus.SumState);
            }

            if (storage.TryGetValue(businessObjectId, "DimensioningStatusMains",
                    out MotorDimensioningStatusMains mainsDimensioningStatus))
            {
                list.Add(mainsDimensioningStatus.SumState);
            }

            if (list.Count == 0)
            {
                return true;
            }

            var state = SumStateCalculator.GetSumState(list);
            return state == ValidationResult.Ok;
        }

        /// <summary>
        /// Passes when no portfolio settings are stored. Otherwise only the selected-solutions flag
        /// decides.
        /// </summary>
        private bool IsSuitableForProductSeries(IPersistentStorage storage,string businessObjectId)
        {
            return !storage.TryGetValue(businessObjectId, "DimensioningStatusPortfolioSettings",
                       out MotorDimensioningStatusPortfolioSettings selectionDimensioningStatus)
                   || selectionDimensioningStatus.OkSelectedSolutions == ValidationResult.Ok;
        }
        
        /// <summary>
        /// Gathers up to four summary states: constraints, dimensioning specs, the gearbox's
        /// dimensioning-specs state nested under DimSpecsAndPortfolio, and the service factor. If
        /// none is stored, the check passes. StateTranslator decides whether the combined state is
        /// suitable, instead of a direct Ok comparison, so any state it accepts also passes.
        /// </summary>
        private bool IsSuitableForDimensioning(IPersistentStorage storage,string businessObjectId,
            out ValidationResult okEfficiencyClass)
        {
            const int size = 2;
            var dimensioningStatus = new List<ValidationResult>(size);
            // Stays Irrelevant unless dimensioning specs are stored.
            okEfficiencyClass = ValidationResult.Irrelevant;
            //Constraints
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusConstraints",
                    out MotorDimensioningStatusConstraints dimPhysLimitStatus))
            {
                dimensioningStatus.Add(dimPhysLimitStatus.SumState);
            }

            // DimensioningStatusDimensioningSpecs
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusDimensioningSpecs",
                    out MotorDimensioningStatusDimensioningSpecs dimSpecsStatus))
            {
                dimensioningStatus.Add(dimSpecsStatus.SumState);
                okEfficiencyClass = dimSpecsStatus.Ok_EfficiencyClass;
            }

            //GearBox dimensioning status
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusGearBox",
                    out GearBoxDimensioningStatus gearBoxDimSugStatus))
            {
                dimensioningStatus.Add(gearBoxDimSugStatus.DimSpecsAndPortfolio
                    .DimensioningStatusDimSpecs.SumState);
            }

            //ServiceFactor
            if (storage.TryGetValue(businessObjectId, "DimensionStatusServiceFactor",
                    out ValidationResult serviceFactor))
            {
                dimensioningStatus.Add(serviceFactor);
            }

            if (dimensioningStatus.Count == 0)
            {
                return true;
            }

            var state = SumStateCalculator.GetSumState(dimensioningStatus);
            return StateTranslator.IsResultStateSuitable(state);
        }
        
        /// <summary>
        /// Missing braking-resistor data passes. With data present, only an Ok_BrakingResistor of
        /// Error fails.
        /// </summary>
        private bool IsSuitableBrakingResistor(IPersistentStorage storage,string businessObjectId)
        {
            return !storage.TryGetValue(businessObjectId, "BrakingResistorCheckStatus",
                       out DriveSystemBrakingResistorDimensioningStatus brakingResistorStatus)
                   || brakingResistorStatus.Ok_BrakingResistor != ValidationResult.Error;
        }

        private bool ErrorBecauseEnergyDissipation(IPersistentStorage storage, string businessObjectId)
        {
            return storage.TryGetValue(businessObjectId, "BrakingResistorCheckStatus",
                       out DriveSystemBrakingResistorDimensioningStatus brakingResistorStatus)
                   && brakingResistorStatus.Ok_EnergyDissipation == ValidationResult.Error;
        }

        /// <summary>
        /// A load-motor Warning is left out of the list, so on its own it cannot turn the summed
        /// load result into a Warning; the electrical braking applicability is added whenever it is
        /// stored. With neither entry the list is empty, and the result is whatever
        /// SumStateCalculator returns for no input. The summed state goes back through result for
        /// the caller's Unknown, Error and Warning branches.
        /// </summary>
        private bool IsSuitableForTheLoad(IPersistentStorage storage, string businessObjectId,
            out ValidationResult result)
        {
            var loadStatus = new List<ValidationResult>(2);

            if (storage.TryGetValue(businessObjectId, "DimensioningStatusLoadMotor",
                    out MotorDimensioningStatusLoadMotor loadMotorStatus)
                && loadMotorStatus.SumState != ValidationResult.Warning)
            {
                loadStatus.Add(loadMotorStatus.SumState);
            }

            if (storage.TryGetValue(businessObjectId, "ElectricalBrakingChecksResult",
                    out ElectricalBrakingChecksResult electricalBrakingChecks))
            {
                loadStatus.Add(electricalBrakingChecks.Ok_Applicability);
            }

            var state = SumStateCalculator.GetSumState(loadStatus);
            result = state;
            return StateTranslator.IsResultStateSuitable(state);
        }

        /// <summary>
        /// Only a stored value of 4 fails. A missing entry or any other value passes.
        /// </summary>
        private bool IsSuitableForOperatingConditions(IPersistentStorage storage, string businessObjectId)
        {
            return !storage.TryGetValue(businessObjectId, "DimensioningStatusOperatingConditions", out int status)
                   || status != 4;
        }
    }
}
