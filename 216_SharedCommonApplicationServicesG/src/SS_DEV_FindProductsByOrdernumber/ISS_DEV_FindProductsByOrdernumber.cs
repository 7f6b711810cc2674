using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_FindProductsByOrdernumber;

namespace Shared.Common.ApplicationServices.General.SS_DEV_FindProductsByOrdernumber;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_DEV_FindProductsByOrdernumber : IServiceBase<DEV_FindProductsByOrdernumberInput, DEV_FindProductsByOrdernumberResult>
{
}
