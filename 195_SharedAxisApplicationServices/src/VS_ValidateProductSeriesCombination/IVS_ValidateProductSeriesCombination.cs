/*
 * Service type that adds no members to IServiceBase over ValidateProductSeriesCombinationInput and
 * ValidateProductSeriesCombinationResult.
 */
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination
{
    public interface IVS_ValidateProductSeriesCombination : IServiceBase<ValidateProductSeriesCombinationInput, ValidateProductSeriesCombinationResult>
    { }
}
