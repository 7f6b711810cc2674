/*
 * Hands callers a new UnitGroupInfo object typed only as IUnitGroupInfo.
 */
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Siemens.Sizer.UnitHandling
{
    public static class UnitGroupInfoFactory
    {
        public static IUnitGroupInfo MakeUnitGroupInfo()
        {
            // Each call creates a separate instance; nothing is cached or shared.
            return new UnitGroupInfo();
        }
    }
}
