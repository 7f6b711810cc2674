/*
 * Abstract record grouping portfolio-specific descriptors under the shared TransformDescriptor
 * base type.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainModel.Transformation.Descriptors
{
    public abstract record PortfolioTransform : TransformDescriptor;
}
