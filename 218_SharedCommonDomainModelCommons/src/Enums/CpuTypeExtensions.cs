/*
 * Reports whether a CPU type is one of five Sinumerik variants; any value not listed in the switch
 * gives false.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class CpuTypeExtensions
{
    public static bool IsSinumerik(this CpuType cpuType)
    {
        return cpuType switch
        {
            CpuType.SinumerikMc or
                CpuType.SinumerikOne or
                CpuType.Sinumerik808D or
                CpuType.Sinumerik828D or
                CpuType.Sinumerik840D => true,
            _ => false
        };
    }
}
