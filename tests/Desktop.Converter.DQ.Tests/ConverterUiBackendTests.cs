/*
 * Four independent checks on converter UI backend pieces, each built directly with fakes, or nulls
 * for collaborators the path under test does not reach. They cover the settings controller without
 * an axis, the motor base type event raised from a strategy's search state, DC link registration
 * of braking modules, and the line module input for a DC link that has none.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;
using Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using LineModuleSelectedBaseTypeControllerStrategy = Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.SelectedBaseTypeControllerStrategy;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class ConverterUiBackendTests
{
    [Fact]
    public void Converter_settings_controller_initializes_without_an_axis()
    {
        // Only the observer is given; Initialize must not throw on the null axis and leaves the
        // control modes unset.
        var controller = new SelectedConverterSettingsController(Fake<IChangeObserver>.Of(), null, null, null);

        controller.Initialize();

        Assert.Null(controller.AvailableControlModes);
    }

    [Fact]
    public void Motor_base_type_change_is_raised_when_the_motor_configuration_is_ready()
    {
        var info = new MotorBasetypeInformation(null, "1FK7", "1FK7", null, null, null);
        var portfolio = Fake<IPortfolioSettings>.Of((m, _) => m == "GetGearBoxForPortfolio" ? new GearboxPortfolio() : null);
        var axis = Fake<IAxis>.Of((m, _) => m switch { "get_Id" => "axis", "GetPortfolioSettings" => portfolio, _ => null });
        // Create on the factory returns the provider, and the provider returns info, so
        // Assert.Same below checks that the controller passes on exactly this object.
        var provider = Fake<IUpdatedMotorBaseTypeProvider>.Of((m, _) => m == "GetUpdatedSelectedMotorBaseType" ? info : null);
        var providerFactory = Fake<IUpdatedMotorBaseTypeProviderFactory>.Of((m, _) => m == "Create" ? provider : null);
        // motorContext is the strategy whose state the test changes later; the strategy passed
        // after it is a separate instance.
        var motorContext = new StartMotorWithFreqConvConfigurationControllerStrategy(axis, null, null, null);
        var controller = new ConfigureMotorWithFreqConvSeriesIdController(axis, motorContext,
            new StartMotorWithFreqConvConfigurationControllerStrategy(axis, null, null, null), providerFactory, null);
        controller.Initialize();
        // The handler is attached only after ConfigureMotor, so only events raised by the state
        // change are counted.
        controller.ConfigureMotor(7);
        var raised = 0;
        controller.MotorBaseTypeInformationChanged += (_, _) => raised++;

        // Success of the strategy's search service is what must raise the event exactly once.
        motorContext.SetSearchServiceState(SearchServiceState.ServiceSucceeded);

        Assert.Equal(1, raised);
        Assert.Same(info, controller.MotorBaseTypeInformation);
    }

    [Fact]
    public void Dc_link_helper_registers_every_braking_module_created_in_one_notification()
    {
        var registered = new List<string>();
        // Argument 1 of each Register call is taken as the registered object id.
        var observer = Fake<IChangeObserver>.Of((m, args) =>
        {
            if (m == "Register") registered.Add((string)args[1]);
            return null;
        });
        var helper = new DcLinkEventRegistrationHelper(observer, null, null);
        // One notification lists two created braking modules; both must be registered, not only
        // the first entry.
        var created = new Notification(80021, new ObjectExistenceInfo(
        [
            new ObjectExistenceEntry("bm1", ObjectChangeType.Created),
            new ObjectExistenceEntry("bm2", ObjectChangeType.Created)
        ]));

        helper.HandleBrakingModuleCreationOrRemoval([new OccurredNotifications("dcLink", new HashSet<Notification> { created })]);

        // Order() makes the check independent of registration order.
        Assert.Equal(["bm1", "bm2"], registered.Order());
    }

    [Fact]
    public void Line_module_details_input_is_built_for_a_dc_link_without_line_module()
    {
        // GetLineModules returns an empty array, so the strategy has no line module to read from.
        var dcLink = Fake<IDCLink>.Of((m, _) => m == "GetLineModules" ? Array.Empty<ILineModule>() : null);
        var strategy = new LineModuleSelectedBaseTypeControllerStrategy(Fake<IChangeObserver>.Of(), dcLink, Fake<ILineModuleDataFactory>.Of(),
            null, null, null, null, Fake<IMotorModuleDataForLineModuleCombiFactory>.Of(), null, null, null, null,
            Fake<ISizerGlobalization>.Of());

        var input = strategy.GetInputData();

        // Without a line module, no order number is set and the parallel connections count is 1.
        Assert.Null(input.OrderNumber);
        Assert.Equal(1, input.NumberOfParallelConnections);
    }
}
