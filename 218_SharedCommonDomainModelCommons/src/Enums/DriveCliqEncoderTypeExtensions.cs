/*
 * Only the two direct measuring system encoder types count as DMS; every other encoder type gives
 * false.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class DriveCliqEncoderTypeExtensions
{
    public static bool IsDms(this DriveCliqEncoderType encoderType)
    {
        return encoderType == DriveCliqEncoderType.DirectMeasuringSystem1 ||
               encoderType == DriveCliqEncoderType.DirectMeasuringSystem2;
    }
}
