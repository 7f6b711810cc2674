/*
 * Identifies one property of one movement by its movement index and property name. It gives that
 * pair value equality, a matching hash and a copy through Clone.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Load.DomainModel.MotionProfile
{
    public class MovementValidationProperty : ICloneable<MovementValidationProperty>, IEquatable<MovementValidationProperty>
    {
        public int MovementIndex { get; }
        public string PropertyName { get; }

        /// <summary>
        /// The getter-only properties stay at their defaults here: index 0 and a null name.
        /// </summary>
        public MovementValidationProperty()
        {
        }

        public MovementValidationProperty(int movementIndex, string propertyName)
        {
            MovementIndex = movementIndex;
            PropertyName = propertyName;
        }

        public MovementValidationProperty Clone()
        {
            // Creates a new instance with the same index and name. The string is shared, not
            // copied.
            return new MovementValidationProperty(MovementIndex, PropertyName);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MovementValidationProperty);
        }

        public bool Equals(MovementValidationProperty other)
        {
            if (other != null)
            {
                if (MovementIndex.Equals(other.MovementIndex))
                {
                    // string.Equals is ordinal and case-sensitive, and two null names count as
                    // equal. For example, (2, "Speed") does not equal (2, "speed").
                    return string.Equals(PropertyName, other.PropertyName);
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts a null name, so the default instance can still be hashed.
            return HashCode.Combine(MovementIndex, PropertyName);
        }
    }
}
