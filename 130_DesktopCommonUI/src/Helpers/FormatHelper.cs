/*
 * Turns numeric values, units, validation states and picture ids into the translated strings, WPF
 * images and byte arrays used by the UI and printing. Translations and the current culture come
 * from the injected desktop globalization service, unit texts from the unit globalization, and
 * conversions from the unit converter. The FormatValueUnit overloads feed into one another: a unit
 * group resolves to its default UI unit, the value is converted to the target unit, wrapped as a
 * NumericOutputValue and turned into text with threshold and not-available handling. Rendering to
 * bytes is handed to ReportProviderProxy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Icons;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Double = Siemens.Sizer.Significance.Compare.Double;
using ValidationResult = Shared.Common.DomainModel.Commons.Enums.ValidationResult;

namespace Desktop.Common.UI.Helpers
{
    public class FormatHelper : IFormatHelper
    {
        private readonly ISizerDesktopGlobalization _globalizationContext;

        private readonly IUnitGlobalization _unitGlobalization;

        private readonly IUnitConverter _unitConverter;

        private readonly IUnitGroupInfo _unitGroupInfo;

        private readonly ISizerStatusCalculationService _statusCalculationService;

        private readonly ReportProviderProxy _reportProviderProxy;

        /// <summary>
        /// The proxy is created once per helper here and reused by every RenderToByteArray call.
        /// </summary>
        public FormatHelper(IUnitGlobalization unitGlobalization, IUnitConverter unitConverter, IUnitGroupInfo unitGroupInfo,
            ISizerDesktopGlobalization sizerGlobalization, ISizerStatusCalculationService statusCalculationService)
        {
            this._globalizationContext = sizerGlobalization;
            this._unitGlobalization = unitGlobalization;
            this._unitConverter = unitConverter;
            this._unitGroupInfo = unitGroupInfo;
            this._statusCalculationService = statusCalculationService;
            this._reportProviderProxy = new ReportProviderProxy();
        }

        /// <summary>
        /// Read from the globalization service on each access, so a culture change is picked up
        /// without recreating the helper.
        /// </summary>
        public CultureInfo CurrentCulture => this._globalizationContext.GetCurrentCulture();

        public string GetTranslatedText(string id)
        {
            // Returns null when no globalization service was supplied.
            return this._globalizationContext?.GetTranslatedText(id, true);
        }

        public string GetSymbolWithUnit(string symbol, UnitId unit)
        {
            // Puts the translated symbol before the translated unit in square brackets; if they
            // translate to "n" and "rpm", the result is "n [rpm]".
            return $"{this.GetTranslatedText(symbol)} [{this.GetTranslatedText(this._unitGlobalization.GetUnitText(unit))}]";
        }

        public string FormatValueUnit(NumericOutputValue value)
        {
            return this.FormatValueUnit(value, null);
        }

        /// <summary>
        /// Builds "number unit" from the value's own text in the current culture and then overrides
        /// it. A missing or NaN domain value ends as the translated not-available text through the
        /// final empty check. Infinity becomes that text directly. A magnitude below the threshold
        /// but above zero becomes "&lt;threshold unit" when no DomainValueEx is set.
        /// </summary>
        public string FormatValueUnit(NumericOutputValue value, double? thresholdValue)
        {
            CultureInfo currentCulture = this._globalizationContext.GetCurrentCulture();
            var (numberText, unitText) = value.ToString(currentCulture);
            // A unit text of "ID_NotAvailable", or a blank one, means the number is shown without
            // a unit.
            string resolvedUnitText = (unitText.Equals("ID_NotAvailable") || string.IsNullOrWhiteSpace(unitText))
                ? string.Empty
                : this.GetTranslatedText(unitText);
            // Trim drops the trailing space left when the unit text is empty, so "12.5 " becomes
            // "12.5".
            string fullValueString = $"{numberText} {resolvedUnitText}".Trim();

            if (!value.DomainValue.HasValue || double.IsNaN(value.DomainValue.Value.Value))
            {
                fullValueString = string.Empty;
            }
            else if (double.IsInfinity(value.DomainValue.Value.Value))
            {
                fullValueString = this.GetTranslatedText("ID_NotAvailable");
            }
            else if (!value.DomainValueEx.HasValue)
            {
                // A null threshold becomes NaN rather than a number.
                var threshold = new SZDouble(thresholdValue ?? double.NaN);

                if (Double.IsLower(Math.Abs(value.DomainValue.Value.Value), threshold))
                {
                    // Exact zero keeps its normal text: 0.0004 with a threshold of 0.001 is
                    // replaced by the below-threshold text, while 0 is not.
                    if (Double.IsGreater(Math.Abs(value.DomainValue.Value.Value), 0D))
                    {
                        // The unit shown after the threshold is the translated default GUI unit of
                        // the value's unit group, not the unit in numberText. A FallbackText on
                        // the value takes precedence over the whole composed string.
                        resolvedUnitText = this.GetTranslatedText(this._unitGlobalization.GetDefaultUnit4GuiText(value.UnitGroupId));
                        fullValueString = value.FallbackText ?? $"<{threshold} {resolvedUnitText}".Trim();
                    }
                }
            }

            // Ensures a non-empty result, which is how NaN and missing values end up as not
            // available.
            if (string.IsNullOrEmpty(fullValueString))
            {
                fullValueString = this.GetTranslatedText("ID_NotAvailable");
            }

            return fullValueString;
        }

        public string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit)
        {
            return this.FormatValueUnit(value, significance, sourceUnit, targetUnit, false, null);
        }

        public string FormatValueUnit(double? value, byte significance, UnitId sourceUnit, UnitId targetUnit, bool showUnitText, double? thresholdValue)
        {
            if (!value.HasValue)
            {
                return this.GetTranslatedText("ID_NotAvailable");
            }

            // A target of UNITID_NONE means keep the source unit; for example, a source of metres
            // with target NONE leaves the value in metres.
            if (sourceUnit != targetUnit && targetUnit == UnitId.UNITID_NONE)
            {
                targetUnit = sourceUnit;
            }

            double convertedValue = this._unitConverter.Convert(value.Value, sourceUnit, targetUnit);

            // Zero significance is treated as three, so callers passing the byte default still
            // build the SZDouble with significance 3.
            if (significance == 0)
            {
                significance = 3;
            }

            // The converted value goes through the NumericOutputValue overload with no unit group,
            // so threshold and not-available handling apply in the same way.
            string valueString = this.FormatValueUnit(new NumericOutputValue(new SZDouble(convertedValue, significance), UnitGroupId.NONE, null), thresholdValue);
            // With showUnitText, the translated target unit is appended after the formatted value;
            // otherwise the value text is returned alone.
            string fullValueString = showUnitText ? $"{valueString} {this.GetTranslatedText(this._unitGlobalization.GetUnitText(targetUnit))}" : valueString ?? string.Empty;

            return fullValueString;
        }

        public string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit)
        {
            // The group's default UI unit becomes the source unit, and the rest follows the UnitId
            // overload.
            UnitId sourceUnit = this._unitGroupInfo.GetDefaultUnit4Ui(groupId);
            return this.FormatValueUnit(value, significance, sourceUnit, targetUnit);
        }

        public string FormatValueUnit(double? value, byte significance, UnitGroupId groupId, UnitId targetUnit, bool showUnitText, double? thresholdValue)
        {
            UnitId sourceUnit = this._unitGroupInfo.GetDefaultUnit4Ui(groupId);
            return this.FormatValueUnit(value, significance, sourceUnit, targetUnit, showUnitText, thresholdValue);
        }

        public string FormatThresholdValueUnit(double threshold, UnitId unitId)
        {
            return this.FormatThresholdValueUnit(threshold, unitId, null);
        }

        public string FormatThresholdValueUnit(double threshold, UnitId unitId, string fixedUnit)
        {
            // "0.######" writes at most six decimals with the culture's separator, so 0.00012345
            // becomes "<0.000123" followed by the unit; a fixedUnit replaces the translated unit
            // text.
            return String.Format(this._globalizationContext.GetCurrentCulture(), "<{0:0.######} {1}", threshold, fixedUnit ?? this.GetTranslatedText(this._unitGlobalization.GetUnitText(unitId)));
        }

        public Image GetIcon(ValidationResult validationResult)
        {
            // The validation result is first mapped to a calculation result type by
            // ValidResult2CalcResType.
            return this.GetIcon(this.ValidResult2CalcResType(validationResult));
        }

        public Image GetIcon(CalculationResultType? status)
        {
            ImageSource imageSource;
            // A null status, CalculationError and any unknown status all show the calculation-error
            // icon; Inconclusive and Unknown share the unknown icon.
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
                        imageSource = new BitmapImage(ImageProvider.StatusErrorCalculationUri);
                        break;
                }
            }
            else
            {
                imageSource = new BitmapImage(ImageProvider.StatusErrorCalculationUri);
            }

            // A new Image element is created on each call, since a WPF element can have only one
            // parent.
            return new Image() { Source = imageSource };
        }

        public Image GetImage(string imageId)
        {
            // Null-conditional: without a globalization service, the Image gets no source.
            var src = this._globalizationContext?.GetTranslatedPicture(imageId);
            return new Image() { Source = src };
        }

        public byte[] GetImageToBytes(string imageId)
        {
            var src = this._globalizationContext?.GetTranslatedPicture(imageId);
            // Encodes the translated picture as a single-frame PNG into memory and returns the
            // bytes.
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(src));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                return ms.ToArray();
            }
        }

        public Image FillStateIcon(IReadOnlyDevice device)
        {
            // The status service decides the device's state, and the icon mapping is the same as
            // for any other status.
            var statusId = this._statusCalculationService.GetStatus(device);
            return this.GetIcon(statusId);
        }

        public CalculationResultType ValidResult2CalcResType(ValidationResult result)
        {
            switch (result)
            {
                // Uninitialized, Unknown and any unlisted value all map to Unknown, while
                // Irrelevant maps to Inconclusive.
                case ValidationResult.__Uninitialized__:
                    return CalculationResultType.Unknown;
                case ValidationResult.Unknown:
                    return CalculationResultType.Unknown;
                case ValidationResult.Ok:
                    return CalculationResultType.Ok;
                case ValidationResult.Warning:
                    return CalculationResultType.Warning;
                case ValidationResult.Error:
                    return CalculationResultType.Error;
                case ValidationResult.Irrelevant:
                    return CalculationResultType.Inconclusive;
                default:
                    return CalculationResultType.Unknown;
            }
        }

        public string CapitalizeFirstLetterOnly(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                // Lowercases the whole string invariantly and then uppercases only the first
                // character, so "hELLO wORLD" becomes "Hello world"; null or empty input is
                // returned unchanged.
                var sb = new StringBuilder(s.ToLower(CultureInfo.InvariantCulture));
                sb[0] = char.ToUpper(sb[0]);
                return sb.ToString();
            }
            return s;
        }

        public byte[] RenderToByteArray(Func<object> contentFunc, double resolution = 96d)
        {
            return this._reportProviderProxy.RenderToByteArrayWrapper(contentFunc, resolution);
        }

        /// <inheritdoc />
        public string DateTimeToString(DateTime dateTime)
        {
            // Passing only the culture's DateTimeFormat gives that culture's general date and time
            // pattern.
            return dateTime.ToString(this._globalizationContext.GetCurrentCulture().DateTimeFormat);
        }

        /// <inheritdoc />
        public string GetUnitText(UnitId unit)
        {
            return this.GetTranslatedText(this._unitGlobalization.GetUnitText(unit));
        }
    }

    /// <summary>
    /// Proxy class for the plugin OverrideProvider to use the RenderToByteArray method which is usable only by plugins
    /// </summary>
    internal sealed class ReportProviderProxy : OverrideProvider
    {
        /// <inheritdoc/>
        public override BuiltInReportProvider Provider { get; }

        /// <summary>
        /// The proxy only renders content for this helper and prints no project item itself.
        /// </summary>
        public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources) => false;

        /// <inheritdoc/>
        public override Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, CancellationToken token)
            => Task.FromResult(Enumerable.Empty<IReportResult>());

        /// <summary>
        /// Public wrapper that lets FormatHelper, which does not derive from OverrideProvider,
        /// reach the inherited RenderToByteArray with the same arguments.
        /// </summary>
        public byte[] RenderToByteArrayWrapper(Func<object> contentFunc, double resolution = 96.0)
        {
            return this.RenderToByteArray(contentFunc, resolution);
        }
    }
}
