/*
 * Persisted record of the external radial force inputs, starting as not available. The constructor
 * gives each of the four pinnable values its bounds, its own property name as Description, editing
 * enabled and the pin hidden. Only AdditionalFactor and TransmissionAngle get starting values.
 */
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;

public sealed record PersistedExternalRadialForceData
{
    public bool IsAvailable { get; init; }

    public PersistedNullablePinnableDouble PitchDiameter { get; init; }

    public PersistedNullablePinnableDouble AdditionalFactor { get; init; }

    public PersistedNullablePinnableDouble TransmissionAngle { get; init; }

    public PersistedNullablePinnableDouble LeverArm { get; init; }

    public PersistedExternalRadialForceData()
    {
        IsAvailable = false;

        // No Value is assigned here, so PitchDiameter keeps its type's default until set, with
        // bounds of 10 to 9999.
        PitchDiameter = new PersistedNullablePinnableDouble
        {
            MinValue = 10,
            MaxValue = 9999,
            Description = nameof(PitchDiameter),
            IsEditable = true,
            IsPinVisible = false
        };

        AdditionalFactor = new PersistedNullablePinnableDouble
        {
            Value = 1,
            MinValue = 0,
            MaxValue = 99,
            Description = nameof(AdditionalFactor),
            IsEditable = true,
            IsPinVisible = false
        };

        // The bounds span one full turn, 0 to 360, and the starting value is 270.
        TransmissionAngle = new PersistedNullablePinnableDouble
        {
            Value = 270,
            MinValue = 0,
            MaxValue = 360,
            Description = nameof(TransmissionAngle),
            IsEditable = true,
            IsPinVisible = false
        };

        // Like PitchDiameter, no starting Value is set; the lower bound is 0.01 rather than 0.
        LeverArm = new PersistedNullablePinnableDouble
        {
            MinValue = 0.01,
            MaxValue = 999.99,
            Description = nameof(LeverArm),
            IsEditable = true,
            IsPinVisible = false
        };
    }
}
