namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

/// <summary>
/// Contains the Constant Load Editor input field significance levels.
/// </summary>
public sealed record PersistedConstantLoadEditorSignificance
{
    /// <summary>
    /// Gets the additional inertia significance level.
    /// </summary>
    public byte AdditionalInertiaSignificance
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the speed significance level.
    /// </summary>
    public byte SpeedSignificance
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the torque significance level.
    /// </summary>
    public byte TorqueSignificance
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the power significance level.
    /// </summary>
    public byte PowerSignificance
    {
        get;
        init;
    }

    /// <summary>
    /// All four fields default to 3, the same Significance each additional load point value starts
    /// with. Being bytes, they can never be negative.
    /// </summary>
    public PersistedConstantLoadEditorSignificance()
    {
        AdditionalInertiaSignificance = 3;
        SpeedSignificance = 3;
        TorqueSignificance = 3;
        PowerSignificance = 3;
    }
}
