/*
 * Supplies the motion-profile configure page for the axis a device belongs to. OnShowViewModel
 * resolves the project, reaches the axis through the device's group id, and stores it in _axis. It
 * builds and initializes a ConfigurationViewModel that receives both the project and the axis,
 * plus curve-creation and motion-profile services, factories, globalization, logging, navigation,
 * the change observer and the pop-up service. OnHideViewModel hands the view model to
 * SizerModuleHelper and then drops _axis.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Frontend.MotionProfile.ViewModels;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using System.ComponentModel;
using System.Globalization;

namespace Desktop.Plugin.Modules.Mechanics;

internal class MotionProfileConfigurationModule : DeviceModuleBase
{
    /// <summary>
    /// Holds the axis of the page currently shown. It is set on show, left null when no axis is
    /// found, and cleared on hide.
    /// </summary>
    private Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis _axis;

    public ISizerPluginPopUpService PopupService { get; set; }

    public INavigationService NavigationService { get; set; }

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure");
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
        // Cleared after the helper runs, so the module keeps no axis once the page is hidden.
        _axis = null;
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
        var group = device.GetGroup();

        if (group == null) return null;

        _axis = project.GetAxis(group.Id);

        if (_axis == null) return null;


        // The pop-up service passed here comes from Resolver, not from the PopupService property.
        var viewModel = new ConfigurationViewModel(
          project,
          _axis,
          Resolver.Resolve<IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>>(),
          Resolver.Resolve<ISizerDesktopGlobalization>(),
          Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>(),
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
          Resolver.Resolve<IMechanicalSystemCalculatorFactory>(),
          Resolver.Resolve<IMotorDataForMotionProfileFactory>(),
          Resolver.Resolve<Common.Infrastructure.Commons.Observer.IChangeObserver>(),
          Resolver.Resolve<ISizerPluginPopUpService>(),
          Resolver.Resolve<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>>(),
          Resolver.Resolve<IMotionProfileCalculatorFactory>()
          );


        viewModel.Initialize();

        return viewModel;
    }
}
