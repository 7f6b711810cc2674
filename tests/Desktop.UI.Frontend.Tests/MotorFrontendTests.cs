using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend;
using Desktop.Motor.UI.Frontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.ConfigurationEngineInterface;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

/// <summary>
/// The sizing state of the motor screens (183's SumStateViewModel over 181's SumStateController, as 190's motor modules
/// join them) on an axis and motor that the test makes. 183's list and details view models build WPF icons
/// (ImageSource through 132's ImageProvider) and can't run here; the state view model computes icon ids only.
/// </summary>
public class MotorFrontendTests
{
    [Fact]
    public void SumState_ShowsTheWorstResultOfTheMotorChecks_AndOnlyTheBugIconWhileTheMotorIsNotValidated()
    {
        var motorValidation = ValidationState.Done;
        var motor = Fake<IMotor>.Of((m, _) => m switch
        {
            "get_Id" => "motor-1",
            "GetValidateMotorValidationState" => motorValidation,
            "GetConfigurationEngineStatus" => ResultState.Ok,
            "GetDimensioningStatusProductAvailableInDataBase" => ValidationResult.Ok,
            _ => null
        });
        var axis = Fake<IAxis>.Of((m, _) => m switch
        {
            "get_Id" => "ax1",
            "GetMotor" => motor,
            "GetMotorFreqConvCombinationValidationState" => ValidationState.Done,
            // The motor and its converter don't fit: the combination check fails.
            "GetMotorFreqConvCombinationValidationResult" => ValidationResult.Error,
            _ => null
        });
        var controller = new SumStateController(axis, Fake<IChangeObserver>.Of());
        var viewModel = new SumStateViewModel(Fake<ISizerGlobalization>.Of(), controller);

        viewModel.Initialize();

        Assert.True(viewModel.StatusIconIsVisible);
        Assert.False(viewModel.BugIconIsVisible);
        Assert.False(viewModel.DetailStatusIconIsVisible);
        Assert.Equal("Error", viewModel.DimensioningState);
        Assert.Equal("motor-1", viewModel.DeviceID);

        // A new motor validation starts: until it is done the screen shows the bug icon alone.
        motorValidation = ValidationState.Pending;
        controller.Notify(new HashSet<OccurredNotifications>());

        Assert.True(viewModel.BugIconIsVisible);
        Assert.False(viewModel.StatusIconIsVisible);
        viewModel.Deinitialize();
    }
}
