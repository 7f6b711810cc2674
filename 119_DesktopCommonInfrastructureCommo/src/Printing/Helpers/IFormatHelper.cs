#region

using System;
using System.Globalization;
using System.Windows.Controls;

using Cyravex.Plugin;

using Siemens.Sizer.UnitHandling.Ids;

using Shared.Common.DomainModel.Commons.Enums;

using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

#endregion

namespace Desktop.Common.Infrastructure.Commons.Printing.Helpers;

/// <summary>
///     Used to provide functions for format strings, translations and images
/// </summary>
public interface IFormatHelper
{
    /// <summary>
    /// Culture used for all formatting done by this helper.
    /// </summary>
    CultureInfo CurrentCulture
    {
        get;
    }

    /// <summary>
    /// Looks up the translated text for a text id.
    /// </summary>
    string GetTranslatedText(string id);

    /// <summary>
    /// Combines a symbol with the text of its unit.
    /// </summary>
    string GetSymbolWithUnit(string symbol, UnitId unit);

    /// <summary>
    ///     Formats the numeric value meta data and <see cref="NumericValue.NumericOutputValue.Format" /> with
    ///     <see cref="NumericValue.NumericOutputValue.SourceUnit" />.
    /// </summary>
    string FormatValueUnit(NumericValue.NumericOutputValue value);

    /// <summary>
    /// The threshold overload also formats against the given threshold, and null means no
    /// threshold.
    /// </summary>
    string FormatValueUnit(NumericValue.NumericOutputValue value, double? thresholdValue);

    /// <summary>
    /// Significance is a byte giving the number of significant digits. The value is converted from
    /// the source unit to the target unit.
    /// </summary>
    string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit);

    /// <summary>
    /// showUnitText controls whether the unit text is appended.
    /// </summary>
    string FormatValueUnit(double? value,
                           byte significance,
                           UnitId sourceUnit,
                           UnitId targetUnit,
                           bool showUnitText,
                           double? thresholdValue);

    /// <summary>
    /// Overload that takes a unit group id instead of a source unit.
    /// </summary>
    string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit);

    string FormatValueUnit(double? value,
                           byte significance,
                           UnitGroupId groupId,
                           UnitId targetUnit,
                           bool showUnitText,
                           double? thresholdValue);

    /// <summary>
    ///     Formats the requested threshold value and unit
    /// </summary>
    /// <param name="threshold">The current threshold, usually in percent that should be rounded</param>
    /// <param name="unitId">The desired unit</param>
    /// <returns>A formatted threshold value</returns>
    string FormatThresholdValueUnit(double threshold, UnitId unitId);

    /// <summary>
    /// fixedUnit is a variant that takes the unit as a text string.
    /// </summary>
    string FormatThresholdValueUnit(double threshold, UnitId unitId, string fixedUnit);

    /// <summary>
    /// Returns a non-null image for any validation result.
    /// </summary>
    Image GetIcon(ValidationResult validationResult);

    /// <summary>
    ///     Gets an <see cref="Image" /> based on a <see cref="CalculationResultType" />.
    /// </summary>
    /// <param name="status">The current state</param>
    Image? GetIcon(CalculationResultType? status);

    /// <summary>
    /// Loads an image resource by its id.
    /// </summary>
    Image GetImage(string imageId);

    /// <summary>
    /// Returns the encoded bytes of the image resource.
    /// </summary>
    byte[] GetImageToBytes(string imageId);

    /// <summary>
    ///     Assigns an icon to the given <see cref="IReadOnlyDevice" />.<br />
    ///     The assigned icon depends on the status of the<see cref="IReadOnlyDevice" /> where redundant, invalid and info are
    ///     relevant.
    /// </summary>
    /// <param name="device">The selected <see cref="IReadOnlyDevice" /></param>
    Image FillStateIcon(IReadOnlyDevice device);

    /// <summary>
    ///     Converts the <see cref="ValidationResult" /> to <see cref="CalculationResultType" />
    /// </summary>
    /// <param name="result">Result of the <see cref="ValidationResult" /></param>
    /// <returns>The <see cref="CalculationResultType" /></returns>
    CalculationResultType ValidResult2CalcResType(ValidationResult result);

    /// <summary>
    ///     Capitalizes the first letter
    /// </summary>
    /// <param name="s">Text that should be changed</param>
    string CapitalizeFirstLetterOnly(string s);

    /// <summary>
    /// Renders the content built by the function into a byte array. The default 96 is the standard
    /// WPF resolution in dpi.
    /// </summary>
    byte[] RenderToByteArray(Func<object> contentFunc, double resolution = 96.0);

    /// <summary>
    /// Formats the date with CurrentCulture.
    /// </summary>
    string DateTimeToString(DateTime dateTime);
    
    /// <summary>
    /// Returns the display text of the unit.
    /// </summary>
    string GetUnitText(UnitId unit);
}
