/*
 * Raises an Info hint on an axis group when any stored cable connection result reports more than
 * two encoders in the axis. GetValidationState reads the integer state stored under
 * CableConnections_VS. CreateTstCalculationResult checks the given state first: anything but Done
 * gives an Error, and only a Done state leads to a scan of the per-connection results under
 * CableConnections_VR.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

using System;
using System.Collections.Generic;

namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    public sealed class HintMoreThanTwoEncodersInAxisRule : ValidationTriggeredRuleBase
    {
        /// <summary>
        /// The rule name follows the class name, so renaming the class changes the rule name.
        /// </summary>
        public override string Name => GetType().Name;


        public override Guid[] DeviceorGroupTypeGuid => new Guid[1] { Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("FEDFBE30-1877-4c0d-9F70-FC492717CC7C");


        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(new string[1] { "CableConnections_VS" });


        /// <summary>
        /// This is the same lookup as in the encoder-necessity base: missing storage or no stored
        /// int gives Uninitialized.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage != null && storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames[0], out var value))
            {
                return (ValidationState)value;
            }

            return ValidationState.Uninitialized;
        }


        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string mainMsg = string.Empty;
            string title = string.Empty;
            CalculationResultType resultType = CalculationResultType.Ok;
            // Any state other than Done reports an Error asking for cable validation,
            // whatever result is stored.
            if (ValidationState.Done != validationState)
            {
                mainMsg = "ID_MsgErrorValidationCables";
                resultType = CalculationResultType.Error;
            }
            else
            {
                // When the state is Done but storage is null or holds no result, the defaults
                // stay, so the outcome is Ok with an empty title and message.
                if (storage != null && storage.TryGetValue<ConnValidationResult4AllConn>(businessObjectId, "CableConnections_VR", out var storedResult))
                {
                    bool hasMoreThanTwoEncoders = false;
                    // The scan stops at the first flagged connection; with three connections where
                    // the second is flagged, the third is never read.
                    foreach (ConnValidationResult4OneConn validationResult in storedResult.ValidationResults)
                    {
                        if (validationResult.ConnValidationResult.OverallSignalCheckResult.MoreThanTwoEncodersInAxis)
                        {
                            hasMoreThanTwoEncoders = true;
                            break;
                        }
                    }

                    if (hasMoreThanTwoEncoders)
                    {
                        mainMsg = "ID_CableHint_MaxEncoderPerAxis";
                        title = "ID_ValidationCableTitle";
                        resultType = CalculationResultType.Info;
                    }
                }
            }

            // The title is set only in the Info case, so Error and Ok results carry an empty
            // title.
            return new TstCalculationResult(title, mainMsg, resultType);
        }
    }
}
