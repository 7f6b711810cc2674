/*
 * Checks the supply view model when no supply system matches. Empty voltage information and no
 * country preselections leave no system selected, yet an edited divergent voltage must still be
 * passed to the controller as the same object.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

/// <summary>
/// The axis UI frontend (102).
/// </summary>
public class SupplyViewModelTests
{
    [Fact]
    public void SupplyViewModel_WithNoMatchingSupplySystem_AcceptsAnEditedDivergentVoltage()
    {
        EventHandler dataChanged = null;
        var written = new List<NumericInputValue>();
        // The fake keeps the DataChanged handler and records each divergent voltage that the view
        // model writes.
        var controller = Fake<ISupplyController>.Of((name, args) =>
        {
            switch (name)
            {
                case "add_DataChanged": dataChanged = (EventHandler)args[0]; return null;
                case "SetNumericInputPermanentlyDivergentSupplyVoltage": written.Add((NumericInputValue)args[0]); return null;
                case "get_VoltageInformation": return new VoltageInformation(null, null, 0, 0);
                case "get_CountryPreselections": return new CountryPreselectionInformations[0];
                default: return null;
            }
        });
        var viewModel = new SupplyViewModel(controller);
        viewModel.Initialize();
        // Raising DataChanged after Initialize runs the refresh path with the empty data.
        dataChanged(controller, EventArgs.Empty);

        var voltage = new NumericInputValue(new SZDouble(420), UnitGroupId.Voltage, null, null);
        viewModel.NumericInputPermanentlyDivergentSupplyVoltage = voltage;

        // An index of -1 is expected when no supply system matches.
        Assert.Equal(-1, viewModel.SelectedSupplySystemIndex);
        Assert.Same(voltage, Assert.Single(written));
    }
}
