/*
 * An IAccessory with no content. Every query returns null, false or zero, SetProperty ignores its
 * input, and SetEquipmentIdentifierLabel reports false. Callers therefore receive an object they
 * can query where no real accessory exists.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Shared.Units;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General
{
    [ExcludeFromCodeCoverage]
    internal class NullAccessory : IAccessory
    {
        public string Mlfb => null;
        public string Id => null;
        public bool IsMemberOfArticleGroup(string articleGroup) => false;
        public bool IsMemberOfDeviceType(string deviceTypeId) => false;
        public int ProposedOrderQuantity => 0;
        public EquipmentIdentifier EquipmentIdentifier => null;
        public bool HasAutoCorrectedEquipmentIdentifier => false;
        public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier)
        {
            return false;
        }

        public string GetArticlePropertyValue(string id) => null;
        public ValueWithUnit GetArticlePropertyValueWithUnit(string id) => null;
        public object GetProperty(string id) => null;
        public void SetProperty(string id, object value)
        {
        }

        public bool IsPropertyTrue(string propertyKey) => false;
    }
}
