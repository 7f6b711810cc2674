// Extension forms of IFormatHelper.FormatValueUnit that the motion profile print calls by name (refValue, refUnitGroup, unit).
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.PrintingNewGen
{
    internal static class FormatHelperExtensions
    {
        /// <summary>Formats a value of the given unit group, shown in the given unit.</summary>
        internal static string FormatValueUnit(this IFormatHelper formatHelper, double? refValue, UnitGroupId refUnitGroup, UnitId unit)
            => formatHelper.FormatValueUnit(new NumericOutputValue(refValue, refUnitGroup, null, unit));

        /// <summary>Formats a value held in the source unit refUnitGroup, converted to the given unit.</summary>
        internal static string FormatValueUnit(this IFormatHelper formatHelper, double? refValue, UnitId refUnitGroup, UnitId unit)
            => formatHelper.FormatValueUnit(refValue, 3, refUnitGroup, unit);
    }
}
