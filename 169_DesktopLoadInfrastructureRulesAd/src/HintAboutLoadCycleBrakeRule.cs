/*
 * Reports an Info hint on load-cycle devices whose stored LoadCycleData has at least one braking
 * segment. The generic base handles triggering, deserialization and reporting; this class only
 * supplies the device type, the property name and the check.
 */
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System;
using System.Linq;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    public sealed class HintAboutLoadCycleBrakeRule : GraphTriggeredRuleBase<LoadCycleData>
    {
        #region Public Members

        public override string ActualPropertyName => "LoadCycleData";

        public override Guid RuleId => Guid.Parse("6c3a48cb-66f1-11e7-9598-0800200c9a66");

        public override Guid ActualDeviceTypeId => Guids4Plugin.LoadCycleDeviceTypeId;

        protected override string Message => "ID_LoadCycle_Warning_Brake";

        protected override string DebugMessage => "LoadCycle cannot be restored from storage.";

        /// <summary>
        /// One segment with Brake set is enough for Info with Message. No segments, or none that
        /// brake, gives an empty message with None.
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
