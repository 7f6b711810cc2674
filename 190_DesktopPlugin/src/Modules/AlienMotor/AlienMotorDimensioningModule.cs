/*
 * Shows the dimensioning page for a device whose axis uses an alien motor. When the page is shown,
 * it finds the axis that owns the device in the resolved project and builds a controller for that
 * axis through the controller factory. It then wraps the controller in an initialized
 * DimensioningViewModel. When the page is hidden, the shared hide helper runs and the cached axis
 * is cleared, so a fresh axis is looked up on every show.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Frontend.Alien.ViewModels;

namespace Desktop.Plugin.Modules.AlienMotor;

internal class AlienMotorDimensioningModule : DeviceModuleBase
{
    public ISizerNavigationService NavigationService { get; set; } = null!;

    /// <summary>
    /// Because of `new`, this property hides the inherited one, so code that reaches the module
    /// through a DeviceModuleBase reference sees the base member, not this one.
    /// </summary>
    public new ISizerPluginPopUpService PopupService { get; set; } = null!;

    public IFeatureService FeaturesService { get; set; } = null!;
    
    public new ISizerGlobalization Globalization { get; set; } = null!;

    public override string GetTitle(CultureInfo culture)
    {
        // The title text is looked up by key through the resolved globalization service, not
        // through the culture argument.
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Dimension", true);
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    private IAxis? _axis;
    
    private IChangeObserver? _changeObserver;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
        // Clearing the axis releases the module's hold on the axis of a page that is no longer
        // shown; OnShowViewModel assigns it again before use.
        _axis = null;
    }

    protected override INotifyPropertyChanged? OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<IProject>();
        // The axis is found through the device id, so a device that belongs to no axis gives null
        // here and reaches the throw below.
        _axis = project.GetAxisByDevice(device.Id);
        _changeObserver = Resolver.Resolve<IChangeObserver>();

        // A missing axis fails the show with InvalidOperationException rather than returning null,
        // and _axis stays null.
        if (_axis == null)
        {
            throw new InvalidOperationException("Could not find axis in project");
        }

        var solutionType = _axis.GetPortfolioSettings().GetMotorSolution();

        // A new controller is created for each show, so every view model works with its own
        // controller for the current axis.
        var alienMotorController = Resolver.Resolve<IControllerFactory>().Create(_axis);
        
        var vm = new DimensioningViewModel(
            alienMotorController,
            _axis, 
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<ISizerNavigator>());
        // Initialize runs before the view model is returned to the host.
        vm.Initialize();

        return vm;
    }
}
