/*
 * Supplies the configure page for the mechanical data of the axis a device belongs to.
 * OnShowViewModel goes from the device to its group, loads the axis with the group id from the
 * resolved project, and keeps it in _axis. It then builds and initializes a
 * MechanicalDataConfigurationViewModel from that axis and from radial-force, object-data, inertia
 * and mechanical-system services. The other inputs are discretizer and calculator factories,
 * globalization, navigation, the change observer, a controller logger and PopupService.
 * OnHideViewModel hands the view model to SizerModuleHelper.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce;
using System.ComponentModel;
using System.Globalization;

namespace Desktop.Plugin.Modules.Mechanics;

internal class MechanicalDataConfigurationModule : DeviceModuleBase
{
    /// <summary>
    /// Holds the axis of the most recently shown device. It is overwritten on each show, and set to
    /// null when the lookup finds no axis.
    /// </summary>
    private Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis _axis;

    /// <summary>
    /// Set from outside the module and passed to the view model as is, so the view model receives
    /// null unless it is assigned before the first show.
    /// </summary>
    public ISizerPluginPopUpService PopupService { get; set; }

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure");
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }


    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        var project = Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>();
        // The device is dereferenced without a null check, so callers must pass a device.
        var group = device.GetGroup();

        if (group == null) return null;

        _axis = project.GetAxis(group.Id);

        if (_axis == null) return null;

        var viewModel = new MechanicalDataConfigurationViewModel(
          _axis,
          Resolver.Resolve<ISizerDesktopGlobalization>(),
          PopupService,
          Resolver.Resolve<ISS_ValidateRadialForce>(),
          Resolver.Resolve<Common.UI.Frontend.ISizerNavigator>(),
          Resolver.Resolve<ISS_CalculateObjectData>(),
          Resolver.Resolve<ISS_CalculateGeneralInertia>(),
          Resolver.Resolve<Common.Infrastructure.Commons.Observer.IChangeObserver>(),
          Resolver.Resolve<Siemens.Sizer.Logging.Interfaces.ISizerLogging>()?.GetLogger("Controller"),
          Resolver.Resolve<ILoadDiscretizerFactory>(),
          Resolver.Resolve<IMechanicalSystemCalculatorFactory>(),
          Resolver.Resolve<IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>>(),
          Resolver.Resolve<IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>>()
          );

        viewModel.Initialize();

        return viewModel;
    }
}
