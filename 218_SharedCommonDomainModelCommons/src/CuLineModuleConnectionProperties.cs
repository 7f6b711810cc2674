/*
 * Init-only record holding one sampling time, compared by value like any record.
 */
namespace Shared.Common.DomainModel.Commons
{
    public sealed record CuLineModuleConnectionProperties
    {
        public double SamplingTime { get; init; }
    }
}
