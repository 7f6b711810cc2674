// Listener that the status calculation service calls after the status of the project's objects changed (CPD 085 registers one).
namespace Cyravex.Plugin;

/// <summary>
///   Is told by the <see cref="IStatusCalculationService" /> it registered with that the status of objects changed.
/// </summary>
[PublicAPI]
public interface IStatusUpdateListener
{
    void OnStatusChanged();
}
