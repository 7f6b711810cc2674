/*
 * Base for the connection rules. It reads a stored validation state for a business object. Only
 * when that state is Done does it deserialize the stored JSON list of validated connections and
 * pass it to the abstract overload that each derived rule implements. Any other state gives
 * Unknown with empty texts, and a missing or null connection list gives Ok, so derived rules only
 * ever see a list that was actually stored and parsed.
 */
using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Newtonsoft.Json;

using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Rules.Connection
{
    public abstract class ConnectionValidationRuleBase : ValidationTriggeredRuleBase
    {
        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["TopologyValidationState"];

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Index 0 is read as the state key, so a derived override of
            // RelevantStoragePropertyNames has to keep that key first. A missing key reads as
            // Uninitialized.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames[0], out int value))
                return (ValidationState)value;

            return ValidationState.__Uninitialized__;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // Unknown keeps an unfinished validation from being shown as a pass or a failure.
            if (validationState != ValidationState.Done)
                return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Unknown);

            if (storage.TryGetValue<string>(businessObjectId, "DriveCliqConnections", out var serializedValue))
            {
                // Malformed JSON makes JsonConvert throw out of this method. A stored "null"
                // deserializes to null and falls through to Ok.
                var validatedConnections = JsonConvert.DeserializeObject<IList<ValidatedDriveCliqConnection>>(serializedValue);
                if (validatedConnections != null)
                    return CreateTstCalculationResult(validatedConnections);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }

        protected abstract TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections);
    }
}
