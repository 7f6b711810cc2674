using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

/// <summary>
/// Contains the Constant Load Editor input field units.
/// </summary>
public sealed record PersistedConstantLoadEditorUnits
{
    /// <summary>
    /// Gets the power unit.
    /// </summary>
    public PersistedUnitId PowerUnit
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the torque unit.
    /// </summary>
    public PersistedUnitId TorqueUnit
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the speed unit.
    /// </summary>
    public PersistedUnitId SpeedUnit
    {
        get;
        init;
    }

    /// <summary>
    /// Gets the additional inertia unit.
    /// </summary>
    public PersistedUnitId AdditionalInertiaUnit
    {
        get;
        init;
    }

    /// <summary>
    /// These defaults apply to a newly created record. The properties are init-only, so other units
    /// must be given in an object initializer or a with expression.
    /// </summary>
    public PersistedConstantLoadEditorUnits()
    {
        PowerUnit = PersistedUnitId.Power_kW;
        TorqueUnit = PersistedUnitId.Torque_Nm;
        SpeedUnit = PersistedUnitId.RotationalSpeed_min;
        AdditionalInertiaUnit = PersistedUnitId.MomentOfInertia_kgxSqrMeter;
    }
}
