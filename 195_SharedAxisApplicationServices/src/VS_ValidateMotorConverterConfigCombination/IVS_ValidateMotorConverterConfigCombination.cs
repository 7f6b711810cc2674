/*
 * Service type that adds no members to IServiceBase over
 * ValidateMotorConverterConfigCombinationInput and ValidateMotorConverterConfigCombinationResult.
 */
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination
{
    public interface IVS_ValidateMotorConverterConfigCombination : IServiceBase<ValidateMotorConverterConfigCombinationInput, ValidateMotorConverterConfigCombinationResult>
    { }
}
