/*
 * A result that captures a device, a rack slot position and the base units of a load group, and
 * classifies the group by the first unit's "BuType".
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class LoadGroupResult : BaseResult
    {
        /// <summary>
        /// Both A0 and A1 map to BaseUnitA; any type not listed here falls back to Other.
        /// </summary>
        private static readonly Dictionary<string, LoadGroupType> BuTypeToLoadGroupType =
            new()
            {
                { "A0", LoadGroupType.BaseUnitA }, { "A1", LoadGroupType.BaseUnitA },
                { "U0", LoadGroupType.BaseUnitU }, { "BaseCarrier", LoadGroupType.BaseCarrier }
            };

        public LoadGroupResult(IEt200SpDevice device, int slotPositionInRack, IEnumerable<BaseUnit> baseUnits) :
            base(device)
        {
            Device = device;
            BaseUnits = baseUnits.ToList();
            SlotPositionInRack = slotPositionInRack;

            // baseUnits must not be empty, because indexing an empty list throws. Only the first
            // unit decides the type; for example, a first unit of "U0" gives BaseUnitU whatever
            // follows it.
            var firstBaseUnit = BaseUnits[0];
            var buType = firstBaseUnit.BaseUnitType.AsString();
            LoadGroupType = BuTypeToLoadGroupType.GetValueOrDefault(buType, LoadGroupType.Other);
        }

        public IEt200SpDevice Device { get; }
        public int SlotPositionInRack { get; }
        public IReadOnlyList<BaseUnit> BaseUnits { get; }
        public LoadGroupType LoadGroupType { get; }
    }
}
