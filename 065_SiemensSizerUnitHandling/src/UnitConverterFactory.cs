/*
 * Each call builds a fresh UnitConverter, returned as an IUnitConverter.
 */
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Siemens.Sizer.UnitHandling
{
    public static class UnitConverterFactory
    {
        public static IUnitConverter MakeUnitConverter()
        {
            return new UnitConverter();
        }
    }
}
