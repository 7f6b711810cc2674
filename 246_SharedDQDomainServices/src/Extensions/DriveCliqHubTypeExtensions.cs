/*
 * Maps DriveCliqHubType values to the matching EndpointDevice values.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainServices.Extensions;

public static class DriveCliqHubTypeExtensions
{
    /// <summary>
    /// 将 Hub 类型转换为相应的端点设备类型。
    /// </summary>
    /// <returns>转换后的端点设备类型。</returns>
    public static EndpointDevice ToEndpointDevice(this DriveCliqHubType hubType)
    {
        // Only DMC20 and DME20 map; any other hub type throws NotSupportedException.
        return hubType switch
        {
            DriveCliqHubType.DMC20 => EndpointDevice.DMC20,
            DriveCliqHubType.DME20 => EndpointDevice.DME20,
            _ => throw new NotSupportedException($"Hub type: {hubType} is not supported")
        };
    }
}
