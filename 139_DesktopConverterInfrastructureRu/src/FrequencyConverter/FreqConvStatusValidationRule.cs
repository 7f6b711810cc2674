/*
 * Turns one business object's stored frequency converter validation state and dimensioning status
 * into a single titled message for the UI. GetValidationState reads the integer under
 * "ValFreqConv_VS" and casts it to ValidationState, falling back to Undefined.
 * CreateTstCalculationResult reports an Error for any state other than Valid. For Valid, it reads
 * the FreqConvDimensioningStatus under "ValFreqConv_DimState" and walks an ordered chain of
 * checks, where the first check that fails decides the title, message and result type. When no
 * check fails, or no status is stored, the result is Ok with an empty message.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Shared.Converter.DomainModel.Common.Validation;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    /// <summary>
    /// Evaluates the validation state the frequency converter 
    /// and produces a result in form of UI message
    /// </summary>
    public sealed class FreqConvStatusValidationRule : ValidationTriggeredRuleBase
    {
        #region Properties

        /// <inheritdoc />
        public override Guid[] DeviceorGroupTypeGuid
        {
            // The rule applies only to the sizer frequency converter device type.
            get { return new[] {FrequencyConverterDeviceType.SizerDeviceTypeId}; }
        }

        /// <inheritdoc />
        public override ExtensibleGroupType ExtGroupType
        {
            get { return null; }
        }

        /// <inheritdoc />
        public override string Name
        {
            get { return GetType().Name; }
        }

        /// <inheritdoc />
        public override IReadOnlyList<string> RelevantStoragePropertyNames
        {
            get
            {
                // Only the validation-state key is listed here, although
                // CreateTstCalculationResult also reads "ValFreqConv_DimState" directly from
                // storage.
                return new List<string>(1)
                {
                    "ValFreqConv_VS"
                };
            }
        }

        /// <inheritdoc />
        public override Guid RuleId
        {
            // The text is parsed again on each get, but it always yields the same constant
            // identifier.
            get { return Guid.Parse("6c3a21b2-66f1-11e7-9598-0800200c9a66"); }
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Undefined is kept when the key is missing or holds no int, so a missing entry ends
            // up on the Error path in CreateTstCalculationResult.
            var freqConvState = ValidationState.Undefined;

            if (storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int validationStateAsInt))
            {
                // A C# cast to an enum accepts any int, including values that match no named
                // ValidationState member, and those also count as not Valid.
                freqConvState = (ValidationState)validationStateAsInt;
            }
            return freqConvState;
        }

        /// <inheritdoc />
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // Default result: a generic converter title, an empty message and Ok. It is returned
            // unchanged when the state is Valid and nothing in the dimensioning status fails.
            var message = string.Empty;
            var title = "ID_ValidationFreqConv";
            var resultType = CalculationResultType.Ok;

            // Any state other than Valid, including Undefined, gives the generic error, and the
            // dimensioning status is not read at all.
            if (ValidationState.Valid != validationState)
            {
                message = "ID_MsgErrorValidationFreqConv";
                resultType = CalculationResultType.Error;
            }
            else if (storage.TryGetValue(businessObjectId, "ValFreqConv_DimState", out FreqConvDimensioningStatus fcDimensioningState))
            {
                // This point is reached only when the status was found; otherwise the Ok default
                // above is returned. These locals are read once and used in the chain below.
                var freqConvOk_ProductAvailableInDatabase = fcDimensioningState.Ok_ProductAvailableInDatabase;
                var freqConvOk_Sol_Env_PF = fcDimensioningState.Ok_Mains;
                var freqConvOk_Constraints = fcDimensioningState.Ok_Constraints;
                var brakingResistorState = fcDimensioningState.BrakingResistor;
                var ok_BrakingResistor = fcDimensioningState.Ok_BrakingResistor;
                var freqConvOk_Load = fcDimensioningState.Ok_Load;
                var freqConvOk_EnergyDissipation = fcDimensioningState.Ok_EnergyDissipation;

                // Order matters: each branch runs only if every earlier one passed. For example,
                // with the product available, OkTechnology Ok and Ok_Mains Warning, the result is
                // the portfolio-settings title, the environment message and Info, and the
                // constraint, braking and load checks are never reached.
                if (ValidationResult.Ok != freqConvOk_ProductAvailableInDatabase)
                {
                    message = "ID_Product_Not_Available";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Ok != fcDimensioningState.PortfolioSettings.OkTechnology)
                {
                    title = "ID_ValidationFcVsPortfolioSettings";
                    message = "ID_MsgErrorFcPortfolioSelection";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Ok != freqConvOk_Sol_Env_PF)
                {
                    title = "ID_ValidationFcVsPortfolioSettings";
                    message = "ID_MsgErrorFcEnvironment";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Ok != fcDimensioningState.PortfolioSettings.OkSelectedSolutions)
                {
                    title = "ID_ValidationFcVsPortfolioSettings";
                    message = "ID_MsgErrorFcNotSelectedInPortfolio";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Error == fcDimensioningState.Environment.Ok_Altitude || ValidationResult.Error == fcDimensioningState.Environment.Ok_AmbientTemperature)
                {
                    // Only Error on altitude or ambient temperature triggers this; a Warning on
                    // either passes on to the next check.
                    title = "ID_ValidationTitleFcAgainstAmbientConditions";
                    message = "ID_ValidationMessageFcAgainstAmbientConditions";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Ok != freqConvOk_Constraints)
                {
                    title = "ID_ValidationFcAgainstDimensioning";
                    message = "ID_MsgErrorFcDimensioning";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Error == ok_BrakingResistor && brakingResistorState.BrakingResistorValidationType == BrakingResistorValidationType.BrakingResistor)
                {
                    // A braking resistor Error is reported only for the BrakingResistor and
                    // BrakingChopper validation types; an Error with any other type falls through
                    // to the load checks.
                    title = "ID_BrakingResistor_Suitability";
                    message = "ID_MsgErrorBrakingResistorIsNotSuitable";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Error == ok_BrakingResistor && brakingResistorState.BrakingResistorValidationType == BrakingResistorValidationType.BrakingChopper)
                {
                    title = "Sizer_ID_BrakingChopper_Limit_Error_Title";
                    message = "Sizer_ID_BrakingChopper_Limit_Error_Message";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Warning == fcDimensioningState.Load.Ok_Converter_Overload_Calculated)
                {
                    // A calculated converter overload Warning outranks the plain load result, so
                    // its specific message is shown even when Ok_Load is also Warning or Error.
                    title = "ID_ValidationFcAgainstMotor";
                    message = "Sizer_ID_Msg_OverloadWarning_Fc";
                    resultType = CalculationResultType.Warning;
                }
                else if (ValidationResult.Warning == freqConvOk_Load)
                {
                    // This is the only branch in the chain that returns Warning; all the others
                    // return Info.
                    title = "ID_ValidationFcAgainstMotor";
                    message = "ID_MsgWarnFcOverloaded";
                    resultType = CalculationResultType.Warning;
                }
                else if (ValidationResult.Irrelevant == freqConvOk_Load)
                {
                    // Irrelevant load is reported as an unknown motor current calculation problem,
                    // not as passing.
                    title = "ID_ValidationFcAgainstMotor";
                    message = "ID_MsgUnknownFcMotorCurrentCalculationError";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Error == freqConvOk_Load)
                {
                    // A load Error is reported with Info severity, the same as the earlier
                    // dimensioning failures.
                    title = "ID_ValidationFcAgainstMotor";
                    message = "ID_MsgErrorFcMotor";
                    resultType = CalculationResultType.Info;
                }
                else if (ValidationResult.Error == freqConvOk_EnergyDissipation)
                {
                    // Reached only when every earlier check passed. A Warning on energy
                    // dissipation is ignored; only Error is reported.
                    title = "ID_EnergyDissipation";
                    message = "ID_MsgWarningRegenerativeEnergy";
                    resultType = CalculationResultType.Info;
                }
            }
            // The title keeps its default unless a branch replaced it, as the
            // product-not-available branch does not.
            return new TstCalculationResult(title, message, resultType);
        }
        #endregion Methods
    }
}
