/*
 * Static validation callbacks for the soft starter STS configuration pages, in the shape
 * DataAnnotations custom validation expects: an ignored value argument and a ValidationContext.
 * Each method casts the context's object instance to one specific configurator view model, reads
 * the simulation state or the electrical load model from it, and returns a ValidationResult naming
 * the failing property. Several checks apply only in one simulation mode (load class versus load
 * type, current limiting versus voltage ramp) and return null otherwise. ValidationResult.Success
 * is null, so a skipped check and a passed check look the same to the caller.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels
{
    /// <summary>
    /// Class for validation of SoftStarter STS configuration.
    /// </summary>
    public static class StsConfigurationViewModelValidator
    {
        #region public methods

        /// <summary>
        /// Validates rated power value.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateRatedPower(object? obj, ValidationContext context)
        {
            // The context is asserted first because every later step reads its ObjectInstance.
            ArgumentValidator.AssertNotNull(() => context);
            // This validator may only be attached to members of StsMotorConfiguratorViewModel; any
            // other object instance makes this cast throw InvalidCastException.
            var viewModel = (StsMotorConfiguratorViewModel)context.ObjectInstance;
            // An IEC load model is checked through the extension method on the rated power value,
            // and every other load model goes through LoadUlHelpers with the same value.
            bool isValid = viewModel.ElectricalLoadModel is ElectricalLoadIecModel ? viewModel.StsSimulationState.MotorState.RatedPower.IsSoftStarterPowerValid() : LoadUlHelpers.IsSoftStarterPowerValid(viewModel.StsSimulationState.MotorState.RatedPower);
            // The message is built before validity is known, so it is produced even when the value
            // passes and then discarded.
            var errorMessage = StsConfigHelper.GetRatedPowerErrorMessage(viewModel.CurrentCulture, viewModel.MotorConfigurator, viewModel.ElectricalLoadModel);

            if (!isValid)
            {
                // The member name ties the error to MotorConfigurator.RatedPower, so that field,
                // not the whole page, shows the message.
                return new ValidationResult(errorMessage, new[] { nameof(viewModel.MotorConfigurator.RatedPower) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates rated current value.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateRatedCurrent(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsMotorConfiguratorViewModel)context.ObjectInstance;
            // Same IEC versus non-IEC split as the rated power check, applied to the rated
            // current.
            bool isValid = viewModel.ElectricalLoadModel is ElectricalLoadIecModel ? viewModel.StsSimulationState.MotorState.RatedCurrent.IsSoftStarterCurrentValid() : LoadUlHelpers.IsSoftStarterCurrentValid(viewModel.StsSimulationState.MotorState.RatedCurrent); 

            var errorMessage = StsConfigHelper.GetRatedCurrentErrorMessage(viewModel.CurrentCulture, viewModel.MotorConfigurator, viewModel.ElectricalLoadModel);

            if (!isValid)
            {
                return new ValidationResult(errorMessage, new[] { nameof(viewModel.MotorConfigurator.RatedCurrent) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates voltage ramp starting time value.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateVoltageRampStartingTime(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsApplicationParametersConfiguratorViewModel)context.ObjectInstance;

            // In current limiting mode the voltage ramp starting time is not used, so no check is
            // made and null counts as valid.
            if (viewModel.IsCurrentLimiting)
            {
                return null;
            }

            if (!viewModel.StsSimulationState.ApplicationParameters.VoltageRamp.RampUpTime.IsSoftStarterVoltageRampValid())
            {
                // The member name is a string literal, not nameof, so it must stay equal to the
                // bound property name or the error lands on no field.
                return new ValidationResult(viewModel.ApplicationParametersConfigurator.StartingTime.NotificationMessage, new[] { "VoltageRampStartingTime" });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates load type.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateLoadType(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsLoadConfiguratorViewModel)context.ObjectInstance;

            // The load type check applies only when the simulation is not based on the load class;
            // ValidateLoadClass is the exact opposite, so the shared parameter check below is
            // reported on exactly one of the two fields.
            if (viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return null;
            }

            if (!viewModel.StsSimulationState.IsSoftStarterLoadParametersValid())
            {
                // The result has no message, only the member name, so the field is flagged without
                // text from this method.
                return new ValidationResult(null, new List<string> { nameof(viewModel.LoadConfigurator.LoadType) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates load class.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateLoadClass(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsLoadConfiguratorViewModel)context.ObjectInstance;

            // Mirror of the gate in ValidateLoadType: this check runs only in load class mode.
            if (!viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return null;
            }

            if (!viewModel.StsSimulationState.IsSoftStarterLoadParametersValid())
            {
                // The same IsSoftStarterLoadParametersValid call as in ValidateLoadType, reported
                // here against LoadClassType instead.
                return new ValidationResult(null, new List<string> { nameof(viewModel.LoadConfigurator.LoadClassType) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates load type EX certification.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateLoadTypeExCertification(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsLoadConfiguratorViewModel)context.ObjectInstance;

            if (viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return null;
            }

            // Ex certification is read from the model's StsAppContainer rather than from the
            // simulation state used by the other load checks.
            if (!viewModel.ElectricalLoadModel.StsAppContainer.IsSoftStarterExCertificationValid())
            {
                return new ValidationResult(viewModel.ExCertificationWarning, new List<string> { nameof(viewModel.LoadConfigurator.AtexCertification) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates moment of inertia.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateMomentOfInertia(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsLoadConfiguratorViewModel)context.ObjectInstance;

            if (viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return null;
            }

            // Moment of inertia is only entered in load type mode; in load class mode the check
            // above returns null first.
            var isValid = viewModel.StsSimulationState.IsMomentOfInertiaValid();
            // The message is built from the app container whether or not the value is valid.
            var errorMessage = StsConfigHelper.GetMomentOfInertiaErrorMessage(viewModel.CurrentCulture, viewModel.ElectricalLoadModel.StsAppContainer);

            if (!isValid)
            {
                return new ValidationResult(errorMessage, new List<string> { nameof(viewModel.LoadConfigurator.LoadShaft) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates absolute starting current limit.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateAbsoluteStartingCurrent(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsApplicationParametersConfiguratorViewModel)context.ObjectInstance;

            // The absolute starting current limit matters only in current limiting mode; otherwise
            // null counts as valid.
            if (!viewModel.StsSimulationState.ApplicationParameters.IsCurrentLimiting)
            {
                return null;
            }

            // The valid case returns early so the bounds below are computed only when an error
            // message is needed.
            if (viewModel.ElectricalLoadModel.IsAbsoluteStartingCurrentLimitValid())
            {
                return ValidationResult.Success;
            }

            // Absolute bounds are the relative limit bounds scaled by the load current and rounded
            // to two decimals away from zero; for example a relative minimum of 1.5 and a current
            // of 12.345 give 18.5175, shown as 18.52.
            double minimumAbsoluteStartingCurrentLimit = Math.Round(viewModel.ApplicationParametersConfigurator.RelativeStartingCurrentLimit.MinimumValue *
                                                                    viewModel.ElectricalLoadModel.Current.AsDouble(), 2, MidpointRounding.AwayFromZero);

            // With a relative maximum of 4 and the same current of 12.345 the upper bound is
            // 49.38.
            double maximumAbsoluteStartingCurrentLimit = Math.Round(viewModel.ApplicationParametersConfigurator.RelativeStartingCurrentLimit.MaximumValue *
                                                                    viewModel.ElectricalLoadModel.Current.AsDouble(), 2, MidpointRounding.AwayFromZero);

            // Both computed bounds go into the message so the user sees the allowed absolute
            // range.
            var errorMessage = StsConfigHelper.GetAbsoluteStartingCurrentErrorMessage(viewModel.CurrentCulture, viewModel.ApplicationParametersConfigurator, viewModel.ElectricalLoadModel,
                minimumAbsoluteStartingCurrentLimit, maximumAbsoluteStartingCurrentLimit);
            return new ValidationResult(errorMessage, new List<string> { nameof(viewModel.ApplicationParametersConfigurator.AbsoluteStartingCurrentLimit) });
        }

        /// <summary>
        /// Validates relative starting current limit preview.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateRelativeStartingCurrentLimitPreview(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsApplicationParametersConfiguratorViewModel)context.ObjectInstance;

            if (viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return null;
            }

            // The preview is compared with a minimum read by element key from the app container,
            // not with a bound held on the view model.
            var relativeStartingCurrentLimitPreview = viewModel.RelativeStartingCurrentLimitPreview;

            var expectedMinimumRelativeStartingCurrentLimit =
                viewModel.ElectricalLoadModel.StsAppContainer.GetNumericElementValue("SelectionTab.ExpectedMinimumRelStartingCurrentLimit");

            // Written as a negated >= so that any comparison that does not hold, including one
            // against NaN for floating-point values, reports the error.
            if (!(relativeStartingCurrentLimitPreview >= expectedMinimumRelativeStartingCurrentLimit))
            {
                // The tooltip text for the expected minimum is reused as the validation message.
                var errorMessage = viewModel.ExpectedMinimumRelStartingCurrentLimitToolTip;
                return new ValidationResult(errorMessage, new List<string> { nameof(viewModel.RelativeStartingCurrentLimitPreview) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates number of starts.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateNumberOfStarts(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsAdditionalFunctionsViewModel)context.ObjectInstance;

            // Unlike the load checks, this one has no mode gate and runs on every validation of
            // the additional functions page.
            if (!viewModel.ElectricalLoadModel.IsNumberOfStartsValid())
            {
                // The configurator's own notification message for the field is used as the error
                // text.
                return new ValidationResult(viewModel.AdditionalFunctionsConfigurator.NumberOfStarts.NotificationMessage, new[] { nameof(viewModel.AdditionalFunctionsConfigurator.NumberOfStarts) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates on period.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateOnPeriod(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsAdditionalFunctionsViewModel)context.ObjectInstance;

            // Also ungated; validity comes from the electrical load model, the message from the
            // configurator's OnPeriod entry.
            if (!viewModel.ElectricalLoadModel.IsOnPeriodValid())
            {
                return new ValidationResult(viewModel.AdditionalFunctionsConfigurator.OnPeriod.NotificationMessage, new[] { nameof(viewModel.AdditionalFunctionsConfigurator.OnPeriod) });
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates starting time.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateStartingTime(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            var viewModel = (StsLoadConfiguratorViewModel)context.ObjectInstance;

            // Skipped in load class mode, and also when the moment of inertia is not calculated
            // from starting time, because the starting time input is unused then.
            if (viewModel.StsSimulationState.LoadState.IsSimulationBasedOnLoadClass || !viewModel.IsLoadMomentOfInertiaCalculationMethodStartingTime)
            {
                return null;
            }

            if (viewModel.StsSimulationState.LoadState.LoadTypeInputs.IsStartingTimeValid())
            {
                return ValidationResult.Success;
            }

            // Unlike rated power, the message here is built only on failure.
            var errorMessage = StsConfigHelper.GetStartingTimeErrorMessage(viewModel.CurrentCulture, viewModel.LoadConfigurator, viewModel.ElectricalLoadModel);
            return new ValidationResult(errorMessage, new[] { nameof(viewModel.LoadConfigurator.StartingTime) });
        }

        /// <summary>
        /// Validates cable length of content feeder IEC.
        /// </summary>
        /// <param name="obj">Not used.</param>
        /// <param name="context">Validation context.</param>
        /// <returns>Validation result.</returns>
        public static ValidationResult? ValidateCableLengthIec(object? obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            // This validator belongs to the IEC load configure view model, not to the STS
            // configurator view models used above.
            var viewModel = (SoftStarterLoadIecConfigureViewModel)context.ObjectInstance;
            // Starts invalid with no message; each branch below either sets a message or marks the
            // value valid.
            bool isValid = false;
            string? errorMessage = null;

            // Both limits are inclusive: a length equal to MinimumCableLength or
            // MaximumCableLength passes.
            if (viewModel.SelectedCableLength < IecConstants.MinimumCableLength)
            {
                // The message packs a request name and the limit into one string separated by a
                // pipe.
                errorMessage = $"SelectEnterHigherValueRequest|{IecConstants.MinimumCableLength}";
            }
            else if (viewModel.SelectedCableLength > IecConstants.MaximumCableLength)
            {
                errorMessage = $"SelectEnterLowerValueRequest|{IecConstants.MaximumCableLength}";
            }
            else
            {
                isValid = true;
            }

            // When isValid is false, one of the two branches has set errorMessage, so the result
            // always carries a message.
            if (!isValid)
            {
                return new ValidationResult(errorMessage, new[] { nameof(viewModel.SelectedCableLength) });
            }

            return ValidationResult.Success;
        }

        #endregion
    }
}
