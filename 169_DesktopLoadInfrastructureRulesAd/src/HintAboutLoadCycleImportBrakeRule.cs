/*
 * Applies the same brake hint to load-cycle import devices. The generic base finds those devices
 * and deserializes their LoadCycleData property, and this check returns Info when any segment
 * brakes. It shares the message text and property name with the load-cycle rule but reports under
 * its own RuleId.
 */
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System;
using System.Diagnostics;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public sealed class HintAboutLoadCycleImportBrakeRule : GraphTriggeredRuleBase<LoadCycleData>
    {
        #region Public Members

        public override string ActualPropertyName => "LoadCycleData";

        public override Guid RuleId => Guid.Parse("6c3a48ca-66f1-11e7-9598-0800200c9a99");

        public override Guid ActualDeviceTypeId => Guids4Plugin.LoadCycleImportDeviceTypeId;

        protected override string Message => "ID_LoadCycle_Warning_Brake";

        protected override string DebugMessage => "LoadCycleImport cannot be restored from storage.";

        /// <summary>
        /// An empty segment list makes Any false, so the result is None with an empty message.
        /// </summary>
        public override Tuple<string, CalculationResultType> StoredValueCheck(LoadCycleData readonlyDevice)
        {
            if (!readonlyDevice.Load.LoadSegments.Any(segment => segment.Brake))
            {
                return new Tuple<string, CalculationResultType>(string.Empty, CalculationResultType.None);
            }

            return new Tuple<string, CalculationResultType>(Message, CalculationResultType.Info);
        }

        #endregion
    }
}
