/*
 * Groups the dimensioning results, load status and overload results of one evaluation into a
 * single read-only holder. The constructor stores the given references as they are, without null
 * checks or copying, and the class adds no equality logic.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common.Validation;

namespace Shared.Converter.DomainModel.Common.Validation;

public class LoadRequirements
{
    public DimensioningResults DimensioningResults { get; }
    public DimensioningStatusLoad DimensioningStatusLoad { get; }
    public DimensioningResultsOverload DimensioningResultsOverload { get; }

    public LoadRequirements(DimensioningResults dimensioningResults, DimensioningStatusLoad dimensioningStatusLoad, DimensioningResultsOverload dimensioningResultsOverload)
    {
        DimensioningResults = dimensioningResults;
        DimensioningStatusLoad = dimensioningStatusLoad;
        DimensioningResultsOverload = dimensioningResultsOverload;
    }
}
