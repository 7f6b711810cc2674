/*
 * Holds the shared check behind the encoder hints for each load distribution on axis groups.
 * GetValidationState reads the cable validation state from storage. CreateTstCalculationResult
 * uses the state it is given to turn the stored connection validation result into an Error, Info
 * or Ok outcome. Subclasses supply only the name, id, title and message keys and the load
 * distribution type to match.
 */
using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    public abstract class HintLoadDistributionEncoderNecessityRuleBase : ValidationTriggeredRuleBase
    {
        public abstract override string Name { get; }


        public abstract override Guid RuleId { get; }


        public abstract string Title { get; }
        public abstract string Message { get; }

        public override Guid[] DeviceorGroupTypeGuid => new Guid[1] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();


        /// <summary>
        /// Only the state key is listed here; the result key CableConnections_VR is read directly
        /// in CreateTstCalculationResult.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new string[1] { "CableConnections_VS" };


        public abstract LoadDistributionType LoadDistributionType { get; }


        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // The stored result is read only when storage exists and validation is Done; otherwise
            // the result is an Error asking for encoder validation, so a state such as
            // Uninitialized never yields Ok.
            if (validationState != ValidationState.Done || storage == null)
            {
                return GetErrorResult();
            }

            // Info needs three things: a stored result, an Error in its encoder count check, and a
            // load distribution equal to the subclass's. A missing result or another distribution
            // falls through to Ok.
            if (storage.TryGetValue<ConnValidationResult4AllConn>(businessObjectId, "CableConnections_VR", out var value) && value.OkAxisEncoderCount == ValidationResult.Error && value.LoadDistributionType == LoadDistributionType)
            {
                return new TstCalculationResult(Title, Message, CalculationResultType.Info);
            }

            return GetOkResult();
        }


        protected static TstCalculationResult GetOkResult()
        {
            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }


        protected static TstCalculationResult GetErrorResult()
        {
            return new TstCalculationResult(string.Empty, "Sizer_ID_MsgErrorValidationEncoders", CalculationResultType.Error);
        }


        /// <summary>
        /// The state is stored as an int under CableConnections_VS; null storage or no value means
        /// Uninitialized.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage != null && storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames[0], out var value))
            {
                return (ValidationState)value;
            }

            return ValidationState.Uninitialized;
        }
    }
}
