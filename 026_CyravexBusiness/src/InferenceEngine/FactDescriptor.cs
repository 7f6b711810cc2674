/*
 * Names a kind of fact by its exact runtime type; equality and the hash rest on that type alone,
 * whether the descriptor was built from a Type or from a fact.
 */
using System;

namespace Cyravex.Business.InferenceEngine
{
    public class FactDescriptor
    {
        private readonly Type _type;

        public FactDescriptor(Type type)
        {
            _type = type;
        }

        public FactDescriptor(Fact fact)
        {
            // Throws if fact is null, since GetType is called on it.
            _type = fact.GetType();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((FactDescriptor) obj);
        }

        protected bool Equals(FactDescriptor other)
        {
            return _type == other._type;
        }

        public override int GetHashCode()
        {
            return _type.GetHashCode();
        }

        public bool Matches(Fact fact)
        {
            // Exact match: an instance of a subclass of the stored type does not match.
            return fact.GetType() == _type;
        }

        public bool Matches(Type typeOfFact)
        {
            return typeOfFact == _type;
        }

        public static bool operator ==(FactDescriptor left, FactDescriptor right)
        {
            // Static object.Equals handles nulls: two null descriptors are equal, one null gives
            // false, otherwise the override is used.
            return Equals(left, right);
        }

        public static bool operator !=(FactDescriptor left, FactDescriptor right)
        {
            return !Equals(left, right);
        }
    }
}
