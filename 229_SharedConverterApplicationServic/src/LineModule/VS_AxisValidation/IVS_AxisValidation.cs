using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.LineModule.VS_AxisValidation;

/// <summary>
/// Validation service that checks the axes assigned to the line modules of a DC link.
/// </summary>
public interface IVS_AxisValidation : IServiceBase<AxisValidationInput, AxisValidationResult>
{
}
