using System;

namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

/// <summary>
/// Text ids of the chart positions in the ramp-up views' position selector (resources of the UI texts).
/// </summary>
public static class RampUpChartTransmissionChainPositionEnumExtension
{
    public static string GetTextId(this RampUpChartTransmissionChainPosition position)
    {
        return position switch
        {
            RampUpChartTransmissionChainPosition.AtMotorShaft => "Sizer_ID_RampUpChartTransmissionChainPosition_AtMotorAirGap",
            RampUpChartTransmissionChainPosition.AtGearBoxOutputShaft => "Sizer_ID_RampUpChartTransmissionChainPosition_AtGearBoxOutputShaft",
            _ => throw new ArgumentOutOfRangeException(nameof(position), position, null)
        };
    }
}
