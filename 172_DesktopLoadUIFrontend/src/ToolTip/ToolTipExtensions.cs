/*
 * Fills a pinnable double's Description with tooltip text: either a plain translated resource, or
 * a limits sentence built from the property's bounds. The limits path translates the property
 * name, the target unit and a template, then converts min and max from the source unit to the
 * target unit and formats them. When a validation range is tighter than the property's own bounds,
 * the validation bound wins and the error template is used. That bound is also rounded to the
 * validation value's significant digits. ToolTipInfo carries the units and the name resource for
 * each field.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using System;
using System.Globalization;

namespace Desktop.Load.UI.Frontend.ToolTip
{
	public static class ToolTipExtensions
	{
		/// <summary>
		/// Static readonly, so each converter is created once for the type and shared by every
		/// call.
		/// </summary>
		private static readonly IUnitConverter UnitConverter = UnitConverterFactory.MakeUnitConverter();
		private static readonly IUnitGlobalization UnitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Unlike the overload below, a null globalization makes the null-conditional call yield
        /// null, so Description becomes null.
        /// </summary>
        public static void BuildToolTip(this NullablePinnableDouble property, ISizerGlobalization sizerGlobalization, CultureInfo currentCulture, string resourceId)
        {
			property.Description = sizerGlobalization?.GetTranslatedText(resourceId, currentCulture, returnIdIfNotFound: false);
        }

		public static void BuildToolTip(this NullablePinnableDouble property, ISizerGlobalization sizerGlobalization, CultureInfo currentCulture, ToolTipInfo info)
		{
			if (info == null)
			{
				property.Description = string.Empty;
				return;
			}

			var sourceUnit = info.SourceUnit;
			var targetUnit = info.TargetUnit;

			var propertyName = sizerGlobalization.GetTranslatedText(info.PropertyText, currentCulture, returnIdIfNotFound: false);
			var hasValidationRange = !property.ValidationProperty.IsEmpty;
			var targetUnitText = sizerGlobalization.GetTranslatedText(UnitGlobalization.GetUnitText(targetUnit), currentCulture, returnIdIfNotFound: false);
            string templateKey = sizerGlobalization.GetTranslatedText("ID_MotionProfile_FieldLimitsTemplate", currentCulture, returnIdIfNotFound: false);

            // Stays empty when a validation range exists but either own bound is missing, so
            // Description ends up empty in that case.
            string tooltipText = string.Empty;

            if (hasValidationRange)
            {
                if (property.MinValue.HasValue && property.MaxValue.HasValue)
                {
                    // Example: own bounds 0..100 and validation 10..100 give true here and false
                    // on the next line, so the error template is chosen and 10 is shown, rounded.
                    var validationMinExceedsProperty = Siemens.Sizer.Significance.Compare.Double.IsGreater(property.ValidationProperty.MinValue, property.MinValue.Value);
                    var validationMaxExceedsProperty = Siemens.Sizer.Significance.Compare.Double.IsLower(property.ValidationProperty.MaxValue, property.MaxValue.Value);
                    if (validationMinExceedsProperty || validationMaxExceedsProperty)
                    {
                        templateKey = sizerGlobalization.GetTranslatedText("ID_MotionProfile_ValidationErrorTemplate", currentCulture, returnIdIfNotFound: false);
                    }

                    double minValue = validationMinExceedsProperty ? property.ValidationProperty.MinValue : property.MinValue.Value;
                    double maxValue = validationMaxExceedsProperty ? property.ValidationProperty.MaxValue : property.MaxValue.Value;
                    // Target unit None means no unit change: the value is converted to its own
                    // source unit.
                    double targetMinValue = UnitConverter.Convert(minValue, sourceUnit, targetUnit == UnitId.None ? sourceUnit : targetUnit);
                    double targetMaxValue = UnitConverter.Convert(maxValue, sourceUnit, targetUnit == UnitId.None ? sourceUnit : targetUnit);

                    // Digits come from the validation bounds, so only a bound taken from
                    // validation is rounded; own bounds are shown as converted.
                    byte roundDigitsMin = ((SZDouble)property.ValidationProperty.MinValue).SigDigits;
                    byte roundDigitsMax = ((SZDouble)property.ValidationProperty.MaxValue).SigDigits;
                    double roundedTargetMinValue = validationMinExceedsProperty ? RoundToSpecificSignificance(targetMinValue, roundDigitsMin) : targetMinValue;
                    double roundedTargetMaxValue = validationMaxExceedsProperty ? RoundToSpecificSignificance(targetMaxValue, roundDigitsMax) : targetMaxValue;

                    // If the chosen min exceeds the chosen max, the range is reported as invalid
                    // instead of being formatted; arguments 0 to 3 are name, min, max and unit
                    // text, formatted with invariant culture.
                    tooltipText = Siemens.Sizer.Significance.Compare.Double.IsGreater(minValue, maxValue)
                        ? sizerGlobalization.GetTranslatedText("ID_MotionProfileInvalidRange", currentCulture, returnIdIfNotFound: false)
                        : string.Format(CultureInfo.InvariantCulture, templateKey, propertyName, roundedTargetMinValue, roundedTargetMaxValue, targetUnitText);
                }
            }
			else
			{
                // Without a validation range, a missing bound is formatted as the converted value
                // of 0.
                tooltipText = string.Format(CultureInfo.InvariantCulture, templateKey, propertyName, UnitConverter.Convert(property.MinValue.GetValueOrDefault(), sourceUnit, targetUnit == UnitId.None ? sourceUnit : targetUnit), UnitConverter.Convert(property.MaxValue.GetValueOrDefault(), sourceUnit, targetUnit == UnitId.None ? sourceUnit : targetUnit), targetUnitText);
            }

            property.Description = tooltipText;
		}

        private static double RoundToSpecificSignificance(double value, byte significance)
        {
            return Siemens.Sizer.Significance.Significance.RoundToSigDigits(value, significance).Item1;
        }
    }

	public class ToolTipInfo
	{
		public UnitId SourceUnit { get; }
		/// <summary>
		/// Only the target unit is settable, so a unit change can retarget an existing entry while
		/// the source unit and name stay fixed.
		/// </summary>
		public UnitId TargetUnit { get; set; }
		public string PropertyText { get; }

		public ToolTipInfo(UnitId sourceUnit, UnitId targetUnit, string propertyText)
		{
			SourceUnit = sourceUnit;
			TargetUnit = targetUnit;
			PropertyText = propertyText;
		}
	}
}
