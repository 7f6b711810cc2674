/*
 * Turns the configuration engine's stored result for a line module into a result manager entry,
 * but only when the line module's stored validation state is Valid. GetValidationState reads the
 * integer state under the single relevant storage key. CreateTstCalculationResult receives a
 * validation state and reads the engine status and its message from the same storage object and
 * business object id.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.PropertyNames;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Combi rule to display the output of the configuration engine for a LineModule.
    /// </summary>
    public class LineModuleConfigEngineStatusRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid RuleId => Guid.Parse("6F14D2C2-AAD0-42A1-BAEA-E05A8E94C257");

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { LineModuleDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { LineModuleValidationKey.ValidationStateLineModuleKey };

        /// <summary>
        /// A missing state key gives NotValid, the same as an explicitly invalid state.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int st))
            {
                return (ValidationState)st;
            }
            else {
                return ValidationState.NotValid; // default
            }
        }

        /// <summary>
        /// Retrieves the validation- and iteration-status from storage and creates new CalculationResult out of it
        /// </summary>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // With any state other than Valid, the result keeps type None and an empty message;
            // the title is empty in every case.
            CalculationResultType resultType = CalculationResultType.None;
            string detailedMessage = string.Empty;

            if (validationState == ValidationState.Valid)
            {
                // A stored ResultState is mapped by the shared helper. With no status stored, the
                // result falls back to Success.
                if (storage.TryGetValue<ResultState>(businessObjectId, CommonStoragePropertyNames.ConfigurationEngineStatus, out ResultState configStatus))
                    resultType = CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(configStatus);
                else
                    resultType = CalculationResultType.Success;// default
                // The message is read whether or not a status was found, and the success of this
                // read is not checked.
                storage.TryGetValue<string>(businessObjectId, CommonStoragePropertyNames.ConfigurationEngineStatusMessage, out detailedMessage);
            }

            return new TstCalculationResult(string.Empty, detailedMessage, resultType);
        }
    }
}
