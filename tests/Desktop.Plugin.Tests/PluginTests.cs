using System;
using System.Collections.Generic;
using System.Linq;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Plugin.SizerCore;
using Moq;
using Cyravex.Shared.FeatureFlag;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.CPD.LineSideDevices;
using Unity;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The drive-sizing plug-in as the shell configures it.
/// </summary>
public class PluginTests
{
    [Fact]
    public void Plugin_hands_its_line_side_device_provider_to_the_shared_container_for_the_control_panel_designer()
    {
        var host = new PluginHost();

        // 091 (the designer) resolves the provider from the shell's container: the plug-in's one instance.
        var provider = host.Container.Resolve<ILineSideDeviceProvider>();
        Assert.Same(provider, host.Container.Resolve<ILineSideDeviceProvider>());
        Assert.Equal("Sizer", provider.Source);
        Assert.True(provider.CanCreateLineSideDevice);
        if (host.ModulesWithoutWpf != null)
        {
            // Here (no WPF runtime) OnConfigured stops where a module provider reaches a WPF type.
            Assert.NotNull(host.ModulesWithoutWpf.StackTrace);
        }
    }

    [Fact]
    public void Dependencies_as_the_plugin_builds_them_resolve_a_drive_controller_that_reads_the_linear_motor()
    {
        // The chain of SizerDesktopPlugin.Configure.
        var dependencies = new DependencyBuilder().BuildFeatureToggleDependencies(new Mock<IFeatureService>().Object)
                                                  .BuildDependencies()
                                                  .BuildConfigurationEngineDependencies()
                                                  // The load side (traversing distance of a linear feeder) is not part of this axis.
                                                  .RegisterInstance(Fake<ICalculateTraversingDistanceInputFactory>.Of());
        var factory = (ILinearMotorDimSpecsControllerFactory)dependencies.ServiceProvider.GetService(typeof(ILinearMotorDimSpecsControllerFactory));
        Assert.NotNull(factory);

        var written = new List<string>();
        var specs = new LinearMotorDimSpecs(CoolingMethodLinearMotor.WaterCooling, true, 1.5, SecondarySectionConfiguration.Standard, false, 0.0009);
        var motor = Fake<IMotor>.Of((name, args) => name switch
        {
            "get_Id" => "motor1",
            "GetLinearMotorDimSpecs" => specs,
            "SetPrecisionCoolerNeeded" => Record(written, $"{name}:{args[0]}"),
            _ => null
        });
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "get_Id" => "axis1",
            "GetMotor" => motor,
            _ => null
        });

        var controller = factory.Create(axis);
        var changes = 0;
        controller.DimSpecsValueChanged += (_, _) => changes++;
        controller.Initialize();

        Assert.Equal(1, changes);
        var information = controller.LinearMotorDimSpecsInformation;
        Assert.True(information.PrecisionCoolerAvailable);
        Assert.True(information.PrecisionCoolerNeeded);
        Assert.Equal(1.5, information.MaxTraversingDistance!.Value.Value);
        Assert.Equal(CoolingMethodLinearMotor.WaterCooling, information.CoolingMethodLinearMotorDimSpec.SelectedValue);
        // The stored value echoed back needs no article update; a change does.
        Assert.False(controller.GetUpdateArticleController4PrecisionCooler(true).selectionPossible);
        controller.SetPrecisionCoolerNeeded(false, []);
        Assert.Equal(["SetPrecisionCoolerNeeded:False"], written);
        controller.Deinitialize();
    }

    private static object Record(List<string> calls, string call)
    {
        calls.Add(call);
        return null;
    }
}
