using System;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Common.DomainModel.Commons.DcLink24V
{
    /// <summary>
    /// Signal module info of DC 24V link
    /// </summary>
    public sealed record SmeForDcLink24V : ICloneable<SmeForDcLink24V>
    {
        /// <summary>
        /// Unique id
        /// </summary>
        required public string Id { get; init; }
        /// <summary>
        /// Name of signal module
        /// </summary>
        required public string Name { get; init; }
        /// <summary>
        /// MLFB of signal module
        /// </summary>
        required public string OrderNumber { get; init; }
        /// <summary>
        /// Endpoint device id
        /// </summary>
        required public string EndpointDeviceId { get; init; }


        /// <inheritdoc/>
        SmeForDcLink24V ICloneable<SmeForDcLink24V>.Clone() => this with { };

        /// <inheritdoc/>
        public bool Equals(SmeForDcLink24V? other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            if (other is null) { return false; }

            // All four strings are compared ordinally and case-sensitively, with no normalization.
            return
                Id == other.Id
                && Name == other.Name
                && OrderNumber == other.OrderNumber
                && EndpointDeviceId == other.EndpointDeviceId;
        }

        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(Id, Name, OrderNumber, EndpointDeviceId);


        /// <summary>
        /// The attribute lets this constructor bypass the required-member check, but the compiler
        /// does not verify the body. It must keep assigning every required property.
        /// </summary>
        [SetsRequiredMembers]
        private SmeForDcLink24V(SmeForDcLink24V original)
        {
            // Called by with expressions, including Clone, so the copy keeps all four values.
            Id = original.Id;
            Name = original.Name;
            OrderNumber = original.OrderNumber;
            EndpointDeviceId = original.EndpointDeviceId;
        }
    }
}
