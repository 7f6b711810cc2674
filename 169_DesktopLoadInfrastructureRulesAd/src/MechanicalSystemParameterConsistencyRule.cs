/*
 * Turns a stored mechanical-system validation outcome into a status entry for mechanical-system
 * and spindle-with-load-points devices. The overrides give the base class the type ids, the
 * storage property name and RuleId. GetValidationState and CreateTstCalculationResult both read
 * the ValidateMechanicalSystemResult entry for the business object from persistent storage and
 * look at its ParameterConsistencyResult. The first only tells whether a result is present, and
 * the second maps Error and Warning to the matching result type.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.VS_ValidateMechanicalSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    public sealed class MechanicalSystemParameterConsistencyRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new[]
        {
            Guids4Plugin.MechanicalSystemDeviceTypeId,
            Guids4Plugin.SpindleWithLoadPointsDeviceTypeId
        };

        /// <summary>
        /// There is no extensible group type, so the rule is bound only through the device type ids
        /// above.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("41e1fc73-aea8-420a-bb83-2eb38eac1044");

        /// <summary>
        /// A new list is built on every access. CreateTstCalculationResult uses its first entry as
        /// the storage key, which is the same name GetValidationState reads.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>()
        {
            nameof(ValidateMechanicalSystemResult)
        };

        protected override ValidationState GetValidationState(IPersistentStorage storage,
            string businessObjectId)
        {
            // Valid here only means that a consistency result has been stored. An Error or Warning
            // result still yields Valid, and its severity is mapped later in
            // CreateTstCalculationResult.
            if (storage.TryGetValue<ValidateMechanicalSystemResult>(businessObjectId,
                nameof(ValidateMechanicalSystemResult), out var validateMechanicalSystemResult))
            {
                // The stored result is a ValidationResult; an unset one still counts as not validated.
                return validateMechanicalSystemResult.ParameterConsistencyResult == ValidationResult.__Uninitialized__
                    ? ValidationState.Uninitialized
                    : ValidationState.Valid;
            }

            // A missing entry, or one TryGetValue cannot read, counts as Uninitialized.
            return ValidationState.Uninitialized;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
            string businessObjectId, ValidationState validationState)
        {
            var displayName = string.Empty;
            var displayMessage = string.Empty;
            var calculationResult = CalculationResultType.None;
            // With no stored entry or an uninitialized result, the title and message stay empty
            // and the type stays None.
            if (storage.TryGetValue<ValidateMechanicalSystemResult>(businessObjectId,
                    RelevantStoragePropertyNames.FirstOrDefault(),
                    out var validateMechanicalSystemResult) &&
                validateMechanicalSystemResult.ParameterConsistencyResult != ValidationResult.__Uninitialized__)
            {
                // The title and message are set for any initialized result, so a result other than
                // Error or Warning carries this text with type None.
                displayName = "ID_Validation_MechanicalSystem_Title";
                displayMessage = "ID_Validation_MechanicalSystem";

                if (validateMechanicalSystemResult.ParameterConsistencyResult == ValidationResult.Error)
                {
                    calculationResult = CalculationResultType.Error;
                }

                if (validateMechanicalSystemResult.ParameterConsistencyResult == ValidationResult.Warning)
                {
                    calculationResult = CalculationResultType.Warning;
                }
            }

            return new TstCalculationResult(displayName, displayMessage, calculationResult);
        }
    }
}
