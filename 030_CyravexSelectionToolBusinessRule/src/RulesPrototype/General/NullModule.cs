/*
 * An IModule with no content. Identity and slot name are null, the slot position is -1, and the
 * accessory and port enumerations are empty. Remove, RemoveAccessory and SetProperty do nothing.
 * AddAccessory returns a NullAccessory and Dc24VoltInterfaces returns a NullDc24VoltInterfaceSet,
 * so chained calls keep landing on empty objects. Equality is by reference only.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.Shared.Units;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General
{
    public class NullModule : IModule
    {                                   
        public string Mlfb => null;
        public string Id => null;

        public void Remove()
        {
        }

        public Article ForInvolvedObjects()
        {
            // Each call creates a fresh Article named "UndefinedArticle" instead of returning
            // null.
            return new Article("UndefinedArticle");
        }

        public string SlotName => null;

        public EquipmentIdentifier EquipmentIdentifier => null;

        public bool HasAutoCorrectedEquipmentIdentifier => false;

        public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier)
        {
            return false;
        }

        public bool IsMemberOfArticleGroup(string articleGroup) => false;
        
        public string GetArticlePropertyValue(string id) => null;

        public ValueWithUnit GetArticlePropertyValueWithUnit(string id) => null;

        public int SlotPositionInRack => -1;

        public IEnumerable<IAccessory> Accessories()
        {
            yield break;
        }

        public IEnumerable<Port> Ports()
        {
            yield break;
        }

        /// <summary>
        /// A new empty interface set is created on every read.
        /// </summary>
        public IDc24VoltInterfaceSet Dc24VoltInterfaces => new NullDc24VoltInterfaceSet();

        public IAccessory AddAccessory(string mlfb)
        {
            // Nothing is stored; the returned NullAccessory is not kept, so Accessories() stays
            // empty afterwards.
            return new NullAccessory();
        }

        public void RemoveAccessory(string mlfb)
        {
        }

        public bool Contains(string mlfb)
        {
            return false;
        }

        public override int GetHashCode()
        {
            return this.GetObjectHashCode();
        }

        public override bool Equals(object obj) => obj is IModule other && Equals(other);

        public bool Equals(IModule other)
        {
            // Only the very same instance is equal, so two separate NullModule instances never
            // compare equal.
            return other != null && ReferenceEquals(this, other);
        }

        public object GetProperty(string id) => null;
        public void SetProperty(string id, object value)
        {
        }

        public bool IsPropertyTrue(string propertyKey) => false;
    }
}
