using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ cable provider of a device, chosen by its topology type (null for a device without DRIVE-CLiQ adapter).
/// </summary>
public interface IDQCableProviderFactory
{
    ICableProvider Create(string deviceId);

    ICableProvider Create(string deviceId, IDQArrangementInfoProvider arrangementInfoProvider);
}
