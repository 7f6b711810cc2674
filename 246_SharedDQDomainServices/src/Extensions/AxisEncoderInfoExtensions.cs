/*
 * Derives the combi slot type of an axis encoder info from its first encoder, returning null when
 * the info is null or has no encoders.
 */
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.Extensions;

public static class AxisEncoderInfoExtensions
{
    public static CombiSlotType? GetCombiSlotType(this AxisEncoderInfo info)
    {
        if (info == null)
            return null;

        var firstEncoder = info.GetEncoders().FirstOrDefault();
        if(firstEncoder == null)
            return null;

        return firstEncoder.GetCombiSlotType();
    }
}
