using System.ComponentModel.DataAnnotations;

using Siemens.Dalrilin.CPD.Common;

using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

/// <summary>
/// Both validators compare a viewmodel current against the limit of the currently selected switch
/// type, so changing the type can turn a previously valid value invalid.
/// </summary>
public static class MainSwitchConfiguratorViewModelValidator
{
    /// <summary>
    /// Validation for resulting current displayed next to selection of type of main switch
    /// </summary>
    /// <param name="obj">Corresponding viewmodel</param>
    /// <param name="context">The validation context</param>
    /// <returns>The validation result (valid/invalid)</returns>
    public static ValidationResult ValidateResultantCurrentDisplayString(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);
        // The cast throws if the validation context was built for any other object type; the obj
        // parameter is never read.
        var viewModel = (MainSwitchConfiguratorViewModel) context.ObjectInstance;
        var maxResultCurrent = MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(viewModel.SelectedTypeOfMainSwitch);
        string? error = null;

        // Strictly greater: a current exactly equal to the limit is accepted.
        if ((viewModel.ResultCurrentOfAllFeedersIres > maxResultCurrent))
        {
            // The message is a text id and the limit joined by a pipe, so the consumer can split
            // it and insert the number into the localized text.
            error = $"{"SelectEnterLowerValueRequest"}|{maxResultCurrent}";
        }
        // The member name must match the bound property so the error attaches to the correct
        // field.
        return error == null ? ValidationResult.Success : new ValidationResult(error, ["ResultCurrentOfAllFeedersIres"]);
    }

    /// <summary>
    /// Validation for rated current displayed next to "Required rated current for main switch"
    /// </summary>
    /// <param name="obj">Crresponding viewmodel</param>
    /// <param name="context">The validation context</param>
    /// <returns>The validation result (valid/invalid)</returns>
    public static ValidationResult ValidateRatedCurrentDisplayString(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);
        var viewModel = (MainSwitchConfiguratorViewModel) context.ObjectInstance;
        var maxResultCurrent = MainSwitchConfigHelper.GetMaxResultCurrentOfAllFeeders(viewModel.SelectedTypeOfMainSwitch);
        string? error = null;

        // Same limit as the resultant current check, applied here to the required rated current.
        if ((viewModel.RatedCurrentOfMainSwitch > maxResultCurrent))
        {
            error = $"{"SelectEnterLowerValueRequest"}|{maxResultCurrent}";
        }
        return error == null ? ValidationResult.Success : new ValidationResult(error, ["RatedCurrentOfMainSwitch"]);
    }
}
