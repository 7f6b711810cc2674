/*
 * Turns numbers with units into display strings and supplies translated texts, pictures and status
 * icons for printed reports. The culture is read once from the globalization context when the
 * helper is constructed, and the overloads that take a CultureInfo forward to the overloads
 * without one. Most numeric paths convert a raw double into a target unit, wrap it in an SZDouble
 * with a significance (3 when zero is passed), and end in FormatValueUnit(NumericOutputValue,
 * ...), which handles missing, NaN, infinite and below-threshold values and falls back to the
 * translated "ID_NotAvailable" text. Icons are returned as WPF Image controls built from
 * ImageProvider URIs.
 */
using System;
using System.Globalization;
using System.Text;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;

using Desktop.Common.UI.Icons;
using Shared.Common.Infrastructure.Commons.NumericValue;

using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

using System.Windows.Controls;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IUnitConverter = Siemens.Sizer.UnitHandling.Interfaces.IUnitConverter;
using IUnitGroupInfo = Siemens.Sizer.UnitHandling.Interfaces.IUnitGroupInfo;

namespace Desktop.Common.UI.Printing.Helpers
{
    public class FormatHelper : IFormatHelper
    {
        #region Fields

        /// <summary>
        /// Source of translations, pictures and the culture; the constructor calls it directly, so
        /// it must not be null at construction.
        /// </summary>
        private readonly ISizerDesktopGlobalization _globalizationContext;

        /// <summary>
        /// Unit services are created from their factories once per helper instance and shared by
        /// all formatting methods.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        private IUnitConverter UnitConverter { get; } = UnitConverterFactory.MakeUnitConverter();

        private IUnitGroupInfo UnitGroupInfo { get; } = UnitGroupInfoFactory.MakeUnitGroupInfo();

        /// <summary>
        /// Read only once in the constructor, so a later culture change in the globalization
        /// context does not reach this helper.
        /// </summary>
        private readonly CultureInfo _culture;

        #endregion Fields

        #region Properties

        #endregion Properties

        #region Ctor

        public FormatHelper(ISizerDesktopGlobalization sizerGlobalization)
        {
            _globalizationContext = sizerGlobalization;

            _culture = _globalizationContext.GetCurrentCulture();
        }
        #endregion Ctor

        #region Static Methods

        #endregion Static Methods

        #region Methods

        public CultureInfo GetCurrentCulture()
        {
            return _culture;
        }

        /// <summary>
        /// Translate the string id 
        /// </summary>
        /// <param name="id">id string</param>
        /// <param name="culture">language culture</param>
        /// <returns>Return the language string for the language id. If the current 
        /// globalization context is null, the returned string is null</returns>
        public string GetTranslatedText(string id, CultureInfo culture)
        {
            return _globalizationContext?.GetTranslatedText(id, true);
        }

        public string GetTranslatedText(string id)
        {
            return _globalizationContext?.GetTranslatedText(id, true);
        }

        public string FormatValueUnit(NumericOutputValue value, CultureInfo culture, double? thresholdValue = null)
        {
            return FormatValueUnit(value, thresholdValue);
        }


        public string FormatValueUnit(NumericOutputValue value, double? thresholdValue = null)
        {
            ArgumentNullException.ThrowIfNull(value, nameof(value));
            (string valueString, string unitString) = value.ToString(_culture);

            // A unit of "ID_NotAvailable" or a blank unit gives a bare number; any other unit
            // string is treated as a translation id.
            if (unitString.Equals("ID_NotAvailable")
                || string.IsNullOrWhiteSpace(unitString))
            {
                unitString = string.Empty;
            }
            else
            {
                unitString = GetTranslatedText(unitString);
            }

            // Trim removes the trailing space when the unit is empty, so "12.5 " becomes "12.5".
            string returnString = $"{valueString} {unitString}".Trim();

            // A missing or NaN value is blanked here and turned into the not-available text by the
            // final empty check; infinity maps to that text at once.
            if (!value.DomainValue.HasValue
                || double.IsNaN(value.DomainValue.Value.Value))
            {
                returnString = string.Empty;
            }
            else if (double.IsInfinity(value.DomainValue.Value.Value))
            {
                returnString = GetTranslatedText("ID_NotAvailable");
            }
            else if (!value.DomainValueEx.HasValue)
            {
                // handle <0.01
                SZDouble threshold = new(thresholdValue ?? double.NaN);
                // Only applies when the value has no DomainValueEx: a nonzero magnitude below the
                // threshold is shown as "<" followed by the threshold and the group's default GUI
                // unit, unless FallbackText is set. For example, with a threshold of 0.01 a value
                // of -0.004 qualifies because its absolute value is used, while an exact 0 keeps
                // its normal text because of the greater-than-zero check.
                if (Math.Abs(value.DomainValue.Value.Value).IsLower(threshold) &&
                    Math.Abs(value.DomainValue.Value.Value).IsGreater(0.0))
                {
                    // The unit shown here is the group's default GUI unit, not the one returned by
                    // the value's ToString.
                    unitString = GetTranslatedText(UnitGlobalization.GetDefaultUnit4GuiText(value.UnitGroupId));
                    returnString = value.FallbackText ?? $"<{threshold} {unitString}".Trim();
                }
            }

            // Covers both the blanked missing/NaN case and any empty text produced above.
            if (string.IsNullOrEmpty(returnString))
            {
                returnString = GetTranslatedText("ID_NotAvailable");
            }

            return returnString;
        }

