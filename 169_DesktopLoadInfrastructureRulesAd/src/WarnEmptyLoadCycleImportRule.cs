/*
 * Warns when the LoadCycleData stored on a load cycle import device has no load segments. The base
 * class uses ActualPropertyName and ActualDeviceTypeId to find and read the data, and
 * StoredValueCheck turns it into a message and result pair.
 */
using System.Diagnostics;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.Infrastructure.Rules.AdapterRules
{
    [DebuggerDisplay("{Name}")]
    public class WarnEmptyLoadCycleImportRule : GraphTriggeredRuleBase<LoadCycleData>
    {
        public override string ActualPropertyName
        {
            get => "LoadCycleData";
        }

        public override System.Guid RuleId { get => System.Guid.Parse("6c3a48c8-66f1-11e7-9598-0800200c9a66"); }

        public override System.Guid ActualDeviceTypeId { get => Guids4Plugin.LoadCycleImportDeviceTypeId; }

        protected override string Message => "ID_LoadCycleImport_Warning_Empty";

        protected override string DebugMessage => "Mechanics data cannot be restored from storage.";

        public override System.Tuple<string, CalculationResultType> StoredValueCheck(LoadCycleData readonlyDevice)
        {
            // Missing data (null) counts as Ok. Only data that is present with zero segments
            // produces the warning.
            if (readonlyDevice is null || readonlyDevice.Load.LoadSegments.Count != 0)
            {
                return new System.Tuple<string, CalculationResultType>(string.Empty, CalculationResultType.Ok);
            }

            return new System.Tuple<string, CalculationResultType>(Message, CalculationResultType.Warning);
        }
    }
}
