/*
 * Holds the outcome of a geared-motor search: at most ConstResultListSize motor or drive-system
 * entries plus context flags, with copying, equality and hashing. The constructor caps the
 * incoming list and copies it into a new one. Clone passes its list back through that same
 * constructor, so every instance, including copies, holds no more than 50 entries.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors
{
    /// <summary>
    /// FindSuitableGearedMotors Result
    /// </summary>
    public class FindSuitableGearedMotorsResult : EqualityComparerBase<FindSuitableGearedMotorsResult>, ICloneable<FindSuitableGearedMotorsResult>
    {
        /// <summary>
        /// const result list size
        /// </summary>
        public const int ConstResultListSize = 50;

        /// <summary>List of filtered motors</summary>
        [ExpectedSize(50, "Size of result list")]
        public List<GearedMotorOrDriveSystemData> GearedMotorDatas { get; }


        /// <summary>Number of items in result list</summary>
        public int Count { get { return GearedMotorDatas?.Count ?? 0; } }


        /// <summary>
        /// flags for find suitable services
        /// </summary>
        public ContextFlagsForFindSuitableServices ContextFlags { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FindSuitableGearedMotorsResult(List<GearedMotorOrDriveSystemData> gearedOrDriveSystemMotorDatas, ContextFlagsForFindSuitableServices contextFlags)
        {
            ContextFlags = contextFlags;

            // A null list leaves GearedMotorDatas null, and Count then reports 0.
            if (gearedOrDriveSystemMotorDatas != null)
            {
                // Caps the entry count. With 73 entries, Math.Min(50, 73) = 50 and indices 0 to 49
                // are kept; with 12 entries, all 12 are kept.
                int count = Math.Min(ConstResultListSize, gearedOrDriveSystemMotorDatas.Count);

                // GetRange builds a new list, so later changes to the caller's list do not reach
                // this result. The entry objects themselves are shared with the caller's list.
                GearedMotorDatas = gearedOrDriveSystemMotorDatas.GetRange(0, count);
            }
        }        

        /// <inheritdoc/>
        public FindSuitableGearedMotorsResult Clone()
        {
            // The list goes back through the constructor, which copies it into a new list holding
            // the same entry objects. Only ContextFlags is cloned in depth.
            return new FindSuitableGearedMotorsResult(GearedMotorDatas, ContextFlags?.Clone());
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if ((object)this == obj)
            {
                return true;
            }

            if (obj is not FindSuitableGearedMotorsResult other)
            {
                return false;
            }

            // Entries are compared position by position, so the same motors in a different order
            // make the results unequal.
            if (!GearedMotorDatas.SequenceEqualSafe(other.GearedMotorDatas))
            {
                return false;
            }

            if (!EqualityComparer<ContextFlagsForFindSuitableServices>.Default.Equals(ContextFlags, other.ContextFlags))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return HashCode.Combine(GearedMotorDatas.GetEnumerableHashCode(), ContextFlags);
        }
    }
}
