using Shared.Common.ApplicationServices.Commons;

namespace Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance
{
    /// <summary>
    /// Service contract of <see cref="VS_CalculateTotalCapacitance"/>, by which callers resolve it.
    /// </summary>
    public interface IVS_CalculateTotalCapacitance : IServiceBase<CalculateTotalCapacitanceInput, CalculateTotalCapacitanceResult>
    { }
}
