using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;

using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;

using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
    /// <summary>
    /// Common base class of all UI main icon view models for converter data. 
    /// Search functions to allow to find a suitable converter and get the search results to be displayed as icon.
    /// </summary>
    public class BaseDetailFactory
    {
        /// <summary>
        /// A value indicating whether any search is currently in progress and therefore the results are pending.
        /// </summary>
        protected bool IsPending { get; }

        /// <summary>
        /// A value indicating whether any error occurred while determining search results and therefore they do not reflect vendor's actual inventory.
        /// </summary>
        protected bool ErrorOccurred { get; }

        /// <summary>
        /// The converter input data and voltage search results.
        /// </summary>
        protected ConverterVoltageData VoltageData { get; }

        /// <summary>
        /// The ambient conditions.
        /// </summary>
        protected AmbientConditions ConverterAmbientConditions { get; }

        /// <summary>
        /// Provides access to globalization features.
        /// </summary>
        protected ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Provides access to unit globalization features.
        /// </summary>
        protected IUnitGlobalization UnitGlobalization => _unitGlobalization;

        /// <summary>
        /// Provides access to icon graphics for circumstances tasks accomplishment status.
        /// </summary>
        protected ImageProvider ImageProvider { get; }

        /// <summary>
        /// Value of utilization before it gets displayed as red color
        /// </summary>
        protected SZDouble UtilizationLimit => new SZDouble(100.0);

        // For possibility to test
        internal int UtilizationOverloadShowValueLimit => 120;

        /// <summary>
        /// Unit conversion and optimal-unit choice all go through this one instance, so every model
        /// built here formats values the same way.
        /// </summary>
        private readonly IUnitGlobalization _unitGlobalization = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDetailFactory"/> class.
        /// </summary>
        /// <param name="isPending">Value indicating whether any search is currently in progress and therefore the results are pending.</param>
        /// <param name="errorOccurred">Value indicating whether any error occurred while determining search results
        ///     and therefore they do not reflect vendor's actual inventory.</param>
        /// <param name="voltageData">The supply voltage chosen and the voltage search results.</param>
        /// <param name="globalization">Provides access to globalization features.</param>
        /// <param name="converterAmbientConditions"> Contains the ambient conditions </param>
        protected internal BaseDetailFactory(bool isPending, bool errorOccurred, ConverterVoltageData voltageData,
            ISizerGlobalization globalization,
            AmbientConditions converterAmbientConditions)
        {
            IsPending = isPending;
            ErrorOccurred = errorOccurred;
            VoltageData = voltageData;
            Globalization = globalization;
            ConverterAmbientConditions = converterAmbientConditions;
            // The image provider is built from the globalization passed in, so icons and tooltips
            // use the same localization.
            ImageProvider = new(Globalization);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted current value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted current</param>
        /// <param name="limit">the dimensioning result</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <param name="deratingFactor">the derating factor</param>
        /// <param name="isAvailable">if the values are available</param>
        /// <returns>Returns the model with the localization text id, adjusted current value and the status icon.</returns>
        public SuitabilityDetailModel GetModelForAdjustedCurrents(string textId, double? actual, double? limit,
            ValidationResult validationResult, bool showDetails, double? deratingFactor, bool isAvailable)
        {
            return GetModelForAdjustedData(
                textId,
                actual,
                limit,
                UnitGroupId.Current,
                UnitId.Amp,
                validationResult,
                showDetails,
                deratingFactor,
                isAvailable);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted current value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted current</param>
        /// <param name="limit">the dimensioning result</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <param name="isDerated">value derated when true</param>
        /// <param name="isAvailable">if the values are available</param>
        /// <returns>Returns the model with the localization text id, adjusted current value and the status icon.</returns>
        public SuitabilityDetailModel GetModelForAdjustedCurrents(string textId, double? actual, double? limit,
            ValidationResult validationResult, bool showDetails, bool isDerated, bool isAvailable)
        {
            return GetModelForAdjustedData(
                textId,
                actual,
                limit,
                UnitGroupId.Current,
                UnitId.Amp,
                validationResult,
                showDetails,
                isDerated,
                isAvailable);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="limit">the dimensioning result</param>
        /// <param name="unitGroupId">the group id for the unit</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <param name="deratingFactor">the derating factor</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        internal SuitabilityDetailModel GetModelForAdjustedData(string textId, double? actual, double? limit,
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId unitGroupId, ValidationResult validationResult,
            bool showDetails, double? deratingFactor)
        {
            // A unit can only be chosen when both values exist; otherwise an empty model is
            // returned, with isAvailable forced to true in the next call.
            if (actual != null && limit != null)
            {
                // One unit suited to both values is chosen so that the actual value and the limit
                // are shown comparably, e.g. 900 A and 1200 A both in A, not one of them in kA.
                var unitId = _unitGlobalization.GetOptimalUnitForValues(actual.Value, limit.Value, unitGroupId);
                return GetModelForAdjustedData(textId, actual, limit, unitGroupId, unitId, validationResult, showDetails, deratingFactor, true);
            }
            return new SuitabilityDetailModel(string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, false, false);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="limit">the dimensioning result</param>
        /// <param name="unitGroupId">the group id for the unit</param>
        /// <param name="unitId">the unit</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <param name="deratingFactor">the derating factor</param>
        /// <param name="isAvailable">if the values are available</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        internal SuitabilityDetailModel GetModelForAdjustedData(string textId, double? actual, double? limit,
            UnitGroupId unitGroupId, UnitId unitId, ValidationResult validationResult,
            bool showDetails, double? deratingFactor, bool isAvailable)
        {
            // Any factor that is not 1.0 within the Significance tolerance counts as derating. A
            // null factor means not derated, and a factor such as 1.0000000001 also reads as not
            // derated.
            var isDerated = deratingFactor.HasValue && !Siemens.Sizer.Significance.Compare.Double.IsEqual(deratingFactor.Value, 1.0);

            return GetModelForAdjustedData(
                textId,
                actual,
                limit,
                unitGroupId,
                unitId,
                validationResult,
                showDetails,
                isDerated,
                isAvailable);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="limit">the dimensioning result</param>
        /// <param name="unitGroupId">the group id for the unit</param>
        /// <param name="unitId">the unit</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <param name="isDerated">value derated when true</param>
        /// <param name="isAvailable">if the values are available</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        protected SuitabilityDetailModel GetModelForAdjustedData(string textId, double? actual, double? limit,
            UnitGroupId unitGroupId, UnitId unitId, ValidationResult validationResult,
            bool showDetails, bool isDerated, bool isAvailable)
        {
            var unitValue = string.Empty;
            if (actual != null)
            {
                var actualValueAndUnit = _unitGlobalization.ConvertValueToUnit(new SZDouble(actual.Value), unitGroupId, unitId);

                unitValue = actualValueAndUnit.Item1;
                string actualUnit = actualValueAndUnit.Item2;
                // When an actual value exists but the limit does not, the converted actual value
                // is still shown, but with the NotAvailable icon and unit text from the fallback
                // below.
                if (limit != null)
                {
                    var ratingValue = _unitGlobalization.ConvertValueToUnit(new SZDouble(limit.Value), unitGroupId, unitId)
                        .Item1;

                    // Overloaded rows cannot be hidden and always show their details, so the user
                    // cannot hide or overlook an overload.
                    bool canHide = validationResult != ValidationResult.Error;
                    bool showDetailsCommandTrigger = validationResult == ValidationResult.Error;

                    return new SuitabilityDetailModel(
                        textId,
                        unitValue,
                        ratingValue,
                        actualUnit,
                        ImageProvider.GetDimensioningIcon4Result(validationResult),
                        IsPending,
                        showDetails || showDetailsCommandTrigger,
                        isDerated)
                    {
                        CanHide = canHide
                    };
                }
            }
            else if (!isAvailable)
            {
                unitValue = Globalization.GetTranslatedText("ID_NotAvailable", Globalization.GetCurrentCulture());
            }

            return new SuitabilityDetailModel(
                textId,
                unitValue,
                string.Empty,
                "ID_NotAvailable",
                ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error),
                IsPending,
                showDetails);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="validationResult">the intenal validation result</param>
        /// <param name="isAvailable">if the values are available</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        public SuitabilityDetailModel GetModelForUtilizationData(string textId, double? actual,
            ValidationResult validationResult, bool isAvailable)
        {
            var unitValue = string.Empty;
            if (actual != null)
            {
                // Utilization is always shown against the fixed limit of 100, so the chosen unit
                // fits both the value and that limit. Unit1 holds the limit text and Unit2 the
                // unit.
                var actualValueUnit = _unitGlobalization.ConvertValuesToOptimalUnit(
                    new SZDouble(actual.Value), UtilizationLimit, UnitGroupId.Part);

                unitValue = actualValueUnit.Item1;
                var unitLimit = actualValueUnit.Item2;
                var unit = actualValueUnit.Item3;

                return new SuitabilityDetailModel(
                    textId,
                    unitValue,
                    unitLimit,
                    unit,
                    ImageProvider.GetDimensioningIcon4Result(validationResult),
                    IsPending,
                    true);
            }
            else if (!isAvailable)
            {
                unitValue = Globalization.GetTranslatedText("ID_NotAvailable", Globalization.GetCurrentCulture());
            }
            return new SuitabilityDetailModel(
                textId,
                unitValue,
                string.Empty,
                "ID_NotAvailable",
                ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error),
                IsPending,
                true);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="validationResult">the internal validation result</param>
        /// <param name="staticTooltip">the tooltip to be shown in addition to the dynamic</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        internal SuitabilityDetailModel GetModelForUtilizationCondition(string textId, double? actual,
            ValidationResult validationResult, string staticTooltip)
        {
            // Without an actual value, only a NotAvailable row is returned, and the static tooltip
            // is not translated or shown.
            if (actual == null)
            {
                return new SuitabilityDetailModel(
                    textId,
                    string.Empty,
                    string.Empty,
                    "ID_NotAvailable",
                    ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error),
                    IsPending,
                    true);
            }

            var actualValueUnit = _unitGlobalization.ConvertValuesToOptimalUnit(
                new SZDouble(actual.Value), UtilizationLimit, UnitGroupId.Part);

            string unitValue = actualValueUnit.Item1;
            string unitLimit = actualValueUnit.Item2;
            string unit = actualValueUnit.Item3;

            return new SuitabilityDetailModel(
                textId,
                unitValue,
                unitLimit,
                unit,
                ImageProvider.GetDimensioningIcon4Result(validationResult),
                Globalization.GetTranslatedText(staticTooltip, Globalization.GetCurrentCulture()),
                IsPending,
                true);
        }

        /// <summary>
        /// Determine the view model based on the dimensioning information only.
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="validationResult">the dimensioning result</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <returns>Returns the model with the localization text id, and the status icon.</returns>
        public SuitabilityDetailModel GetModelForStatusData(string textId, ValidationResult validationResult,
            bool showDetails)
        {
            bool showDetailsCommandTrigger = validationResult == ValidationResult.Error;

            return new SuitabilityDetailModel(
                textId,
                ImageProvider.GetDimensioningIcon4Result(validationResult),
                false,
                showDetails || showDetailsCommandTrigger);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted unit value and the dimensioning result information
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted value</param>
        /// <param name="limit">the maximum allowed value of the devicecan handle</param>
        /// <param name="unitGroup">the group id for the unit</param>
        /// <param name="result">the dimensioning result</param>
        /// <param name="staticTooltip">the tooltip to be shown in addition to the dynamic</param>
        /// <param name="deratingTooltip">the tooltip to be shown in addition to the dynamic that shows the reason for the current value deratingTooltip</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <returns>Returns the model with the localization text id, adjusted unit value and the status icon.</returns>
        internal SuitabilityDetailModel GetModelForAmbientCondition(string textId, int? actual, int limit,
            UnitGroupId unitGroup, ValidationResult result, string staticTooltip, string deratingTooltip,
            bool showDetails)
        {
            if (actual == null)
            {
                return new SuitabilityDetailModel(string.Empty, string.Empty, string.Empty, string.Empty, null, string.Empty, false, false);
            }

            var ambientConditionsValueUnit = UnitGlobalization.ConvertValuesToOptimalUnit(
                new SZDouble(actual.Value), new SZDouble(limit), unitGroup);
            ImageSource validationResultIconsource = ImageProvider.GetDimensioningIcon4Result(result);
            bool showDetailsCommandTrigger = result == ValidationResult.Error;
            // The static tooltip comes first, and the derating tooltip goes on a new line only
            // when text already exists. This avoids a leading blank line.
            var stringBuilder = new StringBuilder(Globalization.GetTranslatedText(staticTooltip, Globalization.GetCurrentCulture()));
            if (!string.IsNullOrEmpty(deratingTooltip))
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.AppendLine();
                }
                stringBuilder.Append(Globalization.GetTranslatedText(deratingTooltip, Globalization.GetCurrentCulture()));
            }
            return new SuitabilityDetailModel(
                textId,
                ambientConditionsValueUnit.Item1,
                ambientConditionsValueUnit.Item2,
                ambientConditionsValueUnit.Item3,
                validationResultIconsource,
                stringBuilder.ToString(),
                IsPending,
                showDetails || showDetailsCommandTrigger);
        }

        /// <summary>
        /// Returns tooltip to be shown, if this the case.
        /// </summary>
        /// <param name="deratingFactors">Contains derating factors e.g. for current and ambient condition</param>
        /// <returns>Returns tooltip, if derating condition meets.</returns>
        protected virtual string GetDeratingTooltip(DeratingFactors deratingFactors)
        {
            // Only temperature-based derating gives a tooltip here; other derating reasons give an
            // empty string.
            if (deratingFactors != null && deratingFactors.Reason.HasFlag(DeratingReason.AmbientCondition))
            {
                return string.Format(
                    Globalization.GetTranslatedText("ID_DeratingIconTooltip", Globalization.GetCurrentCulture()),
                    Globalization.GetTranslatedText("ID_AmbientConditions", Globalization.GetCurrentCulture()));
            }

            return string.Empty;
        }

        /// <summary>
        /// Determine the view model based on the passed max motor speed data data.
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">The adjusted motor speed.</param>
        /// <param name="limit">The maximum motor speed value.</param>
        /// <param name="limitWithoutVpm">The maximum motor speed in case VPM functions are not available.</param>
        /// <param name="validationResult">Data dimensioning result information</param>
        /// <param name="showDetails">the model will has the flag "ShowDetails" when true</param>
        /// <returns>Returns the model with the localization text id, max motor speed, and the status icon.</returns>
        public SuitabilityDetailModel GetModelForMaxMotorSpeedData(string textId, double? actual, double? limit,
            double? limitWithoutVpm, ValidationResult validationResult, bool showDetails)
        {
            var unitGroupId = UnitGroupId.RotationalSpeed;
            string unitValue = string.Empty;
            string ratingValue = string.Empty;
            string unit = string.Empty;

            if (actual != null && limit != null)
            {
                string mspeedConditionValue = string.Empty;
                var speedValueUnit = UnitGlobalization.ConvertValuesToOptimalUnit(
                    new SZDouble(actual.Value), new SZDouble(limit.Value), unitGroupId);

                unitValue = speedValueUnit.Item1;
                ratingValue = speedValueUnit.Item2;
                unit = speedValueUnit.Item3;
                bool showDetailsCommandTrigger = validationResult == ValidationResult.Error;
                bool canHide = validationResult != ValidationResult.Error;

                // The tooltip needs a converted limit text to quote; an empty limit text skips it.
                if (!string.IsNullOrEmpty(ratingValue))
                {
                    // The "without VPM" tooltip is only shown when that limit differs from the
                    // actual limit, and when it is shown it also sets the derated flag on the
                    // model.
                    if (limitWithoutVpm != null && !Siemens.Sizer.Significance.Compare.Double.IsEqual(limit, limitWithoutVpm))
                    {
                        string mSpeedWithoutVpm = _unitGlobalization.ConvertValueToOptimalUnit(new SZDouble(limitWithoutVpm.Value), unitGroupId).Item1;
                        mspeedConditionValue = string.Format(Globalization.GetTranslatedText("ID_DeratedIconTooltip", Globalization.GetCurrentCulture()), mSpeedWithoutVpm, ratingValue, Globalization.GetTranslatedText(unit, Globalization.GetCurrentCulture()));
                    }
                }

                return new SuitabilityDetailModel(
                    textId,
                    unitValue,
                    ratingValue,
                    unit,
                    ImageProvider.GetDimensioningIcon4Result(validationResult),
                    mspeedConditionValue,
                    IsPending,
                    showDetails || showDetailsCommandTrigger,
                    !string.IsNullOrEmpty(mspeedConditionValue))
                {
                    CanHide = canHide
                };
            }
            else if (actual != null)
            {
                var speedValueUnit = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(actual.Value), unitGroupId);

                unitValue = speedValueUnit.Item1;
                ratingValue = speedValueUnit.Item2;
            }

            return new SuitabilityDetailModel(
                textId,
                unitValue,
                string.Empty,
                string.IsNullOrEmpty(ratingValue) ? "ID_NotAvailable" : ratingValue,
                ImageProvider.GetDimensioningIcon4Result(ValidationResult.Error),
                IsPending,
                showDetails);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted output frequency value and the dimensioning result.
        /// Typically this is an output frequency 
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted current</param>
        /// <param name="limit">the maximum value</param>
        /// <param name="notDeratedLimit">the limit without derating</param>
        /// <param name="unitId">output frequency unit(UnitId)</param>
        /// <param name="validationResult">the validation result</param>
        /// <param name="isDerating">Is derating active?</param>
        /// <param name="isDerated">Is the limit derated?</param>
        /// <param name="isMotorSelected">true, if the motor is selected</param>
        /// <returns>Returns the model assosiated with the output frequency</returns>
        /// <remarks>Typically this is an output frequency</remarks>
        public SuitabilityDetailModel GetModelForOutputFrequency(string textId, double? actual, SZDouble? limit, SZDouble? notDeratedLimit, UnitId unitId,
        ValidationResult validationResult, bool isDerating, bool isDerated, bool? isMotorSelected)
        {
            string actualValue;
            string actualUnit;

            string ratedValue = string.Empty;
            string ratedUnit = string.Empty;

            if (actual != null)
            {
                (actualValue, actualUnit) = _unitGlobalization.ConvertValueToUnit(new SZDouble(actual.Value), UnitGroupId.Frequency, unitId);
            }
            else
            {
                // A null actual value reads as "any" when a motor is selected and as not available
                // otherwise. A null isMotorSelected counts as not selected.
                actualValue = Globalization.GetTranslatedText(isMotorSelected != null && (bool)isMotorSelected ? "ID_Any" : "ID_NotAvailable", Globalization.GetCurrentCulture());
                actualUnit = string.Empty;
            }

            if (limit != null)
            {
                (ratedValue, ratedUnit) = _unitGlobalization.ConvertValueToUnit(limit.Value, UnitGroupId.Frequency, unitId);
                // When there is no actual value, the limit's unit is used so that the row still
                // shows a unit next to the limit.
                if (string.IsNullOrWhiteSpace(actualUnit))
                {
                    actualUnit = ratedUnit;
                }
            }

            var tooltip = new StringBuilder();
            // The derated note needs both the limit without derating and a converted limit;
            // without either, only the derating note below can appear.
            if (isDerated && notDeratedLimit != null && !string.IsNullOrEmpty(ratedValue))
            {
                var notDeratedValue = _unitGlobalization.ConvertValueToUnit(notDeratedLimit.Value, UnitGroupId.Frequency, unitId).Item1;
                tooltip.Append(string.Format(Globalization.GetTranslatedText("ID_DeratedIconTooltip", Globalization.GetCurrentCulture()), notDeratedValue, ratedValue, Globalization.GetTranslatedText(ratedUnit, Globalization.GetCurrentCulture())));
            }

            if (isDerating)
            {
                if (tooltip.Length > 0)
                {
                    tooltip.AppendLine();
                }

                tooltip.Append(string.Format(Globalization.GetTranslatedText("ID_DeratingIconTooltip_OutputFrequency", Globalization.GetCurrentCulture()),
                    Globalization.GetTranslatedText("ID_OutputFrequency", Globalization.GetCurrentCulture())));
            }

            return new SuitabilityDetailModel(textId, string.Empty, string.Empty, actualValue, ratedValue, actualUnit, ImageProvider.GetDimensioningIcon4Result(validationResult), IsPending, true, tooltip.ToString(), isDerated);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted frequency value and the dimensioning result.
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the adjusted current</param>
        /// <param name="limit">the maximum value</param>
        /// <param name="unitId">the unit</param>
        /// <param name="validationResult">the validation result</param>
        /// <param name="isMotorSelected">true, if the motor is selected</param>
        /// <param name="hideStatusIcon">true, if the status icon should be hidden</param>
        /// <returns>Returns the model assosiated with the output frequency</returns>
        public SuitabilityDetailModel GetModelForFrequencyData(string textId, double? actual, SZDouble? limit,
            UnitId unitId, ValidationResult validationResult, bool? isMotorSelected = null, bool hideStatusIcon = false)
        {
            string actualValue;
            string actualUnit;

            string ratedValue = string.Empty;
            string ratedUnit = string.Empty;

            if (actual != null)
            {
                (actualValue, actualUnit) = _unitGlobalization.ConvertValueToUnit(new SZDouble(actual.Value), UnitGroupId.Frequency, unitId);
            }
            else
            {
                actualValue = Globalization.GetTranslatedText(isMotorSelected != null && (bool)isMotorSelected ? "ID_Any" : "ID_NotAvailable", Globalization.GetCurrentCulture());
                actualUnit = string.Empty;
            }

            if (limit != null)
            {
                (ratedValue, ratedUnit) = _unitGlobalization.ConvertValueToUnit(limit.Value, UnitGroupId.Frequency, unitId);
                if (string.IsNullOrWhiteSpace(actualUnit))
                {
                    actualUnit = ratedUnit;
                }
            }

            // The icon is hidden only when both the caller asks for it and the result is
            // NotAvailable. Any real result still shows its icon.
            ImageSource iconSource = hideStatusIcon && validationResult == ValidationResult.Error
                ? null
                : ImageProvider.GetDimensioningIcon4Result(validationResult);

            return new SuitabilityDetailModel(textId, string.Empty, string.Empty, actualValue, ratedValue, actualUnit, iconSource, IsPending, true, string.Empty, false);
        }

        /// <summary>
        /// Determine the view model based on the passed frequency value and the dimensioning result.
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">the actual value</param>
        /// <param name="validationResult">the validation result</param>
        /// <param name="hideStatusIcon">true, if the status icon should be hidden</param>
        /// <returns>Returns the model assosiated with the output frequency</returns>
        public SuitabilityDetailModel GetModelForFrequencyData(string textId, string actual, ValidationResult validationResult, bool hideStatusIcon = false)
        {
            var actualValue = string.Empty;
            var actualUnit = string.Empty;

            // A whitespace-only actual value is treated as missing and shown as empty.
            if (!string.IsNullOrWhiteSpace(actual))
            {
                actualValue = actual;
                actualUnit = string.Empty;
            }

            ImageSource iconSource = hideStatusIcon && validationResult == ValidationResult.Error ? null : ImageProvider.GetDimensioningIcon4Result(validationResult);

            return new SuitabilityDetailModel(
                textId,
                actualValue,
                string.Empty,
                actualUnit,
                iconSource,
                IsPending,
                true);
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted pulse frequency value, the dimensioning result information and a list of available pulse frequencies.
        /// </summary>
        /// <param name="pulseFrequencyDouble">the adjusted pulse frequency value</param>
        /// <param name="pulseFrequencyLimits">the dimensioned pulse frequency limit</param>
        /// <param name="pulseFrequencyData">Available pulse frequencies. Both from eval tables and from OPC.</param>
        /// <param name="pulseFrequencyValidation">the validation result for pulse frequency</param>
        /// <param name="isDerating">Is derating active?</param>
        /// <returns>Returns the model with the localization text id and the adjusted pulse frequency value.</returns>
        public SuitabilityDetailModel GetModelForPulseFrequency(double? pulseFrequencyDouble,
            PulseFrequencyRequirements pulseFrequencyLimits, ConverterPulseFrequencyData? pulseFrequencyData,
            ValidationResult pulseFrequencyValidation, bool isDerating)
        {
            var unitId = UnitId.Khz;
            var pulseFrequencyValue = string.Empty;
            var pulseFrequencyUnit = string.Empty;
            var pulseFrequencyLimitRange = string.Empty;
            var pulseFrequencyLimitIsDerated = false;
            var availablePulseFrequenciesString = string.Empty;

            if (pulseFrequencyDouble != null)
            {
                (pulseFrequencyValue, pulseFrequencyUnit) = UnitGlobalization.ConvertValueToUnit(
                    new SZDouble(pulseFrequencyDouble.Value), UnitGroupId.Frequency, unitId);
            }

            // A limit range is only shown when both the minimum and the maximum exist. A minimum
            // alone leaves the range empty, and the GetLimitTooltip branches that test it then do
            // not apply.
            if (pulseFrequencyLimits?.MinPulseFrequency != null)
            {
                if (pulseFrequencyLimits.MaxPulseFrequency != null)
                {
                    string maxValue;
                    (maxValue, pulseFrequencyUnit) = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MaxPulseFrequency.Value, UnitGroupId.Frequency, unitId);
                    var minValue = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MinPulseFrequency.Value, UnitGroupId.Frequency, unitId).Item1;
                    pulseFrequencyLimitRange = $"{minValue}-{maxValue}";
                    // The limit counts as derated only when config or CPU narrowed it; derating by
                    // ambient conditions goes into the tooltip only, through isDerating.
                    pulseFrequencyLimitIsDerated = pulseFrequencyLimits.IsLimitedByConfig || pulseFrequencyLimits.IsLimitedByCpu;
                }
            }

            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GetLimitTooltip(pulseFrequencyLimits, pulseFrequencyLimitRange, pulseFrequencyUnit,
                unitId));
            if (isDerating)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.AppendLine();
                }

                stringBuilder.Append(string.Format(Globalization.GetTranslatedText("ID_DeratingIconTooltip",
                    Globalization.GetCurrentCulture()), Globalization.GetTranslatedText("ID_PulseFrequency", Globalization.GetCurrentCulture())));
            }

            // When there is no data, or the list is empty, availablePulseFrequenciesString stays
            // empty instead of listing nothing.
            if (pulseFrequencyData != null && pulseFrequencyData.AvailablePulseFrequencies.Any())
            {
                // Non-positive entries are dropped before filtering, so placeholder or zero
                // frequencies never appear in the list.
                IEnumerable<int> availablePulseFrequencies = pulseFrequencyData.AvailablePulseFrequencies
                    .Where(x => x > 0).Select(x=>x.Value);

                if (pulseFrequencyLimits?.MinPulseFrequency != null)
                {
                    // Filtering happens in raw units before conversion. Because of this, a value
                    // equal to a limit stays in the list even if rounding would show it
                    // differently.
                    availablePulseFrequencies = availablePulseFrequencies
                        .Where(x => x >= pulseFrequencyLimits.MinPulseFrequency.Value.Value);
                }

                if (pulseFrequencyLimits?.MaxPulseFrequency != null)
                {
                    availablePulseFrequencies = availablePulseFrequencies
                        .Where(x => x <= pulseFrequencyLimits.MaxPulseFrequency.Value.Value);
                }

                // Sorting ascending and joining with '/' gives, for example, available 8, 2 and 4
                // kHz within a 2-8 kHz limit shown as "2/4/8".
                availablePulseFrequencies = availablePulseFrequencies.OrderBy(x => x);

                IEnumerable<string> listOfPulseFrequencyStrings = availablePulseFrequencies.Select(x =>
                    UnitGlobalization.ConvertValueToUnit(new SZDouble(x), UnitGroupId.Frequency, unitId).Item1);

                availablePulseFrequenciesString = string.Join('/', listOfPulseFrequencyStrings);
            }

            return new SuitabilityDetailModel("ID_PulseFrequency", pulseFrequencyValue, pulseFrequencyLimitRange,
                pulseFrequencyUnit, ImageProvider.GetDimensioningIcon4Result(pulseFrequencyValidation), stringBuilder.ToString(),
                IsPending, true, pulseFrequencyLimitIsDerated, availablePulseFrequenciesString);
        }

        /// <summary>
        /// Returns the localised tooltip with tooltip for pulse frequency.    
        /// </summary>
        /// <param name="pulseFrequencyLimits">The lower and upper limit for the pulse frequencies.</param>
        /// <param name="pulseFrequencyLimitRange">Range between lower and upper limit without unit.</param>
        /// <param name="pulseFrequencyUnit">Unit for pulse frequency.</param>
        /// <param name="unitId">Unit type</param>
        /// <returns>The localised tooltip, or an empty string if there is none.</returns>
        private string GetLimitTooltip(PulseFrequencyRequirements pulseFrequencyLimits, string pulseFrequencyLimitRange,
            string pulseFrequencyUnit, UnitId unitId)
        {
            // Only a full "without config" range (both ends) gives a reference range for the
            // tooltip; otherwise no limit tooltip is produced at all.
            if (pulseFrequencyLimits is { MinPulseFrequencyWithoutConfig: not null, MaxPulseFrequencyWithoutConfig: not null })
            {
                // Called whenever the guard passes, so both "without config" ends are present
                // here.
                var rangeWithoutConfig = BuildPulseFreqLimitRangeWithoutConfig(pulseFrequencyLimits, unitId);
                // The branches go by which source narrowed the range: config only, CPU only, both,
                // or neither with only the config and CPU sub-ranges known. Order matters, because
                // the "both" case must not be caught by the single-source branches above it.
                if (!string.IsNullOrEmpty(pulseFrequencyLimitRange) && pulseFrequencyLimits != null && pulseFrequencyLimits.IsLimitedByConfig && !pulseFrequencyLimits.IsLimitedByCpu)
                {
                    return string.Format(Globalization.GetTranslatedText("ID_DeratedIconTooltip", Globalization.GetCurrentCulture()), rangeWithoutConfig, pulseFrequencyLimitRange, Globalization.GetTranslatedText(pulseFrequencyUnit, Globalization.GetCurrentCulture()));
                }
                else if (!string.IsNullOrEmpty(pulseFrequencyLimitRange) && pulseFrequencyLimits != null && !pulseFrequencyLimits.IsLimitedByConfig && pulseFrequencyLimits.IsLimitedByCpu)
                {
                    return string.Format(Globalization.GetTranslatedText("Sizer_ID_DeratedIconTooltip_CPU", Globalization.GetCurrentCulture()), rangeWithoutConfig, pulseFrequencyLimitRange, Globalization.GetTranslatedText(pulseFrequencyUnit, Globalization.GetCurrentCulture()));
                }
                else if ((!string.IsNullOrEmpty(pulseFrequencyLimitRange) && pulseFrequencyLimits != null && pulseFrequencyLimits.IsLimitedByConfig && pulseFrequencyLimits.IsLimitedByCpu)
                    || (pulseFrequencyLimits != null && pulseFrequencyLimits.MinPulseFrequency is null && pulseFrequencyLimits.MaxPulseFrequency is null && pulseFrequencyLimits.MinPulseFrequencyByConfig != null && pulseFrequencyLimits.MaxPulseFrequencyByConfig != null && pulseFrequencyLimits.MaxPulseFrequencyByCpu != null))
                {
                    string rangeByConfig = BuildPulseFreqLimitRangeByConfig(pulseFrequencyLimits, unitId);
                    string rangeByCpu = BuildPulseFreqLimitRangeByCpu(pulseFrequencyLimits, unitId);

                    return string.Format(Globalization.GetTranslatedText("Sizer_ID_DeratedIconTooltip_Full", Globalization.GetCurrentCulture()),  rangeWithoutConfig, rangeByConfig, rangeByCpu, Globalization.GetTranslatedText(pulseFrequencyUnit, Globalization.GetCurrentCulture()));
                }
                else if (pulseFrequencyLimits != null && pulseFrequencyLimits.MinPulseFrequency is null && pulseFrequencyLimits.MaxPulseFrequency is null && pulseFrequencyLimits.MinPulseFrequencyByConfig != null && pulseFrequencyLimits.MaxPulseFrequencyByConfig != null)
                {
                    string rangeByConfig = BuildPulseFreqLimitRangeByConfig(pulseFrequencyLimits, unitId);
                    return string.Format(Globalization.GetTranslatedText("ID_DeratedIconTooltip", Globalization.GetCurrentCulture()), rangeWithoutConfig, rangeByConfig, Globalization.GetTranslatedText(pulseFrequencyUnit, Globalization.GetCurrentCulture()));
                }
                else if (pulseFrequencyLimits != null && pulseFrequencyLimits.MinPulseFrequency is null && pulseFrequencyLimits.MaxPulseFrequency is null && pulseFrequencyLimits.MaxPulseFrequencyByCpu is not null)
                {
                    string rangeByCpu = BuildPulseFreqLimitRangeByCpu(pulseFrequencyLimits, unitId);
                    return string.Format(Globalization.GetTranslatedText("Sizer_ID_DeratedIconTooltip_CPU", Globalization.GetCurrentCulture()), rangeWithoutConfig, rangeByCpu, Globalization.GetTranslatedText(pulseFrequencyUnit, Globalization.GetCurrentCulture()));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a string containing min and max pulse frequency range without config and cpu.
        /// </summary>
        /// <param name="pulseFrequencyLimits">The lower and upper limit for the pulse frequencies.</param>
        /// <param name="unitId">Unit type</param>
        private string BuildPulseFreqLimitRangeWithoutConfig(PulseFrequencyRequirements pulseFrequencyLimits, UnitId unitId)
        {
            var minPulseFrequency = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MinPulseFrequencyWithoutConfig.Value, UnitGroupId.Frequency, unitId).Item1;
            var maxPulseFrequency = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MaxPulseFrequencyWithoutConfig.Value, UnitGroupId.Frequency, unitId).Item1;
            return $"{minPulseFrequency}-{maxPulseFrequency}"; 
        }

        /// <summary>
        /// Builds a string containing min and max pulse frequency range with config.
        /// </summary>
        /// <param name="pulseFrequencyLimits">The lower and upper limit for the pulse frequencies.</param>
        /// <param name="unitId">Unit type</param>
        private string BuildPulseFreqLimitRangeByConfig(PulseFrequencyRequirements pulseFrequencyLimits, UnitId unitId)
        {
            var minPulseFrequency = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MinPulseFrequencyByConfig.Value, UnitGroupId.Frequency, unitId).Item1;
            var maxPulseFrequency = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MaxPulseFrequencyByConfig.Value, UnitGroupId.Frequency, unitId).Item1;
            return $"{minPulseFrequency}-{maxPulseFrequency}";
        }

        /// <summary>
        /// Builds a string containing min and max pulse frequency range with cpu.
        /// </summary>
        /// <param name="pulseFrequencyLimits">The lower and upper limit for the pulse frequencies.</param>
        /// <param name="unitId">Unit type</param>
        private string BuildPulseFreqLimitRangeByCpu(PulseFrequencyRequirements pulseFrequencyLimits, UnitId unitId)
        {
            var maxPulseFrequency = UnitGlobalization.ConvertValueToUnit(pulseFrequencyLimits.MaxPulseFrequencyByCpu.Value, UnitGroupId.Frequency, unitId).Item1;
            // The CPU limit has only a maximum, so it is shown with the same value at both ends,
            // e.g. a 4 kHz maximum reads as "4-4".
            return $"{maxPulseFrequency}-{maxPulseFrequency}";
        }

        /// <summary>
        /// Gets all detail models for the detail fields in the overload details UI.
        /// </summary>
        /// <param name="overloadStatus">The status of the overload test.</param>
        /// <param name="overloadDetails">Details about the overload test.</param>
        /// <returns>Returns details as list of detail models.</returns>
        // Actual formatting and localization happens inside corresponding caller. This as currently we are using different formatting for different
        // side stream extensions. If the controller/UI logic would be used to format and convert the string to the extension, we could move all the code
        // here and keep both methods below internal only.
        internal IList<SuitabilityDetailModel> GetOverloadModels(ValidationResult overloadStatus,
            DimensioningResultsOverload overloadDetails)
        {
            var result = new List<SuitabilityDetailModel>();

            if (overloadDetails is null)
            {
                return result;
            }


            // Do only handover data if also a result is available.
            if (overloadStatus is ValidationResult.Error or ValidationResult.Error)
            {
                return result;
            }

            var textId = "Sizer_ID_OverloadUtilization_Converter";
            // The PT overload case uses its own caption; the utilization row itself is built the
            // same way in both cases.
            if (overloadDetails.IncludesPtOverloadResult)
            {
                textId = "Sizer_ID_OverloadUtilization_Converter_I2t_Pt";
            }

            result.Add(GetModelForFreqConvOverloadUtilizationData(
                textId,
                overloadDetails.OverloadUtilization,
                overloadDetails.OverloadUtilizationErrorLimit,
                overloadStatus));

            if (overloadDetails.AccumulationPerCycle != null)
            {
                var szDouble = new SZDouble((double)overloadDetails.AccumulationPerCycle);
                var loadValueAndUnit = UnitGlobalization.ConvertValueToOptimalUnit(szDouble, UnitGroupId.Part);
                string loadValue = loadValueAndUnit.Item1;
                string loadUnit = loadValueAndUnit.Item2;

                result.Add(new SuitabilityDetailModel(
                    "Sizer_ID_OverloadPerAddLoadCycle",
                    loadValue,
                    string.Empty,
                    loadUnit,
                    null, // does not show an icon
                    IsPending,
                    true));
            }

            if (overloadDetails.CyclesUntilOverload != null)
            {
                var cyclesValue = overloadDetails.CyclesUntilOverload.ToString();
                // This row uses a fixed tooltip, unlike the other overload rows, which have no
                // tooltip.
                var cyclesTooltip = Globalization.GetTranslatedText("Sizer_ID_ToolTip_LoadCyclesUntilOverload_Converter", true);

                result.Add(new SuitabilityDetailModel(
                    "Sizer_ID_LoadCyclesUntilOverload",
                    cyclesValue,
                    string.Empty,
                    string.Empty,
                    null,
                    cyclesTooltip,
                    IsPending,
                    true));
            }

            if (overloadStatus == ValidationResult.Error)
            {
                // A missing TimeUntilOverload is shown as zero time, since this row is only added
                // when the result is Overloaded.
                var timeUntilOverload = new SZDouble(overloadDetails.TimeUntilOverload ?? 0);
                var timeValueAndUnit = UnitGlobalization.ConvertValueToOptimalUnit(timeUntilOverload, UnitGroupId.Time);
                string timeValue = timeValueAndUnit.Item1;
                string timeUnit = timeValueAndUnit.Item2;

                result.Add(new SuitabilityDetailModel(
                    "Sizer_ID_TimeUntilOverload",
                    timeValue,
                    string.Empty,
                    timeUnit,
                    null, // does not show an icon
                    IsPending,
                    true));
            }

            return result;
        }

        /// <summary>
        /// Determine the view model based on the passed adjusted value and the dimensioning results. This fixes a limit value of 100.
        /// </summary>
        /// <param name="textId">The localization text id</param>
        /// <param name="actual">The adjusted value</param>
        /// <param name="limit">A value representing an overload situation</param>
        /// <param name="validationResult">The dimensioning result</param>
        /// <returns>The model with the localization text id, adjusted current value and the status icon.</returns>
        internal SuitabilityDetailModel GetModelForFreqConvOverloadUtilizationData(string textId, double actual, double limit,
            ValidationResult validationResult)
        {
            var unitValue = string.Empty;
            var ratingValue = string.Empty;
            var unit = string.Empty;

            UnitGroupId unitGroupId = UnitGroupId.Part;
            // A zero actual is passed only so that the limit gets an optimal unit, and that unit
            // is then also used for the displayed actual value below.
            var maxLimitValueAndUnit = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(0), new SZDouble(limit), unitGroupId);

            ratingValue = maxLimitValueAndUnit.Item2;
            unit = maxLimitValueAndUnit.Item3;
            // Utilization at or above 120 is shown as "≥ 120" and not as its exact value. For
            // example, 250 is shown as "≥ 120" while 119.5 is converted normally.
            if (actual >= UtilizationOverloadShowValueLimit)
            {
                unitValue = $"≥ {UtilizationOverloadShowValueLimit}";
            }
            else
            {
                // Converting against the fixed limit of 100 picks the unit. This unit may differ
                // from the one chosen for the limit above, but only that limit's unit is returned.
                unitValue = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(actual), UtilizationLimit,
                unitGroupId).Item1;
            }

            return new SuitabilityDetailModel(
                textId,
                unitValue,
                ratingValue,
                unit,
                ImageProvider.GetDimensioningIcon4Result(validationResult),
                IsPending,
                true);
        }
    }
}
