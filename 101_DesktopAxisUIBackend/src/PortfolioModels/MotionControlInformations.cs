/*
 * Holds the motion controller choice for an axis: the pending and error state, the available
 * controllers and axis types, the current selections and two capability flags.
 * MotionControlInformations compares its two collections element by element. MotionControlModel,
 * the element type of the controller collection, compares by Id and Name, which is what that
 * element-wise comparison relies on. Three selection properties stay settable after construction
 * and take part in both equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioModels
{
    public sealed class MotionControlInformations : IEquatable<MotionControlInformations>
    {
        /// <summary>
        /// The collections are stored as the given references, with no null checks. A lazily
        /// evaluated sequence is therefore run again each time Equals or GetHashCode enumerates it.
        /// </summary>
        public MotionControlInformations(bool pending,
                                         bool errorOccurred,
                                         IEnumerable<MotionControlModel> motionControllers,
                                         string selectedMotionControlId,
                                         IEnumerable<AxisTypeModel> axisTypeList,
                                         AxisType? selectedAxisType,
                                         bool isAssignableToCu,
                                         bool isAxisTypeSupported)
        {
            Pending = pending;
            ErrorOccurred = errorOccurred;
            MotionControllers = motionControllers;
            SelectedMotionControlId = selectedMotionControlId;
            AxisTypeList = axisTypeList;
            SelectedAxisType = selectedAxisType;
            IsAssignableToCu = isAssignableToCu;
            IsAxisTypeSupported = isAxisTypeSupported;
        }

        public bool Pending { get; }

        public bool ErrorOccurred { get; }

        public IEnumerable<AxisTypeModel> AxisTypeList { get; }

        public IEnumerable<MotionControlModel> MotionControllers { get; }

        /// <summary>
        /// Settable, yet part of Equals and GetHashCode, like SelectedAxisType and
        /// IsAxisTypeSupported. Changing any of them while the instance is a dictionary key or sits
        /// in a hash set changes its hash, and the entry can no longer be found.
        /// </summary>
        public string? SelectedMotionControlId { get; set; }

        public AxisType? SelectedAxisType { get; set; }

        public bool IsAssignableToCu { get; }

        public bool IsAxisTypeSupported { get; set; }

        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionControlInformations);
        }

        public bool Equals(MotionControlInformations? other)
        {
            if (other is null)
                return false;

            // If both sequences are null they count as equal; if exactly one is null the flag
            // stays false. SequenceEqual is order-sensitive, so controllers [A, B] and [B, A] are
            // unequal.
            bool motionControllersEquals = false;
            if (MotionControllers is not null && other.MotionControllers is not null)
            {
                motionControllersEquals = MotionControllers.SequenceEqual(other.MotionControllers);
            }
            else if (MotionControllers is null && other.MotionControllers is null)
            {
                motionControllersEquals = true;
            }

            bool axisTypeListEquals = false;
            if (AxisTypeList is not null && other.AxisTypeList is not null)
            {
                axisTypeListEquals = AxisTypeList.SequenceEqual(other.AxisTypeList);
            }
            else if (AxisTypeList is null && other.AxisTypeList is null)
            {
                axisTypeListEquals = true;
            }

            return (Pending == other.Pending && ErrorOccurred == other.ErrorOccurred) &&
                    axisTypeListEquals &&
                    motionControllersEquals &&
                    SelectedMotionControlId == other.SelectedMotionControlId &&
                    EqualityComparer<AxisType?>.Default.Equals(SelectedAxisType, other.SelectedAxisType) &&
                    IsAssignableToCu == other.IsAssignableToCu &&
                    IsAxisTypeSupported == other.IsAxisTypeSupported;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts at most eight values, which matches the eight inputs here.
            // Its result is randomized per process, so it must not be stored or compared across
            // runs.
            return HashCode.Combine(Pending, ErrorOccurred, AxisTypeList.GetEnumerableHashCode<AxisTypeModel>(), MotionControllers.GetEnumerableHashCode<MotionControlModel>(), SelectedMotionControlId, SelectedAxisType, IsAssignableToCu, IsAxisTypeSupported);
        }
    }

    /// <summary>
    /// One selectable motion controller. Id and Name are both mutable, and both drive equality and
    /// hashing.
    /// </summary>
    public sealed class MotionControlModel : IEquatable<MotionControlModel>
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as MotionControlModel);
        }

        public bool Equals(MotionControlModel other)
        {
            return other != null &&
                Id == other.Id &&
                    Name == other.Name;
        }

        public override int GetHashCode()
        {
            // EqualityComparer<string>.Default hashes a null Id or Name as 0, which agrees with
            // Equals, where two null Ids compare equal.
            return (unchecked(-1919740922 * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Id)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
        }

        public override string ToString()
        {
            // Returns only Name, so two controllers with different Ids but the same Name print the
            // same and can be told apart only by Id.
            return Name;
        }
    }
}
