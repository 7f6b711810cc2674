using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ topology validation provider for an arrangement (which may be null).
/// </summary>
public interface IDQTopologyValidationProviderFactory
{
    ITopologyValidationProvider Create(IDQArrangementInfoProvider arrangementInfoProvider);
}
