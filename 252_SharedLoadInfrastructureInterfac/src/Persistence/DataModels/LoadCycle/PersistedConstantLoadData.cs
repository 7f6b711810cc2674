/*
 * Stores a constant load's power, torque and speed together with a PersistedInputType value.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle;

/// <summary>
/// Represents the value of a constant load.
/// </summary>
public sealed record PersistedConstantLoadData
{
    public double Power
    {
        get;
        init;
    }

    public double Torque
    {
        get;
        init;
    }

    public double Speed
    {
        get;
        init;
    }

    public PersistedInputType ConstantLoadInputType
    {
        get;
        init;
    }

    public PersistedConstantLoadData()
    {
        // NaN marks a value as not yet set; any comparison with NaN is false, so use double.IsNaN
        // to detect it.
        Power = double.NaN;
        Torque = double.NaN;
        Speed = double.NaN;
    }
}
