/*
 * Abstract base that fixes the input and result types for topology validation pipelines.
 */
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.DQ.DomainServices.Validation.Commons.Topology;

public abstract class TopologyValidatorPipeBase : Pipeline<TopologyValidationPipeInput, TopologyValidationPipeResult>
{
}