        /// <summary>
        /// Values at or above maxLimit are capped in the text: with maxLimit 100 a value of 120
        /// gives the greater-or-equal sign, "100" and the unit text, while 80 is formatted
        /// normally. A missing value gives the not-available text.
        /// </summary>
        public string FormatValueUpToMaxLimit(double? value, int maxLimit, UnitGroupId? unitGroup)
        {
            string returnString;
            if (value.HasValue is false)
            {
                returnString = GetTranslatedText("ID_NotAvailable");
            }
            else
            {
                string unitText = string.Empty;
                // Without a unit group the capped text has no unit, and the normal path uses the
                // default UnitGroupId.
                if (unitGroup != null)
                {
                    unitText = GetTranslatedText(UnitGlobalization.GetDefaultUnit4GuiText(unitGroup.Value));
                }

                if (value.Value.IsGreaterOrEqual(maxLimit) is false)
                {
                    returnString = FormatValueUnit(new NumericOutputValue(value, unitGroup.GetValueOrDefault()));
                }
                else
                {
                    returnString = $"\u2265 {maxLimit} {unitText}";
                }
            }

            return returnString;
        }

        public string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit, CultureInfo culture, bool showUnitText = false, double? thresholdValue = null)
        {
            return FormatValueUnit(value, significance, sourceUnit, targetUnit, showUnitText, thresholdValue);
        }
        
