namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the loads of one axis (its load container and the devices in it).
/// </summary>
public interface IReadOnlyLoadAdapter
{
    /// <summary>
    /// The load used for dimensioning; null when the axis has no load devices.
    /// </summary>
    IReadOnlyLoad4Dimensioning Load4Dimensioning { get; }

    IReadOnlyLoadGroup GetLoadGroup();

    string GetAxisId();

    bool HasLoad();

    bool HasNoneLoadType();

    bool AreMotionProfileAndMechanicsSpecified();
}
