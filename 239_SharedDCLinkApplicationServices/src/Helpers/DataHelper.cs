/*
 * Turns numeric values into display text. FormatDoubleValue converts a value between units with
 * one shared converter before formatting it with the invariant culture. RefreshAxisInformation
 * builds a new AxisInformation from an input axis, adding a rated power text such as "(1.5 kW)"
 * and the given rule results.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.ProductRule;

namespace Shared.DCLink.ApplicationServices.Helpers;

public static class DataHelper
{
    /// <summary>
    /// One converter is created when the class is first used and shared by all calls.
    /// </summary>
    private static readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
    public static string FormatDoubleValue(double? value, UnitId sourceUnit, UnitId targetUnit)
    {
        // A missing value becomes an empty string instead of a converted zero.
        if (!value.HasValue)
        {
            return string.Empty;
        }

        return GuiRelevant.Double2String(new SZDouble(_unitConverter.Convert(value.Value, sourceUnit, targetUnit)), CultureInfo.InvariantCulture);
    }



    /// <summary>
    /// currentAxis is not changed; its fields are copied into a new AxisInformation together with
    /// the power text, the rules and the combi flag.
    /// </summary>
    public static AxisInformation RefreshAxisInformation(SZDouble? freqConvRatedPower,
        AxisInformationForInput currentAxis,
        List<SerializableKeyValuePair<Shared.DCLink.DomainModel.ProductRule.ProductRuleViolationForDcLink, ValidationResult>> rules,
        bool isCombi)
    {
        string powerString = GetPowerString(freqConvRatedPower);

        return new AxisInformation(currentAxis.Id, currentAxis.AxisName, powerString, rules,
            currentAxis.AxisType, currentAxis.LineModuleType, isCombi);
    }

    private static string GetPowerString(SZDouble? freqConvRatedPower)
    {
        if (!freqConvRatedPower.HasValue)
        {
            return string.Empty;
        }

        // The value is printed as given with a "kW" label, with no unit conversion, so the caller
        // must pass kilowatts.
        string valueString = GuiRelevant.Double2String(freqConvRatedPower.Value, CultureInfo.InvariantCulture);
        return $"({valueString} kW)";
    }
}
