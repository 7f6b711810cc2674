/*
 * Supplies the braking-requirements page for the axis a device belongs to. OnShowViewModel reaches
 * the axis through the device's group id. It builds a BrakingRequirementsViewModel with the
 * motion-profile calculation service and calculator factory, globalization, the navigator, the
 * change observer and a controller logger, and initializes it before returning it. OnHideViewModel
 * hands the view model to SizerModuleHelper.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.Infrastructure.Factories;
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

internal class MotionProfileBrakingRequirementsModule : DeviceModuleBase
{
    public override string GetTitle(CultureInfo culture)
    {
        // The title is the translation of the braking-requirements resource key, and the culture
        // argument is not used.
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_BrakingRequirements");
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
        var group = device.GetGroup();

        // A device outside any group, or a group with no matching axis, yields null and no page.
        if (group == null) return null;

        var axis = project.GetAxis(group.Id);

        if (axis == null) return null;

        var viewModel = new BrakingRequirementsViewModel(
          axis,
          Resolver.Resolve<ISizerDesktopGlobalization>(),
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
          Resolver.Resolve<Common.Infrastructure.Commons.Observer.IChangeObserver>(),
          Resolver.Resolve<IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult>>(),
          Resolver.Resolve<IMotionProfileCalculatorFactory>(),
          Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller")
          );

        viewModel.Initialize();

        return viewModel;
    }

    /// <summary>
    /// Listed with the dimensioning modules, like the configure pages.
    /// </summary>
    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

}
