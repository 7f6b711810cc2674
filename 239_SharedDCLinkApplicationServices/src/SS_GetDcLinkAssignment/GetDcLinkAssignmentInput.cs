using System;
using System.Linq;
using System.Collections.Generic;

using Shared.Common.DomainModel;


namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment
{
    /// <summary>
    /// Input data for the stateless service to get dclink assignment
    /// </summary>
    public sealed class GetDcLinkAssignmentInput : ICloneable<GetDcLinkAssignmentInput>, IEquatable<GetDcLinkAssignmentInput>
    {
        /// <summary>
        /// Assigned axes to the dc link module
        /// </summary>
        public IReadOnlyList<Shared.DCLink.DomainModel.ConnectedAxes> AssignedAxes { get; init; } = Array.Empty<Shared.DCLink.DomainModel.ConnectedAxes>();

        /// <summary>
        /// Provides information about the used DC link module series and who created the configuration.
        /// </summary>
        public Shared.DCLink.DomainServices.IDcLinkDimSpecProvider DimSpecProvider { get; init; }

        /// <summary>
        /// Validation description for validation context/sizing document or what validation should be performed.
        /// </summary>
        public Shared.Common.DomainModel.Commons.Enums.ValidationResult ValidationResult { get; init; }

        #region ICloneable

        /// <summary>
        /// Explicit deep clone of the current object.
        /// </summary>
        public GetDcLinkAssignmentInput Clone()
            => new GetDcLinkAssignmentInput()
            {
                AssignedAxes = AssignedAxes.CloneEnumerable()?.ToArray(),
                DimSpecProvider = this.DimSpecProvider.CloneSafe(),
                ValidationResult = this.ValidationResult,
            };

        #endregion

        #region IEquatable

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as GetDcLinkAssignmentInput);


        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        public bool Equals(GetDcLinkAssignmentInput other)
        {
            // The same instance is equal at once, without walking the axis lists.
            if (ReferenceEquals(this, other))
                return true;
            // Equals(object) also lands here when the argument is of another type, because the
            // "as" cast gives null.
            if (other is null)
                return false;

            // The default comparer for the interface defers to the provider's own Equals, and two
            // null providers count as equal. The axis lists are compared last, after the cheap
            // field checks.
            return EqualityComparer<Shared.DCLink.DomainServices.IDcLinkDimSpecProvider>.Default.Equals(this.DimSpecProvider, other.DimSpecProvider)
                   && this.ValidationResult == other.ValidationResult

                   && AssignedAxes.SequenceEqualSafe(other.AssignedAxes);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes exactly the three members that Equals compares.
            HashCode hash = new HashCode();
            hash.Add(this.DimSpecProvider);
            hash.Add(this.ValidationResult);

            // The axis list is added as one value from GetEnumerableHashCode, to go with the
            // element-wise SequenceEqualSafe check in Equals.
            hash.Add(this.AssignedAxes.GetEnumerableHashCode());

            return hash.ToHashCode();
        }

        #endregion

    }


}
