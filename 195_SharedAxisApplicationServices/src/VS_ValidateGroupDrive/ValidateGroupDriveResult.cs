/*
 * Holds the outcome of a group drive limits check as a pair of flags and values. The parameterless
 * constructor gives each part a new default instance. The two-argument constructor accepts nulls.
 * Clone copies each non-null part through that part's own Clone. Equals and GetHashCode defer to
 * the parts' own equality and hashing.
 */
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel;
using System;
using System.Collections.Generic;


namespace Shared.Axis.ApplicationServices.VS_ValidateGroupDrive
{
    public sealed class ValidateGroupDriveResult : ICloneable<ValidateGroupDriveResult>, IEquatable<ValidateGroupDriveResult>
    {
        /// <summary>
        /// The init setters let an object initializer replace either part after the constructor has
        /// run, including with null.
        /// </summary>
        public GroupDriveLimitsValidationFlags? GroupDriveLimitsValidationFlags { get; init; }
        public GroupDriveLimitsValidationValues? GroupDriveLimitsValidationValues { get; init; }


        public ValidateGroupDriveResult()
        {
            GroupDriveLimitsValidationFlags = new GroupDriveLimitsValidationFlags();
            GroupDriveLimitsValidationValues = new GroupDriveLimitsValidationValues();
        }

        public ValidateGroupDriveResult(GroupDriveLimitsValidationFlags? groupDriveLimitsValidationFlags, GroupDriveLimitsValidationValues? groupDriveLimitsValidationValues)
        {
            GroupDriveLimitsValidationFlags = groupDriveLimitsValidationFlags;
            GroupDriveLimitsValidationValues = groupDriveLimitsValidationValues;
        }


        public ValidateGroupDriveResult Clone()
        {
            // A null part stays null in the copy instead of raising, because of the
            // null-conditional call.
            return new ValidateGroupDriveResult(GroupDriveLimitsValidationFlags?.Clone(), GroupDriveLimitsValidationValues?.Clone());
        }

        public override bool Equals(object? obj) => Equals(obj as ValidateGroupDriveResult);

        public bool Equals(ValidateGroupDriveResult? other)
        {
            // EqualityComparer.Default treats two null parts as equal and a null part as unequal
            // to a non-null one.
            return other is not null
                && EqualityComparer<GroupDriveLimitsValidationFlags?>.Default.Equals(GroupDriveLimitsValidationFlags, other.GroupDriveLimitsValidationFlags)
                && EqualityComparer<GroupDriveLimitsValidationValues?>.Default.Equals(GroupDriveLimitsValidationValues, other.GroupDriveLimitsValidationValues);
        }

        /// <summary>
        /// A null part passes a null int? into HashCode.Combine, so results with null parts still
        /// hash without throwing.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(GroupDriveLimitsValidationFlags?.GetHashCode(), GroupDriveLimitsValidationValues?.GetHashCode());
    }
}
