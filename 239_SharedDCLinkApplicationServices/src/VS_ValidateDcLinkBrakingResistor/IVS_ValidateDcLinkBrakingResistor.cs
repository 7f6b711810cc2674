using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor
{
    /// <summary>
    /// Service contract of <see cref="VS_ValidateDcLinkBrakingResistor"/>, by which callers resolve it.
    /// </summary>
    public interface IVS_ValidateDcLinkBrakingResistor : IServiceBase<ValidateDcLinkBrakingResistorInput, ValidateDcLinkBrakingResistorResult>
    { }
}
