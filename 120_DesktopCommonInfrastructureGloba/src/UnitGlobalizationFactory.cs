/*
 * Builds an IUnitGlobalization from a unit converter and unit group info, each made by its own
 * factory.
 */
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Common.Infrastructure.Globalization
{
    public static class UnitGlobalizationFactory
    {
        public static IUnitGlobalization MakeUnitGlobalization()
        {
            // Each call builds new objects, because nothing is cached here.
            return new UnitGlobalization(UnitConverterFactory.MakeUnitConverter(),
                                         UnitGroupInfoFactory.MakeUnitGroupInfo());
        }
    }
}
