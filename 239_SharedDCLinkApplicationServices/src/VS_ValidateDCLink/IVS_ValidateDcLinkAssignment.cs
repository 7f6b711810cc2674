using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDCLink
{
    /// <summary>
    /// Service contract of <see cref="VS_ValidateDcLinkAssignment"/>, by which callers resolve it.
    /// </summary>
    public interface IVS_ValidateDcLinkAssignment : IServiceBase<ValidateDcLinkAssignmentInput, ValidateDcLinkAssignmentResult>
    { }
}
