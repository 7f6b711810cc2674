/*
 * Describes one element of a transmission by name, gear type, index and a list of named parameter
 * values. A private copy constructor sits behind Clone, and equality covers all four members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions
{
    public class TransmissionElement : ITransmissionElement, ICloneable<ITransmissionElement>, IEquatable<TransmissionElement>
    {
        public string Name { get; set; }
        public TransmissionTypes GearType { get; set; }
        public int Index { get; set; }
        public IList<TransmissionElementParameterValue> ParameterEntries { get; set; }
        public TransmissionElement()
        {
            ParameterEntries = new List<TransmissionElementParameterValue>();
        }
        /// <summary>
        /// Clone is the only caller. The parameter list is passed through CloneList, and the other
        /// three members are copied directly.
        /// </summary>
        private TransmissionElement(TransmissionElement original)
        {
            Name = original.Name;
            GearType = original.GearType;
            Index = original.Index;
            ParameterEntries = original.ParameterEntries.CloneList();
        }

        public ITransmissionElement Clone()
        {
            return new TransmissionElement(this);
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as TransmissionElement);
        }

        /// <summary>
        /// Equals(GearType, other.GearType) resolves to the static object.Equals and compares the
        /// boxed enum values. An element of another ITransmissionElement type arrives here as null
        /// through the cast in Equals(object), so the result is false.
        /// </summary>
        public bool Equals(TransmissionElement other)
        {
            return other != null 
                   && Index.Equals(other.Index) 
                   && string.Equals(Name, other.Name) 
                   && Equals(GearType, other.GearType) 
                   && ParameterEntries.SequenceEqualSafe(other.ParameterEntries);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Name, Index, GearType, ParameterEntries.GetEnumerableHashCode());
        }
    }
}
