using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.ViewModels;

/// <summary>
/// Contains the validation methods that are used in <see cref="PowerSupplyLoadIecConfigViewModel"/>.
/// </summary>
public static class PowerSupplyLoadIecConfigureViewModelValidator
{
    /// <summary>
    /// Validates a selected power supply.
    /// For this the voltage and the altitude need to be checked.
    /// </summary>
    /// <param name="obj">The selected power supply that should be validated.</param>
    /// <param name="context">ValidationContext that contains the <see langword="this"/> of the ViewModel.</param>
    /// <returns>Returns <see cref="ValidationResult.Success"/> on success and the <see cref="ValidationResult"/> with the related PropertyName.</returns>
    public static ValidationResult? ValidateSelectedSitop(object? obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);
        // The validated instance has to be a SitopConfigurationViewModel; any other type makes the
        // cast throw.
        var viewModel = (SitopConfigurationViewModel)context!.ObjectInstance;
        // The check uses the minimum of the net's nominal voltage range, truncated to whole volts.
        var voltage = new IecNetVoltage(viewModel.ElectricalLoad.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt));
        var altitude = viewModel.Altitude;

        var deviceDataSitop = new DeviceDataSitop();

        bool selectedBusCouplerIsValid = false;
        string? reasonCode = null;

        // The selection counts as valid only if it is one of the offered options and is not the
        // create-new placeholder.
        if (viewModel.AvailableSitop.Contains(viewModel.SelectedSitop) && viewModel.SelectedSitop != null && viewModel.SelectedSitop is not CreateNewSitopOption)
        {
            selectedBusCouplerIsValid = true;
        }

        // If options are available but none has been selected then the reason code is set to request a selection
        if (viewModel.AvailableSitop.Any() && viewModel.SelectedSitop == null)
        {
            // An empty option list with no selection returns a failure with a null reason code,
            // not SelectValueRequest.
            reasonCode = "SelectValueRequest";
        }

        if (viewModel.SelectedSitop != null && viewModel.SelectedSitop is not CreateNewSitopOption)
        {
            // A failed device check overrides an otherwise valid selection, and its reason code
            // replaces SelectValueRequest.
            var result = deviceDataSitop.CheckSitopForInfeed(viewModel.SelectedSitop?.Article.Mlfb, voltage, viewModel.SelectedPhaseConnection, altitude);

            if (result.HasFailureReason)
            {
                selectedBusCouplerIsValid = false;
                reasonCode = "NotFittingPowerSupply";
            }
        }

        // The error is tied to SelectedSitop so that the UI marks that field.
        return selectedBusCouplerIsValid ? ValidationResult.Success : new ValidationResult(reasonCode, new[]
        {
            nameof(viewModel.SelectedSitop)
        });
    }
}
