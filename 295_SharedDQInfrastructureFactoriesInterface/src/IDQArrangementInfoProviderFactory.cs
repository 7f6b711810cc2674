using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ arrangement info provider of a device (null when it has no DRIVE-CLiQ adapter or is no multi-axis topology).
/// </summary>
public interface IDQArrangementInfoProviderFactory
{
    IDQArrangementInfoProvider Create(string deviceId);
}
