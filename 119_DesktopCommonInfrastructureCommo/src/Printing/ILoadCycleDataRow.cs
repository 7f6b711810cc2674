/*
 * One row of load cycle data for printing; each field from Id to MassInertia is a nullable string,
 * while TorqueOff is a plain bool.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public interface ILoadCycleDataRow
{
    string? Id
    {
        get;
        set;
    }

    string? Section
    {
        get;
        set;
    }

    string? Duration
    {
        get;
        set;
    }

    string? EndSpeed
    {
        get;
        set;
    }

    string? TotalStartTorque
    {
        get;
        set;
    }

    string? TotalEndTorque
    {
        get;
        set;
    }

    string? AccelerationType
    {
        get;
        set;
    }

    string? StartAcceleration
    {
        get;
        set;
    }

    string? EndAcceleration
    {
        get;
        set;
    }

    string? MassInertia
    {
        get;
        set;
    }

    /// <summary>
    /// The only non-string member, so it has no null state.
    /// </summary>
    bool TorqueOff
    {
        get;
        set;
    }
}
