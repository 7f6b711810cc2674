using System;


namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    /// <summary>Version of <see cref="ISignificances"/> for persistence.</summary>
    public record PersistedSignificances
    {
        /// <summary>Gets the DurationSignificance.</summary>
        /// <value>The DurationSignificance.</value>
        public required byte DurationSignificance { get; init; }

        /// <summary>Gets the EndSpeedSignificance.</summary>
        /// <value>The EndSpeedSignificance.</value>
        public required byte EndSpeedSignificance { get; init; }

        /// <summary>Gets the StartTorqueSignificance.</summary>
        /// <value>The StartTorqueSignificance.</value>
        public required byte StartTorqueSignificance { get; init; }

        /// <summary>Gets the EndTorqueSignificance.</summary>
        /// <value>The EndTorqueSignificance.</value>
        public required byte EndTorqueSignificance { get; init; }

        /// <summary>Gets the StartAccelerationSignificance.</summary>
        /// <value>The StartAccelerationSignificance.</value>
        public required byte StartAccelerationSignificance { get; init; }

        /// <summary>Gets the EndAccelerationSignificance.</summary>
        /// <value>The EndAccelerationSignificance.</value>
        public required byte EndAccelerationSignificance { get; init; }

        /// <summary>Gets the MassInertiaSignificance.</summary>
        /// <value>The MassInertiaSignificance.</value>
        public required byte MassInertiaSignificance { get; init; }
    }
}
