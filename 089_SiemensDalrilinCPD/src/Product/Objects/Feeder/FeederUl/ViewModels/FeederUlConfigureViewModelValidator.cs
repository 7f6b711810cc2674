/*
 * Static validation hooks for the feeder configuration view models, with the (object,
 * ValidationContext) signature that DataAnnotations CustomValidation expects. Each check ignores
 * the passed value and reads the selection from the view model in context.ObjectInstance. Besides
 * returning a result, each check switches CalculationAndResultsViewModel.IsCalculateEnabled on or
 * off. Since both checks write the same flag, whichever runs last decides whether calculation is
 * enabled.
 */
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.ViewModels;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;

// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.ViewModels
{
    public static class FeederUlConfigureViewModelValidator
    {
        /// <summary>
        /// Checks the construction type on either generic form of the base view model and hands the
        /// work to the shared generic helper.
        /// </summary>
        [SuppressMessage(
            "ReSharper",
            "UnusedMember.Global",
            Justification = "Used as compiler resolved string value in [CustomValidation] attribute.")]
        public static ValidationResult ValidatedSelectedConstructionType(
            object obj,
            ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            // The soft starter form is tried first; any other instance must be the
            // UlDeviceSelectorResult form.
            if (context.ObjectInstance is FeederUlConfigureBaseViewModel<SoftStarterDeviceSelectionResult> instance)
            {
                return SetCalculateForConstructionType(instance);
            }

            // An ObjectInstance of neither generic form makes this cast throw
            // InvalidCastException.
            return SetCalculateForConstructionType((FeederUlConfigureBaseViewModel<UlDeviceSelectorResult>)context.ObjectInstance);
        }

        /// <summary>
        /// Generic so that one body covers both base view model variants; None counts as no
        /// selection.
        /// </summary>
        private static ValidationResult SetCalculateForConstructionType<T>(FeederUlConfigureBaseViewModel<T> instance)
        {
            if (instance.SelectedConstructionType != UlConstructionType.None)
            {
                instance.CalculationAndResultsViewModel.IsCalculateEnabled = true;
                return ValidationResult.Success;
            }

            instance.CalculationAndResultsViewModel.IsCalculateEnabled = false;
            // The member name list ties the error to the SelectedConstructionType property.
            return new ValidationResult("SelectValueRequest", new[]
            {
                nameof(FeederUlConfigureViewModel.SelectedConstructionType),
            });
        }

        /// <summary>
        /// Requires a start type that is listed in AvailableStartTypes and is not None.
        /// </summary>
        [SuppressMessage(
            "ReSharper",
            "UnusedMember.Global",
            Justification = "Used as compiler resolved string value in [CustomValidation] attribute.")]
        public static ValidationResult ValidatedSelectedStartType(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);
            // Unlike the construction type check, this accepts only the non-generic
            // FeederUlConfigureViewModel; any other instance makes the cast throw.
            FeederUlConfigureViewModel instance = (FeederUlConfigureViewModel)context.ObjectInstance;
            if (FeederUlConfigureViewModel.AvailableStartTypes.Contains(instance.SelectedStartType)
                && instance.SelectedStartType != StartType.None)
            {
                instance.CalculationAndResultsViewModel.IsCalculateEnabled = true;
                return ValidationResult.Success;
            }

            instance.CalculationAndResultsViewModel.IsCalculateEnabled = false;

            return new ValidationResult("SelectValueRequest", [nameof(FeederUlConfigureViewModel.SelectedStartType)]);
        }
    }
}
