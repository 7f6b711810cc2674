/*
 * Reports an error on a DC link group when its stored braking resistor validation, marked valid,
 * lists any braking module whose flags say the connected devices do not support it.
 * GetValidationState turns the integer stored under the group's validation state property into a
 * ValidationState. CreateTstCalculationResult, given such a state, reads and deserializes a
 * separate stored validation payload to choose between an error and an empty result.
 */
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.DomainModel.BrakingResistor;

namespace Desktop.DCLink.Infrastructure.Rules
{
    public sealed class BrakingModuleIncompatibleDevicesRule : ValidationTriggeredRuleBase
    {
        public override string Name { get { return "BrakingModuleIncompatibleDevicesRule"; } }
        public override Guid[] DeviceorGroupTypeGuid { get { return new Guid[] { DcLinkGroupType.GroupTypeId }; } }

        public override ExtensibleGroupType ExtGroupType { get { return null; } }

        public override Guid RuleId { get { return Guid.Parse("A6662CE8-7373-4F7D-BA98-85BD6BFCC885"); } }

        /// <summary>
        /// Holds a single name, so the FirstOrDefault lookup in GetValidationState reads this key;
        /// putting another name first would change which property supplies the state.
        /// </summary>
        public override string[] RelevantStoragePropertyNames => new[]
        {
            "DcLinkBrakingResistorValidationState",
        };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationResult))
            {
                // The stored integer is cast as is, with no check that it names a defined
                // ValidationState member; if no value is stored, the state is Uninitialized.
                return (ValidationState)validationResult;
            }

            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string title = string.Empty;
            string message = string.Empty;
            CalculationResultType result = CalculationResultType.None;

            // Any state other than Valid yields an empty None result without reading the payload,
            // so a pending or failed validation never raises this error.
            if (validationState != ValidationState.Valid)
            {
                result = CalculationResultType.None;
            }
            else
            {
                if (storage.TryGetValue(businessObjectId, "DcLinkBrakingResistorValidation", out string validationResults))
                {
                    var deserializeData = SerializationHelperCommons.DeserializeData<ValidateDcLinkBrakingResistorResult>(validationResults);
                    // A null deserialization result makes the condition false through ?? false,
                    // giving the empty None result; one flagged module out of several is enough
                    // for the error.
                    if (deserializeData?.BrakingModuleValidationResults.Any(x => x.ValidationFlags.DevicesNotSupportBrakingModule) ?? false)
                    {
                        title = "ID_DcLink_BrakingModule_Incompatible_Module_Message_Title";
                        message = "Sizer_ID_DcLink_BrakingModule_Incompatible_Devices_Rule_Message";
                        result = CalculationResultType.Error;
                        return new TstCalculationResult(title, message, result);
                    }
                }
            }

            return new TstCalculationResult(title, message, result);
        }
    }
}
