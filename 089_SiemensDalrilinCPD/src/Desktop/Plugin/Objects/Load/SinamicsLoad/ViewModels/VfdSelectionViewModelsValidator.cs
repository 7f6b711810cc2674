/*
 * Checks a VFD view model's line-side current against the derated current of its selected SINAMICS
 * table entry. On failure it returns a message key with the limits appended after pipes. With no
 * entry selected, any value passes.
 */
using System.ComponentModel.DataAnnotations;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels
{
    public static class VfdSelectionViewModelsValidator
    {
        public static ValidationResult ValidateLineSideCurrent(object obj, ValidationContext context)
        {
            ArgumentValidator.AssertNotNull(() => context);

            var viewModel = (IVfdSelectionViewModel)context.ObjectInstance;
            
            if (viewModel.SelectedSpecificEntry != null)
            { 
                var maxCurrent = viewModel.SelectedSpecificEntry.DeratedCurrent.ToString(viewModel.CurrentCulture);
                // The lower limit is the derated current divided by RatioMaxToMinLineSideCurrent,
                // passed through RoundUp(1), and shown with one decimal in the view's culture.
                var minCurrent = (viewModel.SelectedSpecificEntry.DeratedCurrent / DeviceDataSinamics.RatioMaxToMinLineSideCurrent).RoundUp(1).ToString($"F{1}", viewModel.CurrentCulture);
                

                // The upper limit is checked first, so a value above the derated current gets only
                // the lower-value message.
                if (viewModel.LineSideCurrentVFD > viewModel.SelectedSpecificEntry.DeratedCurrent)
                    return new ValidationResult($"SelectEnterLowerValueRequest|{maxCurrent}", new[] { nameof(viewModel.LineSideCurrentVFD) });

                // This comparison uses the unrounded lower limit, not the rounded text shown in
                // the message.
                if (viewModel.LineSideCurrentVFD < viewModel.SelectedSpecificEntry.DeratedCurrent / DeviceDataSinamics.RatioMaxToMinLineSideCurrent)
                    return new ValidationResult($"SelectEnterValueBetween|{minCurrent}|{maxCurrent}", new[] { nameof(viewModel.LineSideCurrentVFD) });
            }
            

            return ValidationResult.Success!;
        }
    }


}
