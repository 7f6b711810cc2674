/*
 * Validates a TopologyValidatorInput into a TopologyValidatorResult, taking a cancellation token,
 * and can be cloned as the same interface type.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Validates a DRIVE-CLiQ topology.
/// </summary>
public interface ITopologyValidationProvider : ICloneable<ITopologyValidationProvider>
{
    TopologyValidatorResult Validate(TopologyValidatorInput input, CancellationToken cancelToken);
}
