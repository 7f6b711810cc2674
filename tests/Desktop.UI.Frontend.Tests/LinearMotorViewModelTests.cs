/*
 * Drives two linear motor view models with faked controllers and checks how they react to
 * controller events. The list view model must block user input while the start-configuration
 * service is pending and release it once the service succeeds. The selected base-type view model
 * must drop its selection-changed subscription on Deinitialize.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.LinearMotor.ViewModels;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

/// <summary>
/// The linear motor screens of 183 over controllers that the test makes.
/// </summary>
public class LinearMotorViewModelTests
{
    [Fact]
    public void Linear_motor_list_releases_input_once_the_configuration_of_the_selected_motor_succeeds()
    {
        EventHandler stateChanged = null;
        var state = SearchServiceState.Pending;
        var popupCalls = new List<string>();
        // Subscribing stores the handler for the test to raise, and the state getter reads the
        // captured variable, so changing state later changes what the view model sees.
        var controller = Fake<ILinearMotorBaseTypeListController>.Of((m, args) => m switch
        {
            "add_StartConfigurationServiceStateChanged" => stateChanged = (EventHandler)args[0],
            "get_StartConfigurationServiceState" => state,
            "get_ProductFilterController" => Fake<IProductFilterController>.Of(),
            _ => null
        });
        // Records the name of every popup service member the view model calls.
        var popup = Fake<ISizerPluginPopUpService>.Of((m, _) => { popupCalls.Add(m); return null; });
        var viewModel = new LinearMotorListViewModel(controller, null, null, null, null, null,
            Fake<ISizerGlobalization>.Of(), popup, null);
        viewModel.Initialize();
        viewModel.SelectedMotorBaseType = new LinearMotorBaseTypeListItemViewModel(true);

        // The first raise happens while the service is pending and must block input. The second,
        // after success, must release input and enable the select button.
        stateChanged(controller, EventArgs.Empty);
        state = SearchServiceState.ServiceSucceeded;
        stateChanged(controller, EventArgs.Empty);

        Assert.Equal(new[] { "BlockUserInput", "ReleaseUserInput" }, popupCalls);
        Assert.True(viewModel.SelectMotorButtonIsEnabled);
    }

    [Fact]
    public void Selected_linear_motor_stops_handling_selection_changes_after_deinitialize()
    {
        var handlers = 0;
        var controller = Fake<ILinearMotorSelectedBaseTypeController>.Of((m, _) => m switch
        {
            "add_MotorSelectionChanged" => ++handlers,
            "remove_MotorSelectionChanged" => --handlers,
            "GetSelectedMotorFactorsController" => Fake<ISelectedLinearMotorFactorsController>.Of(),
            _ => null
        });
        var viewModel = new LinearMotorSelectedBaseTypeViewModel(controller, Fake<ISizerGlobalization>.Of(), null, null,
            null, null, null, null, null, null, null);

        viewModel.Initialize();
        viewModel.Deinitialize();
        viewModel.Initialize();

        // After Initialize, Deinitialize and Initialize again, exactly one subscription must
        // remain, not two.
        Assert.Equal(1, handlers);
    }
}
