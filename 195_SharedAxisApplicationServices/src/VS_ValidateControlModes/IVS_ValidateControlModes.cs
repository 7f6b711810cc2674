/*
 * Service type that adds no members to IServiceBase over ValidateControlModesInput and
 * ValidateControlModesResult.
 */
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Axis.ApplicationServices.VS_ValidateControlModes
{
    public interface IVS_ValidateControlModes : IServiceBase<ValidateControlModesInput, ValidateControlModesResult>
    { }
}
