/*
 * Holds the outcome of a drive-system search: the list of found geared motors or drive systems,
 * capped at a fixed size, and the context flags. Clone, Equals and GetHashCode all work on the
 * stored list and the flags.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.DomainModel.GearedMotor;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems
{
    public class FindSuitableDriveSystemsResult : EqualityComparerBase<FindSuitableDriveSystemsResult>, ICloneable<FindSuitableDriveSystemsResult>
    {
        /// <summary>
        /// Cap on stored entries: a list of 750 keeps its first 500, and a list of 120 keeps all
        /// 120.
        /// </summary>
        public const int ConstResultListSize = 500;

        public FindSuitableDriveSystemsResult(List<GearedMotorOrDriveSystemData> gearedMotorOrDriveSystemDatas,
                                              ContextFlagsForFindSuitableServices contextFlags)
        {
            ContextFlags = contextFlags;

            // With a null list, DriveSystemDatas stays null and Count reports 0.
            if (gearedMotorOrDriveSystemDatas != null)
            {
                int nSize = Math.Min(ConstResultListSize, gearedMotorOrDriveSystemDatas.Count);
                // GetRange returns a new list holding the first nSize items, so later changes to
                // the caller's list do not change this result.
                DriveSystemDatas = gearedMotorOrDriveSystemDatas.GetRange(0, nSize);
            }
        }

        public List<GearedMotorOrDriveSystemData> DriveSystemDatas { get; }

        public int Count => DriveSystemDatas?.Count ?? 0;

        public ContextFlagsForFindSuitableServices ContextFlags { get; }

        /// <summary>
        /// The list goes back through the constructor, which copies it with GetRange but shares the
        /// element objects; only ContextFlags is cloned.
        /// </summary>
        public FindSuitableDriveSystemsResult Clone()
        {
            return new FindSuitableDriveSystemsResult(DriveSystemDatas,
                                                      ContextFlags?.Clone());
        }

        public override bool Equals(object obj)
        {
            // Vergleich auf Instanz-Gleichheit abkürzen
            if (ReferenceEquals(this, obj)) { return true; }

            if (obj is not FindSuitableDriveSystemsResult other) { return false; }

            if (!DriveSystemDatas.SequenceEqualSafe(other.DriveSystemDatas)) { return false; }

            if (!EqualityComparer<ContextFlagsForFindSuitableServices>.Default.Equals(ContextFlags, other.ContextFlags)) { return false; }

            return true;
        }

        // Der HashCode muss dem Equals entsprechen, also man MUSS beides überschreiben
        public override int GetHashCode()
        {
            // Uses the same two members as Equals, with the list hashed from its elements.
            return System.HashCode.Combine(DriveSystemDatas.GetEnumerableHashCode(), ContextFlags);
        }
    }
}
