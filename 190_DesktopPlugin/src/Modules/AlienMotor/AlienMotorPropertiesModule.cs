/*
 * Shows the properties page for a device only when its axis holds an alien motor. The page is
 * built from two sub-view-models that share the axis and one change observer: a sum-state view
 * built on SumStateController, and a product-articles view built on
 * AlienMotorProductArticlesController together with the datasheet service. Both are handed to
 * AlienMotorPropertiesViewModel and initialized with it. The visibility check finds the axis
 * through the device id, while the show step finds it through the id of the device's group. Hiding
 * the page runs the shared helper and forgets the axis.
 */
using System;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Frontend;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Alien;
using Cyravex.Plugin;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Desktop.Motor.UI.Frontend.ViewModels;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Desktop.Motor.UI.Frontend.Alien.ViewModels;

namespace Desktop.Plugin.Modules.AlienMotor;

internal class AlienMotorPropertiesModule : DevicePropertiesModuleBase
{
    private IAxis? _axis;
    
    /// <summary>
    /// The page is visible only when an axis is found and GetAlienMotor returns a motor; a null
    /// axis stops at `?.` and leaves visible false.
    /// </summary>
    public override bool IsVisible(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<IProject>();
        var axis = project.GetAxisByDevice(device.Id);
        var visible = false;

        var alienMotor = axis?.GetAlienMotor();

        if (alienMotor != null)
        {
            visible = true;
        }
        
        return visible;
    }

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
        _axis = null;
    }

    protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<IProject>();
        var navigator = Resolver.Resolve<ISizerNavigator>();
        var group = device.GetGroup();
        var globalization = Resolver.Resolve<ISizerDesktopGlobalization>();

        // A device that has no group is treated as an error and ends the show with
        // InvalidOperationException.
        if (group == null)
        {
            throw new InvalidOperationException("Could not find group in which device should be");
        }
        // Unlike IsVisible, the axis is looked up by the group id here, not by the device id.
        _axis = project.GetAxis(group.Id);

        if (_axis == null)
        {
            // When the group has no axis, no view model is created and the host receives null.
            return null;
        }

        // One observer instance is passed to both controllers and to the page view model, so all
        // three report to and hear from the same observer.
        var changeObserver = Resolver.Resolve<IChangeObserver>();

        var sumStateController = new SumStateController(_axis, changeObserver);
        var sumStateViewModel = new SumStateViewModel(globalization, sumStateController);
            
        var productArticlesController = new AlienMotorProductArticlesController(_axis, changeObserver);
        var productArticlesViewModel =
            new ProductArticlesViewModel(globalization,
                productArticlesController, Resolver.Resolve<IDownloadableDatasheet>());
            
        // The module type passed is SizerModule.AlienMotorProperties. It is the same for every device
        // shown by this page.
        var vm = new AlienMotorPropertiesViewModel(_axis, navigator, sumStateViewModel, productArticlesViewModel, SizerModule.AlienMotorProperties, changeObserver);

        // The sub-view-models are only constructed above; this Initialize call on the page view
        // model comes last, after everything is wired.
        vm.Initialize();
        return vm;
    }
}
