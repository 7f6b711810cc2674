using Siemens.Sizer.Significance;
using Shared.Common.Infrastructure.PropertyNames;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>
    /// Version of Parameter with validation properties for persistence.
    /// </summary>
    public sealed record PersistedPinableBool
    {
        /// <summary>
        /// The value (boolean).
        /// </summary>
        public required bool Value { get; init; }

        /// <summary>
        /// Defines, if the property can be edited.
        /// </summary>
        public required bool IsEditable { get; init; }
    }
}
