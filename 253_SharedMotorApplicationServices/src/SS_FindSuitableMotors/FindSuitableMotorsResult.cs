/*
 * Holds the motor base-type solutions found by a suitable-motor search, together with the context
 * flags they were found under. The list starts empty and is replaced only through
 * SetRotaryMotorBaseTypeSolutions, which stores its own copy of the list passed in. Callers see
 * the list only as read-only. Clone copies the flags and rebuilds every solution through
 * MotorBaseTypeData's copy constructor. Equality and hashing cover both the list contents and the
 * flags.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableMotors
{
    public sealed class FindSuitableMotorsResult : EqualityComparerBase<FindSuitableMotorsResult>, ICloneable<FindSuitableMotorsResult>
    {
        [ExpectedSize(50, "Size of result list", 0)]
        private List<MotorBaseTypeData> _rotaryMotorBaseTypeSolutions;

        /// <summary>
        /// Public constant with the same value as the ExpectedSize attribute on the solution list.
        /// </summary>
        public const int ResultListSize = 50;

        public FindSuitableMotorsResult(ContextFlagsForFindSuitableServices contextFlags)
        {
            _rotaryMotorBaseTypeSolutions = new List<MotorBaseTypeData>();
            ContextFlags = contextFlags;
        }

        public ContextFlagsForFindSuitableServices ContextFlags { get; }

        /// <summary>
        /// Exposes the list's int Count widened to long.
        /// </summary>
        public long MotorCount => _rotaryMotorBaseTypeSolutions.Count;
        public IReadOnlyList<MotorBaseTypeData> RotaryMotorBaseTypeSolutions => _rotaryMotorBaseTypeSolutions;

        /// <summary>
        /// Explicit interface implementation, so Clone can be called only through an
        /// ICloneable&lt;FindSuitableMotorsResult&gt; reference and not on the class directly.
        /// </summary>
        FindSuitableMotorsResult ICloneable<FindSuitableMotorsResult>.Clone()
        {
            FindSuitableMotorsResult clonedResult = new FindSuitableMotorsResult(ContextFlags?.Clone());

            List<MotorBaseTypeData> RotaryMotorBaseTypeDataCopy = new List<MotorBaseTypeData>();
            if (this._rotaryMotorBaseTypeSolutions != null)
            {
                foreach (MotorBaseTypeData MotorBaseTypeData1 in _rotaryMotorBaseTypeSolutions)
                {
                    // Each element is rebuilt through the copy constructor, so the clone does not
                    // hold the original element references.
                    RotaryMotorBaseTypeDataCopy.Add(new MotorBaseTypeData(MotorBaseTypeData1));
                }
            }
            // The setter copies the new list once more, so the clone keeps a list that no other
            // code refers to.
            clonedResult.SetRotaryMotorBaseTypeSolutions(RotaryMotorBaseTypeDataCopy);
            return clonedResult;
        }

        public void SetRotaryMotorBaseTypeSolutions(List<MotorBaseTypeData> rotaryMotorBaseTypeSolutions)
        {
            // A null list and an empty list both give a count of 0.
            var count = rotaryMotorBaseTypeSolutions?.Count ?? 0;
            // With a count of 0 a fresh empty list is stored, so the field never ends up null.
            // Otherwise GetRange(0, count) stores a shallow copy of the whole list: three items
            // give a new list holding those same three references, and later changes to the
            // caller's list do not reach this result.
            _rotaryMotorBaseTypeSolutions = count <= 0 ? new List<MotorBaseTypeData>() : rotaryMotorBaseTypeSolutions?.GetRange(0, count);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is FindSuitableMotorsResult other))
            {
                return false;
            }

            // The solution lists are compared before the context flags, and the first difference
            // ends the comparison.
            if (!_rotaryMotorBaseTypeSolutions.SequenceEqualSafe(other._rotaryMotorBaseTypeSolutions))
            {
                return false;
            }

            if (!EqualityComparer<ContextFlagsForFindSuitableServices>.Default.Equals(this.ContextFlags, other.ContextFlags))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The list's enumerable hash stands in for the list itself, matching the content-based
            // comparison in Equals.
            return HashCode.Combine(_rotaryMotorBaseTypeSolutions.GetEnumerableHashCode(), this.ContextFlags);
        }
    }
}
