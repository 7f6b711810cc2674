namespace Shared.Load.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Notification ids raised on a mechanical system device (the 603xx range).
/// </summary>
public static class NotificationMechanicalSystem
{
    /// <summary>
    /// The transmission (gear values or their units) of the mechanical system changed.
    /// </summary>
    public const int TransmissitionChanged = 60303;
}
