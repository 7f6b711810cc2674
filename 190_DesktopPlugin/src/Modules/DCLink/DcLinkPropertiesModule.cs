/*
 * Builds the properties page for a DC link group, with the device list turned off through
 * ShowDevices. OnShow finds the DC link by group id and wraps it in a DCLinkControllerStrategy. It
 * passes that strategy, with resolved services, into a DCLinkController, then hands the DC link
 * and controller to a DCLinkPropertiesViewModel, which is initialized before it is returned.
 * OnChange is empty, so graph changes are not passed on by this module.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.UI.Backend;
using Desktop.DCLink.UI.Frontend.ViewModels;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Plugin.Modules.DCLink;

[SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
public class DcLinkPropertiesModule : CustomGroupPropertiesModule
{
    public IInstanceProvider Resolver { get; set; }

    public override bool ShowDevices => false;

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DCLink_Properties", true);
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        var project = Resolver.Resolve<IProject>();

        // A null group gives a null id through the null-conditional access. The ! only suppresses
        // the nullable warning and adds no runtime check.
        var dcLink = project.GetDCLinkById((string)group?.Id)!;

        var dcLinkControllerStrategy = new DCLinkControllerStrategy(
            dcLink,
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IDimSpecProviderFactory>()
        );

        // The controller receives the strategy built above rather than the DC link itself. It also
        // gets a project resolved here and a logger that is null when no logging service is
        // resolved.
        var dcLinkController = new DCLinkController(
            Resolver.Resolve<IProject>(),
            Resolver.Resolve<Shared.DCLink.Infrastructure.Factories.Interfaces.IConverterForDcLinkFactory>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            dcLinkControllerStrategy,
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller")
        );

        var viewModel = new DCLinkPropertiesViewModel(
            dcLink,
            dcLinkController,
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<ISizerDesktopGlobalization>()
        );
        // Initialized before return, after both the DC link and its controller are in place.
        viewModel.Initialize();

        return viewModel;
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }
}
