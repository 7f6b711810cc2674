using System.Globalization;
using System.Windows.Controls;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

using Desktop.Common.Infrastructure.Commons.NumericValue;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons.NumericValue;

using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Printing.Helpers;

public interface IFormatHelper
{
    string GetTranslatedText(string id, CultureInfo culture);

    string GetTranslatedText(string id);

    #region FormatUnit

    string GetSymbolWithUnit(string symbol, UnitId unit, CultureInfo culture);

    string GetSymbolWithUnit(string symbol, UnitId unit);

    //there is already a FormatNumericOutputValueWithUnit but it works only with shared NumericOutputValue and we need the On-premise NumericOutputValue for HybridInstalTypes
    string FormatValueUnit(NumericOutputValue value, CultureInfo culture, double? thresholdValue = null);

    string FormatValueUnit(NumericOutputValue value, double? thresholdValue = null);

    /// <summary>
    /// Caps the printed value at maxLimit; the unit group may be null.
    /// </summary>
    string FormatValueUpToMaxLimit(double? value, int maxLimit, UnitGroupId? unitGroup);

    /// <summary>
    /// Converts the value from sourceUnit to targetUnit and rounds it to the given significance;
    /// the unit text is appended only when showUnitText is true.
    /// </summary>
    string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit, CultureInfo culture, bool showUnitText = false, double? thresholdValue = null);

    string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit, bool showUnitText = false, double? thresholdValue = null);

    /// <summary>
    /// Same as the overload above, but the source is given as a unit group instead of a fixed unit.
    /// </summary>
    string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit, CultureInfo culture, bool showUnitText = false, double? thresholdValue = null);

    string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit, bool showUnitText = false, double? thresholdValue = null);

    (string Value, string Unit) FormatInputValueAndUnit(NumericInputValue inputValue, CultureInfo culture);

    (string Value, string Unit) FormatInputValueAndUnit(NumericInputValue inputValue);

    (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, CultureInfo culture);

    (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId);

    (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, UnitId fixTargetUnit, CultureInfo culture);

    (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, UnitId fixTargetUnit);

    #endregion

    #region Icon

    /// <summary>
    /// Returns null when there is no status or no icon for it; callers must allow a missing image.
    /// </summary>
    Image? GetIcon(CalculationResultType? status);

    Image? GetImage(string imageId);

    /// <summary>
    /// Returns an Icon of the input status of the Device and an warning icon if not all Inputs are filled.
    /// </summary>
    /// <param name="device"> The Device to get the missing values from.</param>
    /// <param name="statusCalculationService"> Gets the status of the DeviceResult.</param>
    Image? FillStateIcon(IReadOnlyDevice device, IStatusCalculationService statusCalculationService);

    #endregion

    /// <summary>
    /// Maps a validation result onto the calculation result type, so it can share the status icon
    /// lookup.
    /// </summary>
    CalculationResultType ValidResult2CalcResType(ValidationResult result);

    string CapitalizeFirstLetterOnly(string s);

    /// <summary>
    /// Overloads without a culture parameter presumably fall back to this culture.
    /// </summary>
    CultureInfo GetCurrentCulture();
}
