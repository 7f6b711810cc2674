/*
 * Marks a control unit as an error when its stored Utilization value is above 100.
 * GetValidationState reports Done as soon as a Utilization value can be read from storage, and
 * Valid otherwise. CreateTstCalculationResult reads the same value again. It returns an Error
 * result with title and message keys, or an Info result with empty texts when the value is
 * missing, null or at most 100. The validationState argument is not consulted, so the result
 * depends only on the stored number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.PlugIn;

namespace Desktop.CE.Infrastructure.Rules
{
    public class UtilizationTooHighRule : ValidationTriggeredRuleBase
    {
        public override string Name { get => "UtilizationTooHighRule"; }

        /// <summary>
        /// The property has no setter and no initializer, so it always returns null.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType { get; }

        public override Guid RuleId => Guid.Parse("6C3AE509-66F1-11E7-9598-0800200C9A66");

        /// <summary>
        /// Builds a new list on every read; its single key is the one GetValidationState looks up.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "Utilization" };

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlUnitDeviceType.SizerDeviceTypeId };

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
            string businessObjectId, Shared.Common.Infrastructure.Commons.ValidationState validationState)
        {
            var calcResultTitle = string.Empty;
            var calcResultDetails = string.Empty;
            var calcResultType = CalculationResultType.Info;

            if (storage.TryGetValue<double?>(businessObjectId, "Utilization", out var value))
            {
                // This is a lifted comparison on double?, so a null value compares false and
                // yields Info. For example, 100 gives Info and 100.5 gives Error.
                if (value > 100)
                {
                    calcResultTitle =
                        "ID_DimensioningCriteria";
                    calcResultDetails =
                        "ID_ControlUnit_Utilization_Error_Message";
                    calcResultType = CalculationResultType.Error;
                }
            }

            return new TstCalculationResult(calcResultTitle, calcResultDetails, calcResultType);
        }

        protected override Shared.Common.Infrastructure.Commons.ValidationState GetValidationState(
            IPersistentStorage storage, string businessObjectId)
        {
            // The value is discarded; only whether the key can be read decides between Done and
            // Valid.
            if (storage.TryGetValue<double?>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(),
                out var _))
            {
                return Shared.Common.Infrastructure.Commons.ValidationState.Done;
            }

            return Shared.Common.Infrastructure.Commons.ValidationState.Valid;
        }
    }
}
