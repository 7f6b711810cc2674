using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

/// <summary>
/// Gives the DRIVE-CLiQ endpoints of a frequency (GetEndpoints(accessorId)).
/// </summary>
public interface IFreqConvEndpointAdapter : IDriveCliqEndpointAdapter
{
}
