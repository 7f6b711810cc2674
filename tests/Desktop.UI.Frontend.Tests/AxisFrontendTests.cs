// Job of the axis UI frontend (102): the technology view model computes what its screen shows from its controller (101).
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.Transformation.Descriptors;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Services.Tests;
using Xunit;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;

namespace Desktop.UI.Frontend.Tests;

/// <summary>
/// Checks that the technology view model selects the list entries that match the portfolio's stored
/// values, and that it writes a newly picked fieldbus back through one transform and one save.
/// </summary>
public class AxisFrontendTests
{
    [Fact]
    public void TechnologyViewModel_selects_the_listed_options_that_the_portfolio_holds_and_saves_a_new_choice()
    {
        // Each portfolio getter returns one fixed setting, and any other member returns null.
        var portfolio = Fake<IPortfolioSettings>.Of((name, _) => name switch
        {
            "GetPortfolioFieldbus" => TechnologyFieldbus.AS_i,
            "GetPortfolioMotionControl" => TechnologyMotionControl.NumericalControl,
            "GetPortfolioRegenerativeBrake" => TechnologyRegenerativeBrake.DissipateBrakeResistor,
            "GetPortfolioNumericalControlType" => TechnologyNumericalControlType.HighlyProductiveMachineTools,
            "GetPortfolioSpeedControl" => TechnologySpeedControlMode.SensorlessSpeedControl,
            "GetSafetyFunctions" => SafetyFunctions.STO,
            _ => null
        });
        // A single-axis kind holding that portfolio, against which IsItUnderMultiAxis must be
        // false.
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis1",
            "GetPortfolioSettings" => portfolio,
            "GetAxisKind" => AxisKinds.SingleAxis,
            _ => null
        });
        var transforms = new List<PortfolioTransform>();
        var saved = 0;
        // Counts the Save calls on the saver, which every transform-controller call returns.
        var saver = Fake<IAxisTransformSaver>.Of((name, _) => { if (name == "Save") saved++; return null; });
        // Records each PortfolioTransform passed as the second argument of TransformAllInScope, so
        // the test sees exactly which change the view model requested.
        var transformController = Fake<IAxisTransformController>.Of((name, args) =>
        {
            if (name == "TransformAllInScope" && args[1] is PortfolioTransform transform) transforms.Add(transform);
            return saver;
        });
        var observer = Fake<IChangeObserver>.Of();

        // The controller and the view model share the same axis, transform controller and
        // observer, so a change made through the view model reaches the fakes above.
        var controller = new TechnologyController(axis, transformController, observer);
        var viewModel = new TechnologyViewModel(controller, axis, null, transformController, observer);
        // Initialize must run before the lists and the selected indexes are read.
        viewModel.Initialize();

        // Each selection is the position, in the list the screen shows, of the portfolio's value.
        Assert.Equal("ID_Technology_Fieldbus_ASi", viewModel.Fieldbus[viewModel.SelectedFieldbus]);
        Assert.Equal("ID_Technology_MotionControl_Sinumerik", viewModel.MotionControl[viewModel.SelectedMotionControl]);
        Assert.Equal("ID_Energy_Dissipation_On_Braking_Resistor", viewModel.RegenerativeBraking[viewModel.SelectedRegenerativeBraking]);
        Assert.Equal("ID_Technology_NumericalControl_HighlyProductive", viewModel.NumericalContol[viewModel.SelectedNumericalControlType]);
        Assert.Equal("ID_Technology_SpeedControl_Sensorless", viewModel.SpeedControl[viewModel.SelectedSpeedControl]);
        // The numerical control list shows only while motion control is numerical control.
        Assert.True(viewModel.NumericalControlVisible);
        Assert.False(viewModel.IsItUnderMultiAxis);

        // Picking "Profibus" on the screen stores that fieldbus through the axis transform.
        viewModel.SelectedFieldbus = viewModel.Fieldbus.IndexOf("ID_Technology_Fieldbus_Profibus");
        Assert.Equal(new ChangeFieldBus(TechnologyFieldbus.Profibus_dp), Assert.Single(transforms));
        Assert.Equal(1, saved);
    }
}
