/*
 * Shows the arrangement page for a DC link group and swaps the inner arrangement view whenever the
 * DC link's drive type changes. OnShow stores the project and group id in fields, reads the
 * current type, builds one ArrangementViewModel from many resolved services and remembers the type
 * it was built with. OnChange reads the type again through the same fields and, only when it
 * differs from the remembered one, tells the stored view model to switch and updates the
 * remembered type. Because OnChange uses _model, _project and _dcLinkId, it relies on OnShow
 * having run first on this instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.ApplicationServices.SS_GetCapacitorModule;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;
using System.ComponentModel;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;
using Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;
using Shared.DCLink.DomainServices.Helpers;

namespace Desktop.Plugin.Modules.DCLink;

[SuppressMessage("Minor Code Smell", "S101: Type names should comply with a naming convention", Justification = "Compatibility")]
public class DcLinkArrangementModule : PluginGroupModule
{
    public IInstanceProvider Resolver { get; set; }

    /// <summary>
    /// Holds the view model from the latest OnShow. OnChange acts on this field rather than on the
    /// viewModel argument it receives.
    /// </summary>
    private ArrangementViewModel _model;
    private IProject? _project;
    private string? _dcLinkId;
    /// <summary>
    /// Last drive type applied to _model. Null is a valid value here, so a change from null to a
    /// type, or from a type to null, also counts as a change.
    /// </summary>
    private AxisDriveType? _previousDCLinkType;

    public override string Category => Desktop.Common.PlugIn.Types.DeviceModuleTypes.ConfigurationType;

    public override string GetTitle(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_DcLink_DcLinkArrangementTitle", true);
    }

    public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
    {
        // Check if the DC link type has changed and if so, let the view model change its arrangement view model
        var currentAxisType = GetCurrentDCLinkType();

        // Example: if the view was built with type A and a change leaves it at A, nothing is
        // called. A change to B switches the view once and stores B, so repeated notifications
        // that still report B do nothing further.
        if (currentAxisType != _previousDCLinkType)
        {
            _model.ChangeArrangementViewModel(currentAxisType);
            _previousDCLinkType = currentAxisType;
        }
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup group)
    {
        return true;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyExtensibleGroup group)
    {
        _project = Resolver.Resolve<IProject>();
        // The null-conditional access gives a null id for a null group. It is stored as is and
        // later dereferenced with ! in GetCurrentDCLinkType.
        _dcLinkId = (string)group?.Id;
        var currentAxisType = GetCurrentDCLinkType();

        _model = new ArrangementViewModel(
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.Observer.IChangeObserver>(),
            _project,
            _dcLinkId!,
            currentAxisType,
            Resolver.Resolve<ISS_GetDcLinkArrangement>(),
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationInput, Shared.Common.ApplicationServices.General.SS_GetConfiguration.GetConfigurationResult>>(),
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationInput, Shared.Common.DomainServices.Commons.ConfigurationEngine.ChangeConfigurationResult>>(),
            Resolver.Resolve<Shared.Common.ApplicationServices.Commons.IServiceBase<GetCapacitorModuleInput, GetCapacitorModuleResult>>(),
            Resolver.Resolve<ISS_GetBrakingResistorConfigData>(),
            Resolver.Resolve<ISS_GetBrakingModuleCatalogData>(),
            Resolver.Resolve<IDBAdapterForFreqConv>(),
            Resolver.Resolve<IUnitGlobalization>(),
            Resolver.Resolve<IUnitConverter>(),
            Resolver.Resolve<ISizerDesktopGlobalization>(),
            Resolver.Resolve<ISizerNavigator>(),
            Resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>(),
            Resolver.Resolve<Desktop.Common.Infrastructure.Commons.DownloadableDatasheet.IDownloadableDatasheet>(),
            Resolver.Resolve<ISizerLogging>()?.GetLogger("Controller"),
            Resolver.Resolve<IFeatureToggleState>(),
            Resolver.Resolve<ICsmTemporaryIdProvider>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IArrangementInputCollector>(),
            Resolver.Resolve<Desktop.DCLink.Infrastructure.Factories.IDimSpecProviderFactory>()
        );

        // Recorded right after construction so that the first OnChange compares against the type
        // the view model was created with.
        _previousDCLinkType = currentAxisType;

        _model.Initialize();
        return _model;
    }

    public override void OnHide(INotifyPropertyChanged viewModel)
    {
        SizerModuleHelper.HandleOnHide(viewModel);
    }

    private AxisDriveType? GetCurrentDCLinkType()
    {
        // Reads through the stored fields, so it only works after OnShow has set them. The type is
        // fetched from the project again on every call rather than cached.
        var dcLink = _project!.GetDCLinkById(_dcLinkId!);
        return dcLink.GetDCLinkType();
    }
}
