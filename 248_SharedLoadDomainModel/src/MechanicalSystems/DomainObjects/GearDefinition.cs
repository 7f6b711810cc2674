/*
 * Describes one gear by index, name, transmission type and a list of parameter definitions.
 * Equality and hashing cover all four values, with the parameters handled as a sequence through
 * SequenceEqualSafe and GetEnumerableHashCode. The constructor is internal, so instances are
 * created only inside this assembly. Cloning and construction both copy the parameter list.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    public class GearDefinition : EqualityComparerBase<GearDefinition>,
                                  ICloneable<GearDefinition>,
                                  IEquatable<GearDefinition>
    {
        public int Index { get; }

        public string Name { get; }

        public TransmissionTypes Type { get; }

        public List<ParameterDefinition> Parameters { get; }

        internal GearDefinition(int index,
                                string name,
                                TransmissionTypes type,
                                List<ParameterDefinition> parameters)
        {
            // The incoming list is copied, so later changes to the caller's list do not reach this
            // gear. A null list throws ArgumentNullException from the List constructor.
            Index = index;
            Name = name;
            Type = type;
            Parameters = new List<ParameterDefinition>(parameters);
        }

        public GearDefinition Clone()
        {
            // The constructor makes a fresh list from Parameters. The clone's list is therefore
            // independent, but both lists hold the same ParameterDefinition objects.
            return new GearDefinition(Index, Name, Type, Parameters);
        }

        public override bool Equals(object? obj) => Equals(obj as GearDefinition);

        public bool Equals(GearDefinition? other)
        {
            if (other != null)
            {
                return Index.Equals(other.Index) && string.Equals(Name, other.Name) && Type.Equals(other.Type) &&
                       Parameters.SequenceEqualSafe(other.Parameters);
            }

            return false;
        }

        public override int GetHashCode() => HashCode.Combine(Index, Name, Type, Parameters.GetEnumerableHashCode());
    }
}
