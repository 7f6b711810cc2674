/*
 * Supplies the configure view for a spindle-with-load-points device. When shown, it walks from the
 * device to its group and then to the project axis with that group's Id. It builds the
 * configuration view model from that axis plus services taken from Resolver, and initializes it. A
 * missing device, group or axis yields null instead of a view model. Hiding hands the view model
 * to SizerModuleHelper for deinitialization and disposal.
 */
using System.ComponentModel;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Frontend.SpindleWithLoadPoints.ViewModels;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Plugin.Modules.SpindleWithLoadPoints;

internal class SpindleWithLoadPointsConfigurationModule
    : DeviceModuleBase
{
    /// <summary>
    /// Passed into each new view model as it stands at show time; if it was never set, null is
    /// passed.
    /// </summary>
    public ISizerPluginPopUpService PopupService { get; set; }

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_Configure", true);
    }

    public override string Category => DeviceModuleTypes.DimensioningType;

    protected override void OnHideViewModel(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    protected override INotifyPropertyChanged OnShowViewModel(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return null;
        }

        IReadOnlyGroup group = device.GetGroup();
        if (group == null)
        {
            return null;
        }

        // The axis is found by the group's Id, not by the device's Id.
        IAxis axis = Resolver.Resolve<IProject>().GetAxis(
            group.Id);
        if (axis == null)
        {
            return null;
        }

        // The logger argument is null when no ISizerLogging is resolved, because of the
        // null-conditional call.
        SpindleWithLoadPointsConfigurationViewModel viewModel = new(axis,
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            PopupService,
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<ISS_CalculateObjectData>(),
            Resolver.Resolve<ISS_CalculateGeneralInertia>(),
            Resolver.Resolve<IChangeObserver>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
            Resolver.Resolve<IMechanicalSystemCalculatorFactory>(),
            Resolver.Resolve<IServiceBase<CalculateMechanicalSystemInput, CalculateMechanicalSystemResult>>());

        // Initialize runs before the view model is returned; on hide, HandleOnHide calls
        // Deinitialize if the view model is an IViewModel.
        viewModel.Initialize();

        return viewModel;
    }
}
