using System;
using System.Linq;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;



namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment
{
    /// <summary>
    /// Result of the stateless service to get dclink assignment and contains the determined DC link settings necessary to evaluate the DC link.
    /// </summary>
    public sealed class GetDcLinkAssignmentResult : ICloneable<GetDcLinkAssignmentResult>, IEquatable<GetDcLinkAssignmentResult>
    {

        /// <summary>
        /// Supply system of the DC link.
        /// </summary>
        public Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem SupplySystem { get; init; }

        /// <summary>
        /// Gets the line voltage (AC).
        /// </summary>
        public double? LineVoltage { get; init; }

        /// <summary>
        /// Gets the DC voltage (DC).
        /// </summary>
        public double? DcLinkVoltage { get; init; }

        /// <summary>
        /// Gets the calculated minimum undervoltage from assigned axes.
        /// </summary>
        public double? CalculatedMinUndervoltage { get; set; }

        /// <summary>
        /// Gets the Fluctuation enabled status (true/false).
        /// When this is undefined null
        /// </summary>
        public bool? FluctuationEnabled { get; set; }

        /// <summary>
        /// Gets the cooling method used by the DC link.
        /// </summary>
        public Shared.Converter.DomainModel.Common.Enums.CoolingMethod CoolingMethod { get; init; }

        /// <summary>
        /// Gets the line module type.
        /// </summary>
        public LineModule LineModuleType { get; init; }

        /// <summary>
        /// Validation description for validation context/sizing document or what validation should be performed.
        /// </summary>
        public Shared.Common.DomainModel.Commons.Enums.ValidationResult ValidationResult { get; init; }

        /// <summary>
        /// Assigned axes to the dc link module
        /// </summary>
        public IReadOnlyList<Shared.DCLink.DomainModel.ConnectedAxes> AssignedAxes { get; init; } = Array.Empty<Shared.DCLink.DomainModel.ConnectedAxes>();


        #region ICloneable

        /// <summary>
        /// Explicit deep clone of the current object.
        /// </summary>
        public GetDcLinkAssignmentResult Clone()
            => new GetDcLinkAssignmentResult()
            {
                AssignedAxes = AssignedAxes.CloneEnumerable()?.ToArray(),
                SupplySystem = this.SupplySystem,
                CoolingMethod = this.CoolingMethod,
                LineVoltage = this.LineVoltage,
                DcLinkVoltage = this.DcLinkVoltage,
                CalculatedMinUndervoltage = this.CalculatedMinUndervoltage,
                FluctuationEnabled = this.FluctuationEnabled,
                LineModuleType = this.LineModuleType,
                ValidationResult = this.ValidationResult,
            };

        #endregion

        #region IEquatable

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as GetDcLinkAssignmentResult);


        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        public bool Equals(GetDcLinkAssignmentResult other)
        {
            // The same instance is equal at once, without walking the axis lists.
            if (ReferenceEquals(this, other))
                return true;
            // Equals(object) also lands here when the argument is of another type, because the
            // "as" cast gives null.
            if (other is null)
                return false;

            // The line voltage, the DC link voltage and the minimum undervoltage go through the
            // Significance double comparison instead of ==. Both sides may be null.
            // FluctuationEnabled uses lifted bool? equality, so null matches only null, and null
            // differs from false. The enum fields are compared by value, and the axis lists are
            // compared last.
            return this.SupplySystem == other.SupplySystem
                // Double
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.LineVoltage, other.LineVoltage)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.DcLinkVoltage, other.DcLinkVoltage)
                && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.CalculatedMinUndervoltage, other.CalculatedMinUndervoltage)
                && this.FluctuationEnabled == other.FluctuationEnabled

                && this.CoolingMethod == other.CoolingMethod
                && this.LineModuleType == other.LineModuleType
                && this.ValidationResult == other.ValidationResult

                && AssignedAxes.SequenceEqualSafe(other.AssignedAxes);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        public override int GetHashCode()
        {
            // Adds every member that Equals compares, in the same order. Keep both lists in step
            // when a property is added or removed.
            HashCode hash = new HashCode();
            hash.Add(this.SupplySystem);
            hash.Add(this.LineVoltage);
            hash.Add(this.DcLinkVoltage);
            hash.Add(this.CalculatedMinUndervoltage);
            // A null FluctuationEnabled goes in as null, not as false, which matches the lifted
            // equality in Equals.
            hash.Add(this.FluctuationEnabled);

            hash.Add(this.CoolingMethod);
            hash.Add(this.LineModuleType);
            hash.Add(this.ValidationResult);

            // The axis list is added as one value from GetEnumerableHashCode, to go with the
            // element-wise SequenceEqualSafe check in Equals.
            hash.Add(this.AssignedAxes.GetEnumerableHashCode());

            return hash.ToHashCode();
        }

        #endregion
    }


}
