/*
 * Validates load-cycle inputs for the section rows and the table editor. GetLimitValidationContext
 * maps a DataAnnotations context, by object type and member name, to a range descriptor and a
 * display unit. ValidateLimit checks the value against that range and builds its message through
 * TranslateLimits, which converts the bounds into the display unit. ValidateRequired and
 * ValidateMaximumExceed are separate checks for missing values and for values above a section's
 * own speed or acceleration limit, with messages looked up from text ids in the current culture.
 */
using static Shared.Common.DomainModel.Commons.Formatting;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Siemens.Sizer.Significance.Compare;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.Significance;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LimitProvider
    {
        /// <summary>
        /// The converter and the unit text lookup are created per instance by their factories,
        /// while globalization and table units come in through the constructor.
        /// </summary>
        private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();

        private readonly ISizerGlobalization _sizerGlobalization;

        private readonly ITableUnits _tableUnits;

        private readonly IUnitGlobalization _unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        public LimitProvider(ISizerGlobalization globalization, ITableUnits tableWithUnits)
        {
            _sizerGlobalization = globalization;
            _tableUnits = tableWithUnits;
        }

        /// <summary>
        /// Members not listed return null, which ValidateLimit treats as success. Section members
        /// take their unit from the shared table units, editor members from units held on the
        /// editor itself, and the max acceleration and max speed contexts are built with isRequired
        /// false.
        /// </summary>
        public LimitValidationContext GetLimitValidationContext(
            ValidationContext context,
            double? propertyValue)
        {
            if (context.ObjectInstance is SectionViewModel)
            {
                switch (context.MemberName)
                {
                    case nameof(SectionViewModel.Duration):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.DurationLimit, _tableUnits.DurationUnit);

                    case nameof(SectionViewModel.EndSpeed):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.RotationalSpeedLimit, _tableUnits.EndSpeedUnit);

                    case nameof(SectionViewModel.StartTorqueStatic):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.TorqueLimit, _tableUnits.StartTorqueUnit);

                    case nameof(SectionViewModel.EndTorqueStatic):
                    return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.TorqueLimit, _tableUnits.EndTorqueUnit);


                    case nameof(SectionViewModel.MaxInertia):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.InertiaLimit, _tableUnits.MassInertiaUnit);
                }
            }
            else if (context.ObjectInstance is TableEditorViewModel tableEditor)
            {
                switch (context.MemberName)
                {
                    case nameof(TableEditorViewModel.AdditionalInertiaMotorSide):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.InertiaLimit, tableEditor.AdditionalInertiaUnit);

                    case nameof(TableEditorViewModel.MaxAcceleration):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.AccelerationLimit, tableEditor.AccelerationLimitUnit, false);

                    case nameof(TableEditorViewModel.MaxSpeed):
                        return new LimitValidationContext(context.MemberName, context.DisplayName, propertyValue, LimitDescriptor.RotationalSpeedLimit, tableEditor.SpeedLimitUnit, false);
                }
            }

            return null;
        }

        public ValidationResult ValidateLimit(LimitValidationContext context)
        {
            // A missing context, a missing value or a target unit of UNITID_NONE passes without a
            // range check.
            if (context?.PropertyValue == null || context.TargetUnitId == Siemens.Sizer.UnitHandling.Ids.UnitId.UNITID_NONE)
            {
                return ValidationResult.Success;
            }
            // The value is compared against the descriptor bounds as stored. For example, a
            // duration of 0 is below 0.00001 and fails, and 100000 is above 99999.9 and also
            // fails.
            if (Double.IsLower(context.PropertyValue.Value, context.LimitDescriptor.MinValue) || Double.IsGreater(context.PropertyValue.Value, context.LimitDescriptor.MaxValue))
            {
                return new ValidationResult(
                    TranslateLimits(
                        context.MemberDisplayTextId,
                        context.LimitDescriptor,
                        context.TargetUnitId),
                    new[] { context.MemberName });
            }
            return ValidationResult.Success;
        }

        public ValidationResult ValidateRequired(double? propertyValue, ValidationContext context)
        {
            // Only a null value can fail here; the general text id applies unless the member is a
            // section's start or end acceleration.
            if (propertyValue == null)
            {
                var  errorId = "ID_Mechanics_Necessary";
                if (context.ObjectInstance is SectionViewModel section)
                {
                    if (context.MemberName == nameof(SectionViewModel.StartAcceleration))
                    {
                        // A disabled acceleration field gets an empty id, so the check below lets
                        // its null value pass.
                        errorId = !section.StartAccelDisable ? "ID_LoadCycle_Validation_StartAccel" : string.Empty;
                    }
                    else if (context.MemberName == nameof(SectionViewModel.EndAcceleration))
                    {
                        errorId = !section.EndAccelDisable ? "ID_LoadCycle_Validation_EndAccel" : string.Empty;
                    }
                }

                if (!string.IsNullOrEmpty(errorId))
                {
                    string message = GetLocalizedMessage(errorId);

                    return new ValidationResult(
                        message,
                        new[] { context.MemberName });
                }
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Other object types pass. Each listed member is compared by absolute value: a start speed
        /// of -3500 against a speed limit of 3000 fails because 3500 &gt; 3000, and a null member
        /// value passes.
        /// </summary>
        public ValidationResult ValidateMaximumExceed(ValidationContext context)
        {
            var section = context.ObjectInstance as SectionViewModel;
            if (section == null)
            {
                return ValidationResult.Success;
            }

            if (context.MemberName == nameof(SectionViewModel.StartAcceleration))
            {
                if (section.StartAcceleration != null)
                {
                    if (Double.IsGreater(
                        Math.Abs(
                            section
                                .StartAcceleration
                                .Value),
                        Math.Abs(
                            section
                                .AccelerationLimit
                                .Value)))
                    {
                        return new ValidationResult(
                            GetLocalizedMessage("ID_LoadCycle_Validation_AccelLimit"),
                            new[] { context.MemberName });
                    }
                }
            }
            if (context.MemberName == nameof(SectionViewModel.EndAcceleration))
            {
                if (section.EndAcceleration != null)
                {
                    if (Double.IsGreater(
                        Math.Abs(
                            section
                                .EndAcceleration
                                .Value),
                        Math.Abs(
                            section
                                .AccelerationLimit
                                .Value)))
                    {
                        return new ValidationResult(
                            GetLocalizedMessage("ID_LoadCycle_Validation_AccelLimit"),
                            new[] { context.MemberName });
                    }
                }
            }

            if (context.MemberName == nameof(SectionViewModel.StartSpeed))
            {
                if (section.StartSpeed != null)
                {
                    if (Double.IsGreater(
                        Math.Abs(
                            section
                                .StartSpeed
                                .Value),
                        Math.Abs(
                            section
                                .SpeedLimit
                                .Value)))
                    {
                        return new ValidationResult(
                            GetLocalizedMessage("ID_LoadCycle_Validation_SpeedLimit"),
                            new[] { context.MemberName });
                    }
                }
            }
            if (context.MemberName == nameof(SectionViewModel.EndSpeed))
            {
                if (section.EndSpeed != null)
                {
                    if (Double.IsGreater(
                        Math.Abs(
                            section
                                .EndSpeed
                                .Value),
                        Math.Abs(
                            section
                                .SpeedLimit
                                .Value)))
                    {
                        return new ValidationResult(
                            GetLocalizedMessage("ID_LoadCycle_Validation_SpeedLimit"),
                            new[] { context.MemberName });
                    }
                }
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Both bounds are converted from the descriptor's default unit to the target unit before
        /// formatting. The translated error text then receives the display name, minimum, maximum
        /// and unit text as its four format arguments.
        /// </summary>
        private string TranslateLimits(string memberDisplayTextId, LimitDescriptor limitDescriptor, UnitId target)
        {
            CultureInfo currentCultureInfo = _sizerGlobalization.GetCurrentCulture();

            var minValue = _unitConverter.Convert(limitDescriptor.MinValue, limitDescriptor.DefaultUnitId, target);
            // A converted minimum below 1 takes the first constructor form, and larger minimums
            // take the second. For example, the duration minimum of 0.00001 shown in seconds takes
            // the first.
            SZDouble minimum = minValue < 1
                    ? new SZDouble(minValue, 1)
                    : new SZDouble(minValue, 7);

            double convertedValue = _unitConverter.Convert(limitDescriptor.MaxValue, limitDescriptor.DefaultUnitId, target);
            SZDouble maximum = new SZDouble(convertedValue, 7);

            // Line breaks in the translated display name are replaced by spaces, so the member
            // name stays on one line of the message.
            string translatedDimension = _sizerGlobalization.GetTranslatedText(memberDisplayTextId, currentCultureInfo, true).Replace(Environment.NewLine, " ");
            const string errorMessageId = "ID_LoadCycleLimitError";

            var translatedErrorMessage = _sizerGlobalization.GetTranslatedText(errorMessageId, currentCultureInfo, true);
            var unit = _sizerGlobalization.GetTranslatedText(
                _unitGlobalization.GetUnitText(target),
                currentCultureInfo,
                true);

            // The minimum is formatted with the invariant culture, while the maximum uses its own
            // ToString.
            var message = string.Format(
                translatedErrorMessage,
                translatedDimension,
                GuiRelevant.Double2String(minimum, CultureInfo.InvariantCulture),
                maximum.ToString(),
                unit);
            return message;
        }

        private string GetLocalizedMessage(string requiredErrorMessageId)
        {
            return _sizerGlobalization.GetTranslatedText(requiredErrorMessageId, _sizerGlobalization.GetCurrentCulture(), true);
        }
    }
}
