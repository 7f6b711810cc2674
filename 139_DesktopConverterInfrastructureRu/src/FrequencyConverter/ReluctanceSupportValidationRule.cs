/*
 * Reports an error when the stored frequency converter dimensioning status says reluctance motor
 * support fails. The validation state is read from "ValFreqConv_VS", but
 * CreateTstCalculationResult ignores it and reads only Ok_ReluctanceSupport from
 * "ValFreqConv_DimState". Both methods check for null storage.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    public sealed class ReluctanceSupportValidationRule : ValidationTriggeredRuleBase
    {
        #region Properties

        public override ExtensibleGroupType ExtGroupType
        {
            get { return null; }
        }

        public override string Name
        {
            get { return GetType().Name; }
        }

        public override Guid[] DeviceorGroupTypeGuid
        {
            get { return new[] { FrequencyConverterDeviceType.SizerDeviceTypeId }; }
        }

        public override IReadOnlyList<string> RelevantStoragePropertyNames
        {
            get
            {
                return new List<string>(1)
                {
                    "ValFreqConv_VS"
                };
            }
        }

        public override Guid RuleId
        {
            get { return Guid.Parse("6f4cc0d5-ce94-400b-854f-01e5b21fd088"); }
        }

        #endregion Properties

        #region Methods

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            var validationState = ValidationState.Undefined;

            // A null storage gives Undefined instead of an exception, as does a missing key.
            if (storage is not null && storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int validationStateAsInt))
            {
                validationState = (ValidationState)validationStateAsInt;
            }
            return validationState;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var message = string.Empty;
            // The title is always the reluctance one; only the message and result type change.
            var title = "ID_ReluctanceSupport_Title";
            var resultType = CalculationResultType.Ok;

            // Null storage or a missing status returns the Ok default with an empty message.
            if (storage is not null && storage.TryGetValue(businessObjectId, "ValFreqConv_DimState", out FreqConvDimensioningStatus fcDimensionigState))
            {
                var ok_ReluctanceSupport = fcDimensionigState.Ok_ReluctanceSupport;

                // Only Error produces a message; Ok, Warning and any other value keep the Ok
                // default.
                if (ValidationResult.Error == ok_ReluctanceSupport)
                {
                    message = "ID_MsgReluctanceSupportError";
                    // The value here is always Error, so the base helper's mapping of Error
                    // decides the result type.
                    resultType = GetTstCalculationResultTypeForValidationResult(fcDimensionigState.Ok_ReluctanceSupport);
                }
            }
            return new TstCalculationResult(title, message, resultType);
        }

        #endregion Methods
    }
}
