using System.Diagnostics.CodeAnalysis;
using Shared.Load.DomainModel.MechanicalSystems.Project;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// <para>Contains the GUID and persistable fields contained in <see cref="LoadGearParameterData"/></para>
    /// </summary>
    public sealed record PersistedProjectGearParameterValue
    {
        /// <summary>
        /// Constructor for top-level deserialization handling
        /// </summary>
        public PersistedProjectGearParameterValue()
        {
        }
        /// <summary>
        /// Private constructor for cloning. Is private, so that instances are always initialized from <see langword="default"/>
        /// </summary>
        [SetsRequiredMembers]
        private PersistedProjectGearParameterValue(PersistedProjectGearParameterValue original)
        {
            // A 'with' expression calls this constructor. The attribute hides any required member
            // left unset here, so each new member must be copied explicitly. 'required' only
            // forces Name and Value to be assigned; null is still allowed.
            Name = original.Name;
            Value = original.Value;
            SigDigits = original.SigDigits;
            IsValid = original.IsValid;
        }

        /// <summary>
        /// Represents <see cref="LoadGearParameterData.Name"/>
        /// </summary>
        public required string? Name { get; init; }

        /// <summary>
        /// Represents <see cref="LoadGearParameterData.Value"/>
        /// </summary>
        public required double? Value { get; init; }

        /// <summary>
        /// Represents <see cref="LoadGearParameterData.SigDigits"/>
        /// </summary>
        public required byte SigDigits { get; init; }

        /// <summary>
        /// Represents <see cref="LoadGearParameterData.IsValid"/>
        /// </summary>
        public required bool IsValid { get; init; }
    }
}
