/*
 * Wraps a base-unit accessory and reads two article properties: "Einspeisung" equal to the string
 * "Mit" marks an infeed unit, and a "BuType" of "BaseCarrier" marks a base carrier.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results
{
    internal class BaseUnit
    {
        private static readonly ValueWithUnit WithInfeed = "Mit".As(Unit.String);
        private static readonly ValueWithUnit BaseCarrier = "BaseCarrier".As(Unit.String);

        private readonly IAccessory _accessory;

        public BaseUnit(IAccessory accessory)
        {
            _accessory = accessory;
        }

        public bool IsInfeed => _accessory.GetArticlePropertyValueWithUnit("Einspeisung") == WithInfeed;

        public bool IsBaseCarrier => BaseUnitType == BaseCarrier;

        /// <summary>
        /// Read again on every access, so it tracks the accessory's current property value.
        /// </summary>
        public ValueWithUnit BaseUnitType => _accessory.GetArticlePropertyValueWithUnit("BuType");
    }
}
