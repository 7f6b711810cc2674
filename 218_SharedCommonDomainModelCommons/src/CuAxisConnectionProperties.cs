/*
 * Init-only record grouping an axis connection's control mode, performance setting and sampling
 * time, compared by value.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons
{
    public sealed record CuAxisConnectionProperties
    {
        public ControlMode ControlMode { get; init; }
        public Performance Performance { get; init; }
        public double SamplingTime { get; init; }
    }
}
