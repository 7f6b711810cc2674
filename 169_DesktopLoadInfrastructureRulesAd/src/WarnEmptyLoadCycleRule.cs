/*
 * Warns when the LoadCycleData stored on a load cycle or constant load device has zero load
 * segments. StoredValueCheck matches the import rule's, but IdCheck chooses devices by the two
 * type ids in _deviceTypeIdsToBeChecked, while ActualDeviceTypeId still returns the import type
 * id.
 */
using System.Diagnostics;
using System.Linq;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public class WarnEmptyLoadCycleRule : GraphTriggeredRuleBase<LoadCycleData>
    {
        public override string ActualPropertyName
        {
            get => "LoadCycleData";
        }

        public override System.Guid RuleId { get => System.Guid.Parse("6c3a48c7-66f1-11e7-9598-0800200c9a66"); }
        public override System.Guid ActualDeviceTypeId { get => Guids4Plugin.LoadCycleImportDeviceTypeId; }

        protected override string Message => "ID_LoadCycle_Empty_Warning";

        protected override string DebugMessage => "Mechanics data cannot be restored from storage.";

        /// <summary>
        /// The ids are kept as strings so that IdCheck can compare them directly with DeviceTypeId.
        /// The match is exact and case-sensitive against the lowercase Guid.ToString() form.
        /// </summary>
        private readonly System.Collections.Generic.IList<string> _deviceTypeIdsToBeChecked = new System.Collections.Generic.List<string>
        {
            Guids4Plugin.LoadCycleDeviceTypeId.ToString(),
            Guids4Plugin.ConstantLoadDeviceTypeId.ToString()
        };

        public override System.Tuple<string, CalculationResultType> StoredValueCheck(LoadCycleData readonlyDevice)
        {
            // Null data gives Ok; only an existing cycle with no segments gives Warning.
            if (readonlyDevice is null || readonlyDevice.Load.LoadSegments.Count != 0)
            {
                return new System.Tuple<string, CalculationResultType>(string.Empty, CalculationResultType.Ok);
            }

            return new System.Tuple<string, CalculationResultType>(Message, CalculationResultType.Warning);
        }

        public override bool IdCheck(IReadOnlyDevice device)
        {
            // Any other device type, including the load cycle import type, fails this check.
            return _deviceTypeIdsToBeChecked.Contains(device.DeviceType.DeviceTypeId);
        }
    }
}
