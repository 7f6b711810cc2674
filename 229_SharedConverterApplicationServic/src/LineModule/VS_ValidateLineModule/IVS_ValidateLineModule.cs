// Validation service of a DC link's line module (missing from the first commit; 134's line module broker and 190 use it).
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;

/// <summary>
/// Validation service that dimensions the selected line module of a DC link.
/// </summary>
public interface IVS_ValidateLineModule : IServiceBase<ValidateLineModuleInput, ValidateLineModuleResult>
{
}
