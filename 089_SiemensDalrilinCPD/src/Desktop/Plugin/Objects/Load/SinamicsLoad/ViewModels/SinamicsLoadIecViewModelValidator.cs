/*
 * Static validators with the DataAnnotations custom-validation signature; each casts the context's
 * object instance to its view model and returns Success or a result with a message string.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

public static class SinamicsLoadIecViewModelValidator
{
    public static ValidationResult ValidateCableLength(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);

        // An instance of any other type makes this cast throw.
        var parent = (SinamicsLoadIecConfigureViewModel) context.ObjectInstance;

        return LoadHelpers.ValidateCableLength(parent.SelectedLocation, parent.SelectedCableLength);
    }

    public static ValidationResult ValidateSelectedFrequencyConverter(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);

        var parent = (SinamicsSelectionViewModel)context.ObjectInstance;

        var isValid = false;
        string errorMessage = null;

        // Checks run in order and the first match sets the message.
        if (parent.SelectedFrequencyConverter == null || !parent.AvailableVfdOptions.Contains(parent.SelectedVfdOption))
        {
            errorMessage = "SelectValueRequest";
        }
        else if (parent.SelectedFrequencyConverter is EmptyDrive)
        {
            errorMessage = "Cpd_FrequencyConverterNotConfigured";
        }
        else if (!parent.IsValid(parent.SelectedFrequencyConverter, out var mlfbNotFound))
        {
            // The number is appended after a "|" separator.
            errorMessage = mlfbNotFound
                ? $"SinamicsMlfbNotFoundInAssignmentTable|{parent.SelectedFrequencyConverter.Mlfb}"
                : "NotFittingAxis";
        }
        else
        {
            isValid = true;
        }

        // The error is tied to the SelectedVfdOption member.
        return !isValid ? new (errorMessage, [nameof(parent.SelectedVfdOption)]) : ValidationResult.Success;
    }
}
