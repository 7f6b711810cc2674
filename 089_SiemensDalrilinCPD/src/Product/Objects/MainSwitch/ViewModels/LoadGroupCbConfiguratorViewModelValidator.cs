/*
 * Validation callback that warns when a load group circuit breaker's rated current is below the
 * calculated Ires of the configurator view model.
 */
using System.ComponentModel.DataAnnotations;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels
{
    public static class LoadGroupCbConfiguratorViewModelValidator
    {
        public static ValidationResult? ValidateRatedCurrentDisplayString(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            // The cast throws InvalidCastException if the validated object is not a
            // LoadGroupCbConfiguratorViewModel.
            var vm = (LoadGroupCbConfiguratorViewModel)context.ObjectInstance;

            string? currentWarning = null;

            // Only a strictly lower rating warns; equal values pass.
            if (vm.RatedCurrentOfLoadGroupCb < vm.CalculatedIres)
            {
                // The message is a text id and the value joined by '|', formatted in the view
                // model's culture. For example, Ires 250.5 under de-DE gives
                // "LoadGroupCbRatedCurrentWarning|250,5".
                currentWarning = string.Create(vm.CurrentCulture, $"LoadGroupCbRatedCurrentWarning|{vm.CalculatedIres}");
            }

            if (currentWarning != null)
            {
                // The error is attached to RatedCurrentOfLoadGroupCb, so it is reported against
                // that property and not the display string.
                return new ValidationResult(currentWarning, new[] { nameof(LoadGroupCbConfiguratorViewModel.RatedCurrentOfLoadGroupCb) });
            }

            return ValidationResult.Success;
        }
    }
}
