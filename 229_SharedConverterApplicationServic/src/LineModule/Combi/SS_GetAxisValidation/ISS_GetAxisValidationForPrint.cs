using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.Common;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisValidation;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_GetAxisValidationForPrint : IServiceBase<AxisValidationInput, AxisValidationResult>
{
}