        /// <summary>
        /// The value is given in sourceUnit and converted to targetUnit before formatting; the unit
        /// text is appended only when showUnitText is true.
        /// </summary>
        public string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit, bool showUnitText = false, double? thresholdValue = null)
        {
            if (!value.HasValue)
            {
                return GetTranslatedText("ID_NotAvailable");
            }

            // An undefined target unit falls back to the source unit, so the conversion leaves the
            // value unchanged.
            if (sourceUnit != targetUnit && targetUnit == UnitId.Undefined)
            {
                targetUnit = sourceUnit;
            }

            double convertValue = UnitConverter.Convert(value.Value, sourceUnit, targetUnit);

            // Zero significance means "use the default" of 3 significant digits.
            if (significance == byte.MinValue)
            {
                significance = 3;
            }

            SZDouble szDoubleValue = new(convertValue, significance);

            // Passing UnitGroupId.Undefined keeps the inner formatter from adding a unit of its
            // own; the unit text, if any, is added below from targetUnit.
            string valueString = FormatValueUnit(new NumericOutputValue(szDoubleValue, UnitGroupId.Undefined), thresholdValue);

            return (showUnitText == false) ? valueString ?? string.Empty : valueString + " " + GetTranslatedText(UnitGlobalization.GetUnitText(targetUnit));
        }

        public string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit, CultureInfo culture, bool showUnitText = false, double? thresholdValue = null)
        {
            return FormatValueUnit(value, significance, groupId, targetUnit, showUnitText, thresholdValue);
        }

        /// <summary>
        /// Format a value+unit string using graduated Sizer unit for a physical quantity.
        /// </summary>
        /// <param name="value">The value to be displayed</param>
        /// <param name="significance">Significance for the value, apply zero for the default value</param>
        /// <param name="groupId">The physical quantity the value belongs to</param>
        /// <param name="targetUnit">Target unit the value should be displayed in</param>
        /// <param name="showUnitText">Flag indicating if the unit should be displayed as text attached to the value or not attahced to the value string.</param>
        /// <param name="thresholdValue">Threshold value for this method. below this treshold values are represented as "<{thresholdValue} {unit}"</param>
        /// <returns>A formated string as it should be displayed</returns>
        public string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit, bool showUnitText = false, double? thresholdValue = null)
        {
            // The value is assumed to be in the group's default UI unit, which becomes the source
            // unit of the conversion.
            UnitId sourceUnit = UnitGroupInfo.GetDefaultUnit4Ui(groupId);
            return FormatValueUnit(value, significance, sourceUnit, targetUnit, showUnitText, thresholdValue);
        }

        public (string Value, string Unit) FormatInputValueAndUnit(NumericInputValue inputValue, CultureInfo culture)
        {
            return FormatInputValueAndUnit(inputValue);
        }

        public (string Value, string Unit) FormatInputValueAndUnit(NumericInputValue inputValue)
        {
            // A null input gives two empty strings instead of the not-available text.
            if (inputValue == null)
            {
                return (string.Empty, string.Empty);
            }

            // The unit text is taken from the user's unit, so it is returned even when the value
            // is missing.
            string unitString = GetTranslatedText(UnitGlobalization.GetUnitText(inputValue.UserUnitId));

            if (!inputValue.DomainValue.HasValue)
            {
                return (string.Empty, unitString);
            }

            // The stored domain value is in the group's default technical unit and is converted
            // into the user's unit for display.
            UnitId targetUnitId = UnitGroupInfoFactory.MakeUnitGroupInfo().GetDefaultUnit4Tech(inputValue.UnitGroupId);
            
            UnitId sourceUnitId = inputValue.UserUnitId;
            // An undefined user unit falls back to the technical unit, so no conversion happens.
            if (targetUnitId != sourceUnitId && sourceUnitId == UnitId.Undefined)
            {
                sourceUnitId = targetUnitId;
            }

            double doubleVal = UnitConverter.Convert(inputValue.DomainValue.Value.Value, targetUnitId, sourceUnitId);
            // Uses the value's own significant digits, falling back to 3 when they are zero.
            byte significance = inputValue.DomainValue.Value.SigDigits;

            if (significance == byte.MinValue)
            {
                significance = 3;
            }

            string formattedString = FormatValueUnit(new NumericOutputValue(new SZDouble(doubleVal, significance), UnitGroupId.Undefined));

            return (formattedString, unitString);
        }

        public (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, CultureInfo culture)
        {
            return FormatValueAndUnit(value, unitGroupId);
        }

        /// <summary>
        /// The value is assumed to be in the group's default technical unit; it is shown in the
        /// unit that the unit globalization picks as best for this single value, with 3 significant
        /// digits.
        /// </summary>
        public (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId)
        {
            UnitId targetUnitId = UnitGroupInfoFactory.MakeUnitGroupInfo().GetDefaultUnit4Tech(unitGroupId);

            string unit = GetTranslatedText(UnitGlobalization.GetUnitText(targetUnitId));

            if (!value.HasValue)
            {
                // Without a value, the default technical unit's text is still returned next to the
                // not-available text.
                return (GetTranslatedText("ID_NotAvailable"), unit);
            }

            // sizer graduated unit
            UnitId optimalUnitId = UnitGlobalization.GetOptimalUnitForOneValue(value.Value, unitGroupId);

            // If no best unit can be found, the default technical unit is kept and the conversion
            // leaves the value unchanged.
            if (targetUnitId != optimalUnitId
                && optimalUnitId == UnitId.Undefined)
            {
                optimalUnitId = targetUnitId;
            }

            unit = GetTranslatedText(UnitGlobalization.GetUnitText(optimalUnitId));

            double valueToConvert = UnitConverter.Convert(value.Value, targetUnitId, optimalUnitId);

            byte sigDigits = 3;

            return (FormatValueUnit(new NumericOutputValue(new SZDouble(valueToConvert, sigDigits), UnitGroupId.Undefined)), unit);
        }

        public (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, UnitId fixTargetUnit, CultureInfo culture)
        {
            return FormatValueAndUnit(value, unitGroupId, fixTargetUnit);
        }

        /// <summary>
        /// Like the overload above, but always converts from the group's default technical unit
        /// into the given fixed unit, without choosing a best unit.
        /// </summary>
        public (string Value, string Unit) FormatValueAndUnit(double? value, UnitGroupId unitGroupId, UnitId fixTargetUnit)
        {
            string unit = GetTranslatedText(UnitGlobalization.GetUnitText(fixTargetUnit));

            if (!value.HasValue)
            {
                return (GetTranslatedText("ID_NotAvailable"), unit);
            }

            UnitId targetUnitId = UnitGroupInfoFactory.MakeUnitGroupInfo().GetDefaultUnit4Tech(unitGroupId);

            double valueToConvert = UnitConverter.Convert(value.Value, targetUnitId, fixTargetUnit);

            byte sigDigits = 3;

            return (FormatValueUnit(new NumericOutputValue(new SZDouble(valueToConvert, sigDigits), UnitGroupId.Undefined)), unit);
        }

        #region GetIcon

        /// <summary>
        /// Always returns a new Image. A null status shows the calculation-error icon, Inconclusive
        /// and Unknown share the unknown icon, and a value not listed here leaves the Source null.
        /// </summary>
        public Image GetIcon(CalculationResultType? status)
        {
            ImageSource imageSource = null;

            if (status != null)
            {
                switch (status)
                {
                    case CalculationResultType.Ok:
                        imageSource = new BitmapImage(ImageProvider.StatusOk20Uri);
                        break;
                    case CalculationResultType.Info:
                        imageSource = new BitmapImage(ImageProvider.StatusInfo20Uri);
                        break;
                    case CalculationResultType.Warning:
                        imageSource = new BitmapImage(ImageProvider.StatusWarning20Uri);
                        break;
                    case CalculationResultType.Error:
                        imageSource = new BitmapImage(ImageProvider.StatusError20Uri);
                        break;
                    case CalculationResultType.CalculationError:
                        imageSource = new BitmapImage(ImageProvider.StatusErrorCalculationUri);
                        break;
                    case CalculationResultType.Inconclusive:
                        imageSource = new BitmapImage(ImageProvider.StatusUnknown20Uri);
                        break;
                    case CalculationResultType.Unknown:
                        imageSource = new BitmapImage(ImageProvider.StatusUnknown20Uri);
                        break;
                    default:
                        break;
                };
            }
            else
            {
                imageSource = new BitmapImage(ImageProvider.StatusErrorCalculationUri);
            }

            Image image = new()
            {
                Source = imageSource
            };

            return image;
        }

        #endregion GetIcon

        /// <summary>
        /// The picture is looked up by id through the globalization context; when the context is
        /// null the image has no Source.
        /// </summary>
        public Image GetImage(string imageId)
        {
            BitmapSource source = null;
            source = _globalizationContext?.GetTranslatedPicture(imageId);
            
            Image image = new()
            {
                Source = source
            };

            return image;
        }

        #region ValidResult2CalcResType

        /// <summary>
        /// Only Ok, Warning and Error have a direct match; Unknown and every other value map to
        /// Unknown.
        /// </summary>
        public CalculationResultType ValidResult2CalcResType(ValidationResult result)
        {
            switch (result)
            {
                case ValidationResult.Ok:
                    return CalculationResultType.Ok;

                case ValidationResult.Warning:
                    return CalculationResultType.Warning;

                case ValidationResult.Error:
                    return CalculationResultType.Error;

                case ValidationResult.Unknown:
                default:
                    return CalculationResultType.Unknown;
            }
        }

        #endregion ValidResult2CalcResType

        /// <summary>
        /// Lowercases the whole string with the current culture and then uppercases the first
        /// character, so "hELLO wORLD" becomes "Hello world"; null and empty strings are returned
        /// unchanged.
        /// </summary>
        public string CapitalizeFirstLetterOnly(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            StringBuilder stringBuilder = new(s.ToLower());

            stringBuilder[index: 0] = char.ToUpper(stringBuilder[0]);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// With no status service the status is null, which GetIcon shows as the calculation-error
        /// icon.
        /// </summary>
        public Image FillStateIcon(IReadOnlyDevice device, IStatusCalculationService statusCalculationService)
        {
            CalculationResultType? verificationStatus = statusCalculationService?.GetStatus(device);
            return GetIcon(verificationStatus);
        }

        public string GetSymbolWithUnit(string symbol, UnitId unit, CultureInfo culture)
        {
            return GetSymbolWithUnit(symbol, unit);
        }

        /// <summary>
        /// Both the symbol and the unit text are translation ids; the result has the form "symbol
        /// [unit]".
        /// </summary>
        public string GetSymbolWithUnit(string symbol, UnitId unit)
        {
            return GetTranslatedText(symbol) + " [" + GetTranslatedText(UnitGlobalization.GetUnitText(unit)) + "]";
        }

        #endregion Methods
    }
}
