// Jobs of the CE UI frontend (117): a view model computes what its screen shows from its controller (116).
using System.Linq;
using Desktop.CE.UI.Backend.ControlUnitControllers;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Performances;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;
using CeFunctionModule = Shared.Common.DomainModel.Commons.Enums.FunctionModule;

namespace Desktop.UI.Frontend.Tests;

public class CeFrontendTests
{
    /// <summary>
    /// Builds an axis properties view model over a real controller and fake project, axis, control
    /// electronics and control unit. Only the safety functions and the control-mode validation
    /// vary. It also returns the property container so callers can inspect what the view model
    /// stores.
    /// </summary>
    private static (AxisPropertiesViewModel viewModel, AxisPropertyContainer properties) CreateAxisProperties(
        SafetyFunctions safety, ControlModeValidationInfo controlModeValidation)
    {
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name == "GetSafetyFunctions" ? safety : null);
        // The axis supports servo and vector with servo selected. It offers 4 and 8 kHz pulse
        // frequencies but has 5 kHz selected, and it reports the PLC position axis as its type.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis1",
            "GetSupportedControlModes" => new[] { ControlMode.Servo, ControlMode.Vector },
            "GetSelectedControlMode" => ControlMode.Servo,
            "GetControlModesValidationResult" => controlModeValidation,
            "GetAvailablePulseFrequencies" => new int?[] { 4000, 8000 },
            "GetSelectedPulseFrequency" => (int?)5000,
            "GetPulseFrequencyValidationResult" => (ValidationResult?)ValidationResult.Ok,
            "GetPortfolioSettings" => portfolio,
            "GetAxisType" => AxisType.PlcS71500PositionAxis,
            _ => null
        });
        // ce1 is the same id that the control unit reports as its parent.
        var group = Fake<IControlElectronicsGroup>.Of((name, _) => name == "get_Id" ? "ce1" : null);
        // The control electronics offer the speed and position axis types, which is the list the
        // view model is expected to show.
        var controlElectronics = Fake<IControlElectronicsAdapter>.Of((name, _) => name switch
        {
            "GetControlElectronics" => group,
            "GetSupportedAxisTypes" => new[] { AxisType.PlcS71500SpeedAxis, AxisType.PlcS71500PositionAxis },
            _ => null
        });
        var project = Fake<IProject>.Of((name, _) => name switch
        {
            "GetAxis" => axis,
            "get_ControlElectronics" => controlElectronics,
            _ => null
        });
        // GetAxisProperties hands out this container, which carries the medium performance that
        // the view model must display.
        var properties = new AxisPropertyContainer { Performance = PerformanceConstants.Medium_125_125 };
        // Reports SC and BP as the unit's function modules, and no other module.
        var controlUnit = Fake<IControlUnitAdapter>.Of((name, _) => name switch
        {
            "get_Id" => "cu1",
            "get_ParentId" => "ce1",
            "GetAxisProperties" => properties,
            "GetFunctionModules" => new[] { CeFunctionModule.SC, CeFunctionModule.BP }.ToList(),
            _ => null
        });
        // Translation echoes the text id, so displayed texts compare as ids.
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? args[0] : null);
        var functionModules = new FunctionModuleContainerFactory(project, null);

        // The controller gets an empty function-module sequence and nulls for three of its
        // dependencies.
        var controller = new AxisPropertiesController(Fake<IChangeObserver>.Of(), controlUnit, project, "axis1",
            Enumerable.Empty<CeFunctionModule>(), null, null, null, functionModules);
        var viewModel = new AxisPropertiesViewModel(controller, functionModules, "axis1", globalization, null, null);
        // Initialize loads everything from the controller before any test reads a property.
        viewModel.Initialize();
        return (viewModel, properties);
    }

    [Fact]
    public void AxisPropertiesViewModel_shows_the_axis_settings_that_its_controller_reads()
    {
        // STO and SLS together give one basic and one extended safety function, and the default
        // validation info must leave servo supported.
        var (viewModel, _) = CreateAxisProperties(SafetyFunctions.STO | SafetyFunctions.SLS, new ControlModeValidationInfo());

        // Axis types from the project, the one the axis has selected.
        Assert.Equal(new[] { AxisType.PlcS71500SpeedAxis, AxisType.PlcS71500PositionAxis },
            viewModel.AvailableAxisTypes.Select(t => t.TstAxisType!.Value));
        Assert.Equal(AxisType.PlcS71500PositionAxis, viewModel.SelectedAxisType.TstAxisType);
        Assert.True(viewModel.HasAvailableAxisTypes);

        // Control modes as text ids in enum order, servo selected and supported.
        Assert.Equal(new[] { "ID_CU_ControlMethod_Servo", "ID_CU_ControlMethod_Vector" }, viewModel.AvailableControlModes);
        Assert.Equal("ID_CU_ControlMethod_Servo", viewModel.SelectedControlMode);
        Assert.True(viewModel.IsControlModeSupported);

        // The stored 5 kHz, which the converter does not offer, is kept between 4 and 8 kHz and selected.
        Assert.Equal(new int?[] { 4000, 5000, 8000 }, viewModel.AvailablePulseFrequencies.Select(p => p.Key));
        // 5000 sits at index 1 of the list 4000, 5000, 8000, and the selected index must point
        // there.
        Assert.Equal(5000, viewModel.AvailablePulseFrequencies[viewModel.SelectedPulseFrequencyIndex].Key);

        // The performance stored with the axis; only the offered function modules (setpoint channel, basic positioner).
        Assert.Equal("Sizer_ID_CU_Performance_Medium_125_125", viewModel.SelectedPerformance);
        Assert.NotNull(viewModel.SetpointChanel);
        Assert.NotNull(viewModel.BasicPositioner);
        Assert.Null(viewModel.ExtendedBrakeControl);
        Assert.Null(viewModel.TechnologyController);

        // Safety: one category each for the basic (STO) and extended (SLS) functions.
        Assert.Equal(2, viewModel.SelectedSafetyCategories.Count);
        Assert.All(viewModel.SelectedSafetyCategories, category => Assert.Single(category.Functions));
    }

    [Fact]
    public void AxisPropertiesViewModel_marks_an_incompatible_control_mode_and_shows_no_safety_without_functions()
    {
        // With no safety functions and a motor-incompatibility error, the control mode must be
        // flagged unsupported and no safety category listed.
        var (viewModel, _) = CreateAxisProperties(SafetyFunctions.None, new ControlModeValidationInfo { MotorNotCompatibleError = true });

        Assert.False(viewModel.IsControlModeSupported);
        Assert.Empty(viewModel.SelectedSafetyCategories);
    }
}
