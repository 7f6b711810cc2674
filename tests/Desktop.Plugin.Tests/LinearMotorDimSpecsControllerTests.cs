/*
 * Builds a linear motor dimensioning controller from its factory over a stubbed axis and motor,
 * then checks three things in order. It loads the motor's stored specs. Only a changed value asks
 * the article-update factory for a controller. Writes reach the motor in call order. The motor
 * stub records each setter call as its name plus arguments, and the update factory stub keeps the
 * specs it was last asked for, so each step can be checked right after it runs.
 */
using System.Collections.Generic;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Motor.UI.Backend.LinearMotor;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The linear motor's dimensioning specifications, through the controller factory that 190's DependencyBuilder registers
/// (the plug-in's BuildDependencies itself loads WPF types when it is compiled, so the plug-in is not configured here).
/// </summary>
public class LinearMotorDimSpecsControllerTests
{
    [Fact]
    public void Controller_reads_the_motor_specs_offers_an_article_update_for_a_change_and_writes_the_motor()
    {
        var written = new List<string>();
        // The values asserted after Initialize (water cooling, the 1.5 distance and both
        // precision-cooler flags set) all come from this record, because the motor stub returns it
        // for every GetLinearMotorDimSpecs call.
        var specs = new LinearMotorDimSpecs(CoolingMethodLinearMotor.WaterCooling, true, 1.5, SecondarySectionConfiguration.Standard, false, 0.0009);
        // Members not named here answer null. The setter entries drop their last argument through
        // args[..^1] before joining, so SetPrecisionCoolerNeeded(false, []) is logged as
        // "SetPrecisionCoolerNeeded:False".
        var motor = Fake<IMotor>.Of((name, args) => name switch
        {
            "get_Id" => "motor1",
            "GetLinearMotorDimSpecs" => specs,
            "SetPrecisionCoolerNeeded" or "SetCoolingMethodLinearMotor" => Record(written, $"{name}:{string.Join(",", args[..^1])}"),
            _ => null
        });
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis1",
            "GetMotor" => motor,
            _ => null
        });
        var updateController = Fake<INewUpdateArticleController>.Of();
        LinearMotorDimSpecs requested = null;
        // Every call on this factory, whatever its name, takes its second argument as the
        // requested specs and returns the same update controller, so requested always holds the
        // latest request.
        var updateFactory = Fake<INewUpdateMotorArticleControllerFactory>.Of((name, args) =>
        {
            requested = (LinearMotorDimSpecs)args[1];
            return updateController;
        });
        var factory = new LinearMotorDimSpecsControllerFactory(Fake<IChangeObserver>.Of(), updateFactory,
            Fake<ICalculateTraversingDistanceInputFactory>.Of(),
            Fake<IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>>.Of());

        var controller = factory.Create(axis);
        var changes = 0;
        // Subscribed before Initialize, so the one change raised while loading is counted.
        controller.DimSpecsValueChanged += (_, _) => changes++;
        controller.Initialize();

        Assert.Equal(1, changes);
        var information = controller.LinearMotorDimSpecsInformation;
        Assert.True(information.PrecisionCoolerAvailable);
        Assert.True(information.PrecisionCoolerNeeded);
        Assert.Equal(1.5, information.MaxTraversingDistance!.Value.Value);
        Assert.Equal(CoolingMethodLinearMotor.WaterCooling, information.CoolingMethodLinearMotorDimSpec.SelectedValue);
        Assert.Null(controller.TraversingDistanceFromLinearFeeder);

        // The stored value echoed back by the screen needs no article update; a change does, for the changed specs.
        Assert.False(controller.GetUpdateArticleController4PrecisionCooler(true).selectionPossible);
        var (possible, update) = controller.GetUpdateArticleController4PrecisionCooler(false);
        Assert.True(possible);
        Assert.Same(updateController, update);
        Assert.False(requested.PrecisionCoolerNeeded);
        controller.SetPrecisionCoolerNeeded(false, []);

        // Self cooling has no precision cooler: the change drops it and sets the self-cooled default air gap.
        var (coolingPossible, _) = information.CoolingMethodLinearMotorDimSpec.CreateUpdateArticleController(CoolingMethodLinearMotor.SelfCooling);
        Assert.True(coolingPossible);
        Assert.False(requested.PrecisionCoolerNeeded);
        information.CoolingMethodLinearMotorDimSpec.Write(CoolingMethodLinearMotor.SelfCooling, []);

        // The expected order follows the writes above: first the precision cooler, then the
        // cooling method with the further values that the controller derived for it.
        Assert.Equal(["SetPrecisionCoolerNeeded:False", "SetCoolingMethodLinearMotor:SelfCooling,False,0.0008"], written);
        controller.Deinitialize();
    }

    /// <summary>
    /// Stands in for the motor's setters: it logs the call and returns null, which the stub hands
    /// back as the setter's result.
    /// </summary>
    private static object Record(List<string> calls, string call)
    {
        calls.Add(call);
        return null;
    }
}
