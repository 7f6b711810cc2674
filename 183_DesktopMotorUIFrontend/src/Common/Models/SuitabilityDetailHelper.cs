using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Windows.Media;

using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Helpers;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Motor.UI.Frontend.Common.Models
{
    public class SuitabilityDetailHelper
    {
        private readonly ISizerGlobalization _sizerGlobalization;

        /// <summary>
        /// Created once per helper instance and shared by every overload that converts units.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        public SuitabilityDetailHelper(ISizerGlobalization sizerGlobalization)
        {
            _sizerGlobalization = sizerGlobalization;
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, double? value, double? valueLimit, UnitGroupId valueUnit, 
            ValidationResult? validationResult = null, bool? showDetails = null, bool? isPending = null, string tooltip = null)
        {
            // A pending row, or one with neither a value nor a limit, becomes a not-available row:
            // empty value and limit, the key passed as the unit text and an Unknown result, so it
            // gets no icon.
            if (isPending.HasValue && isPending.Value || (!value.HasValue && !valueLimit.HasValue))
            {
                var suitabilityDetail = GetDetailModel(detailName, String.Empty, string.Empty, "ID_NotAvailable", ValidationResult.Unknown, showDetails, isPending);
                suitabilityDetail.InfoTooltip = tooltip;
                return suitabilityDetail;
            }

            var values = UnitGlobalization.ConvertValuesToOptimalUnit(
                value.HasValue ? new SZDouble(value.Value) : new SZDouble(0),
                valueLimit.HasValue ? new SZDouble(valueLimit.Value) : new SZDouble(0),
                valueUnit);

            var suitabilityValue = values.Item1;
            var valueLimitValue = values.Item2;
            var unitText = values.Item3;

            if (!valueLimit.HasValue)
                valueLimitValue = string.Empty;
            if (!value.HasValue)
                suitabilityValue = string.Empty;

            ValidationResult result = ValidationResult.Ok;
            // Without an explicit result, a limit acts as an upper bound; a null value counts as 0
            // here, so value null with limit 5 gives Ok.
            if (!validationResult.HasValue && valueLimit.HasValue)
            {
                result = Compare.Double.IsLowerOrEqual(value.GetValueOrDefault(), valueLimit.Value) ? ValidationResult.Ok : ValidationResult.Error;
            }
            else if (!validationResult.HasValue && !valueLimit.HasValue)
            {
                result = Compare.Double.IsGreaterOrEqual(value.Value, valueLimit.GetValueOrDefault()) ? ValidationResult.Ok : ValidationResult.Error;
            }
            else
            {
                result = validationResult.Value;
            }

            var detail = GetDetailModel(detailName, suitabilityValue, valueLimitValue, unitText, result, showDetails, isPending);
            detail.InfoTooltip = tooltip;
            return detail;
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, UnitGroupId valueUnit, double? valueOne, ValidationResult okValueOne, double? valueTwo, ValidationResult okValueTwo,
            double? valueLimit, bool? showDetails = null, bool? isPending = null)
        {
            if (isPending.HasValue && isPending.Value || (!valueOne.HasValue || !valueLimit.HasValue))
            {
                return GetDetailModel(detailName, String.Empty, string.Empty, "ID_NotAvailable", ValidationResult.Unknown, showDetails, isPending);
            }

            // The helper's returned actual value, limit, unit and result are used exactly as
            // given.
            var examine = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(valueOne, okValueOne, valueTwo, okValueTwo, valueLimit, valueUnit);
            var suitabilityValue = examine.ActualValue;
            var valueLimitValue = examine.LimitValue;
            var unitText = examine.Unit;
            var result = examine.Result;

            // An Error result forces the details flag to true, overriding the caller's value.
            return GetDetailModel(detailName, suitabilityValue, valueLimitValue, unitText, result, result == ValidationResult.Error ? true : showDetails, isPending);
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, double? value, double? valueLimitMin, double? valueLimitMax, UnitGroupId valueUnit,
            ValidationResult? validationResult = null, bool? showDetails = null, bool? isPending = null)
        {
            if (isPending.HasValue && isPending.Value || (!value.HasValue || !valueLimitMin.HasValue))
            {
                return GetDetailModel(detailName, String.Empty, string.Empty, "ID_NotAvailable", ValidationResult.Unknown, showDetails, true);
            }

            // Only the value and the minimum limit are converted here; this call supplies the unit
            // text for the row.
            var values = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(value.Value),
                new SZDouble(valueLimitMin.Value), valueUnit);
            var suitabilityValue = values.Item1;
            var valueLimitMinValue = values.Item2;
            var unitText = values.Item3;

            // A second conversion supplies the maximum's string, and only its second item is kept.
            // A missing maximum converts as 0.
            var valueLimitMaxValue = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(value.Value),
                valueLimitMax.HasValue ? new SZDouble(valueLimitMax.Value) : new SZDouble(0), valueUnit).Item2;

            ValidationResult result;
            if (!validationResult.HasValue)
            {
                // Only the upper bound is checked, and the minimum takes no part in the result. A
                // missing maximum becomes double.MaxValue, so the check always gives Ok.
                result = Compare.Double.IsLowerOrEqual(value.Value, valueLimitMax ?? double.MaxValue) ? ValidationResult.Ok : ValidationResult.Error;
            }
            else
            {
                result = validationResult.Value;
            }
            // The limit column shows both bounds joined by a hyphen, e.g. "10-20".
            return GetDetailModel(detailName, suitabilityValue, valueLimitMinValue + "-" + valueLimitMaxValue, unitText, result, showDetails, isPending);
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, ValidationResult validationResult, bool? showDetails = null, bool? isPending = null)
        {
            // Produces a row that shows only a name and a result icon, with empty value, limit and
            // unit.
            return GetDetailModel(detailName, String.Empty, String.Empty, String.Empty, validationResult, showDetails, isPending);
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, string suitabilityValue, string valueLimit, string valueUnit, ValidationResult validationResult, 
            bool? showDetails = null, bool? isPending = null)
        {
            // Unknown maps to no image, while every other result asks the image provider for its
            // icon.
            ImageSource resultImage = (validationResult == ValidationResult.Unknown) ? null : new ImageProvider(_sizerGlobalization).GetDimensioningIcon4Result(validationResult);
            // When the caller gives no flag, this flag is true for any result other than Ok or
            // Irrelevant. A value passed by the caller is used unchanged.
            bool hideDetails = showDetails.HasValue ? showDetails.Value : validationResult != ValidationResult.Ok && validationResult != ValidationResult.Irrelevant;
            bool isValidationPending = false;
            if (isPending.HasValue)
            {
                isValidationPending = isPending.Value;
            }

            return new SuitabilityDetailModel(detailName, suitabilityValue, valueLimit, valueUnit, resultImage, isValidationPending, hideDetails);
        }

        public SuitabilityDetailModel GetDetailModel(string detailName, string suitabilityValue, string valueLimit, string valueUnit, string suffix, string subscript, ValidationResult validationResult, 
            bool? showDetails = null, bool? isPending = null, string toolTip = null)
        {
            ImageSource resultImage = new ImageProvider(_sizerGlobalization).GetDimensioningIcon4Result(validationResult);
            bool hideDetails = showDetails.HasValue ? showDetails.Value : validationResult != ValidationResult.Ok && validationResult != ValidationResult.Irrelevant;
            bool isValidationPending = false;
            if (isPending.HasValue)
            {
                isValidationPending = isPending.Value;
            }

            return new SuitabilityDetailModel(detailName, subscript, suffix, suitabilityValue, valueLimit, valueUnit, resultImage, isValidationPending, hideDetails, toolTip);   
        }

        public SuitabilityDetailModel GetDetailModel(string meanBrakingPowerText, string meanBrakingPowerSubscript, string meanBrakingPowerSuffix, double meanBrakingPower, double validationResult, UnitGroupId okValueTwo, ValidationResult okMeanBrakingPower,
            bool showDetailsWithCustomSelectionOrRegenerative, bool isPending, string toolTip = null)
        {
            SuitabilityDetailModel suitabilityDetail = GetDetailModel(meanBrakingPowerText, meanBrakingPower, validationResult, okValueTwo, okMeanBrakingPower, showDetailsWithCustomSelectionOrRegenerative, isPending, toolTip);
            suitabilityDetail.SuitabilitySubscript = meanBrakingPowerSubscript;
            suitabilityDetail.SuitabilityNameSuffix = meanBrakingPowerSuffix;
            return suitabilityDetail;
        }

    }
}
