using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Represents the non-JSON pinable value from <see cref="PinableBool"/>
    /// </summary>
    public sealed record PersistedPinableBool
    {
        /// <summary>
        /// Top level serialization constructor
        /// </summary>
        public PersistedPinableBool()
        {
        }
        /// <summary>
        /// Clone constructor
        /// </summary>
        [SetsRequiredMembers]
        private PersistedPinableBool(PersistedPinableBool original)
        {
            // A 'with' expression on this record goes through this constructor. The attribute
            // switches off the compiler's check for required members, so any member added later
            // must also be copied here by hand.
            Value = original.Value;
            IsEditable = original.IsEditable;
        }

        /// <summary>
        /// The boolean value represented
        /// </summary>
        public required bool Value { get; init; }

        /// <summary>
        /// Is set to <see langword="true"/> if the the value property is user edited
        /// </summary>
        public required bool IsEditable { get; init; }
    }
}
