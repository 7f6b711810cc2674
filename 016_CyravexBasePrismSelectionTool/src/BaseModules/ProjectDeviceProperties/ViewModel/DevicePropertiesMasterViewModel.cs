// DevicePropertiesMasterViewModel: the properties page of a selected device (details, heading, property grid and the
// project part), written from ProjectDevicePropertiesPresenterFactory like the project and solution master view models.
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.DesignPatterns;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ViewModel;

[Hosting(HostingScope.LocalObject)]
internal class DevicePropertiesMasterViewModel : ViewModelBase, IObserver, IPropertiesPresenter
{
    /// <summary>
    /// The shared model of the selected item. Its SummaryItem decides whether device details exist,
    /// and its locale text and change tracking drive the refreshes below.
    /// </summary>
    private readonly ProjectDevicePropertiesModel _projectDevicePropertiesModel;
    private readonly PropertiesPresenterMetaInfos _metaInfos;
    private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
    private readonly IKeyboardService _keyboardService;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
    private readonly IPluginRepository _pluginRepository;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;

    /// <summary>
    /// These four child view models are created only in Refresh and set back to null by Reset.
    /// </summary>
    private ViewModelBase _deviceDetailsViewModel;
    private ViewModelBase _projectDeviceInformationViewModel;
    private ViewModelBase _projectDevicePropertyGridViewModel;
    private ViewModelBase _projectDevicePropertiesProjectViewModel;

    public DevicePropertiesMasterViewModel(ProjectDevicePropertiesModel projectDevicePropertiesModel, PropertiesPresenterMetaInfos metaInfos,
        IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IKeyboardService keyboardService, IDialogService dialogService,
        IPopupService popupService, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository, ITextProvider<string> textProvider,
        ICommercialService commercialService, ITechnicalCompareService technicalCompareService)
    {
        _projectDevicePropertiesModel = projectDevicePropertiesModel;
        _metaInfos = metaInfos;
        _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
        _keyboardService = keyboardService;
        _dialogService = dialogService;
        _popupService = popupService;
        _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
        _pluginRepository = pluginRepository;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
    }

    /// <summary>
    /// Each setter raises PropertyChanged on every assignment, even when the value is unchanged.
    /// </summary>
    public ViewModelBase DeviceDetailsViewModel
    {
        get => _deviceDetailsViewModel;
        set
        {
            _deviceDetailsViewModel = value;
            OnPropertyChanged(nameof(DeviceDetailsViewModel));
        }
    }

    public ViewModelBase ProjectDeviceInformationViewModel
    {
        get => _projectDeviceInformationViewModel;
        set
        {
            _projectDeviceInformationViewModel = value;
            OnPropertyChanged(nameof(ProjectDeviceInformationViewModel));
        }
    }

    public ViewModelBase ProjectDevicePropertyGridViewModel
    {
        get => _projectDevicePropertyGridViewModel;
        set
        {
            _projectDevicePropertyGridViewModel = value;
            OnPropertyChanged(nameof(ProjectDevicePropertyGridViewModel));
        }
    }

    public ViewModelBase ProjectDevicePropertiesProjectViewModel
    {
        get => _projectDevicePropertiesProjectViewModel;
        set
        {
            _projectDevicePropertiesProjectViewModel = value;
            OnPropertyChanged(nameof(ProjectDevicePropertiesProjectViewModel));
        }
    }

    /// <summary>
    /// After a language change the same child instances are kept; only their bindings are told to
    /// re-read.
    /// </summary>
    private void OnLocaleTextChanged(CultureInfo newCultureInfo)
    {
        RefreshProperties();
    }

    /// <summary>
    /// Raises change for all four children without recreating them, so views pick up text and state
    /// changes inside them.
    /// </summary>
    private void RefreshProperties()
    {
        OnPropertyChanged(nameof(DeviceDetailsViewModel));
        OnPropertyChanged(nameof(ProjectDeviceInformationViewModel));
        OnPropertyChanged(nameof(ProjectDevicePropertyGridViewModel));
        OnPropertyChanged(nameof(ProjectDevicePropertiesProjectViewModel));
    }

    /// <summary>
    /// Called by the change-tracking manager once Refresh has attached this instance. The response
    /// is the same re-notification as for a locale change.
    /// </summary>
    public new void ObserverSubjectUpdated(object sender, object arg)
    {
        RefreshProperties();
    }

    /// <summary>
    /// Reset comes first so the old children are released and the handlers are detached. Without
    /// it, each Refresh would add another locale handler and another observer registration. Device
    /// details exist only when SummaryItem is a Device; otherwise that child stays null. Children
    /// are created, then refreshed, then announced, and only after that are the change sources
    /// subscribed.
    /// </summary>
    public override void Refresh()
    {
        Reset();

        if (_projectDevicePropertiesModel.SummaryItem is Device device)
        {
            DeviceDetailsViewModel = new DeviceDetailsViewModel(_projectDevicePropertiesModel, device, _metaInfos, _devicePropertiesStrategyRepository,
                _dialogService, _popupService, _pluginDeviceAnalyzer, _textProvider, _commercialService, _technicalCompareService, _pluginRepository);
        }

        ProjectDeviceInformationViewModel = new ProjectDeviceInformationViewModel(_projectDevicePropertiesModel, _keyboardService);
        ProjectDevicePropertyGridViewModel = new ProjectDevicePropertyGridViewModel(_projectDevicePropertiesModel, _metaInfos, _keyboardService);
        ProjectDevicePropertiesProjectViewModel = new ProjectDevicePropertiesProjectViewModel(_projectDevicePropertiesModel, _projectDevicePropertiesModel.SummaryItem, _metaInfos);

        DeviceDetailsViewModel?.Refresh();
        ProjectDeviceInformationViewModel.Refresh();
        ProjectDevicePropertyGridViewModel.Refresh();
        ProjectDevicePropertiesProjectViewModel.Refresh();

        RefreshProperties();
        _projectDevicePropertiesModel.LocaleText.TextChanged += OnLocaleTextChanged;
        _projectDevicePropertiesModel.ChangeTracking.Manager.Attach(this);
    }

    /// <summary>
    /// Releases everything Refresh set up. Device details are disposed while the other three are
    /// only reset. All four are then set to null, so a reset page binds to nothing until the next
    /// Refresh.
    /// </summary>
    public override void Reset()
    {
        _keyboardService?.ResetFocus();
        // Detaching and unsubscribing here keeps the model from calling into a page that has no
        // children.
        _projectDevicePropertiesModel.ChangeTracking.Manager.Detach(this);
        _projectDevicePropertiesModel.LocaleText.TextChanged -= OnLocaleTextChanged;
        DeviceDetailsViewModel?.Dispose();
        ProjectDevicePropertiesProjectViewModel?.Reset();
        ProjectDevicePropertyGridViewModel?.Reset();
        ProjectDeviceInformationViewModel?.Reset();
        DeviceDetailsViewModel = null;
        ProjectDevicePropertiesProjectViewModel = null;
        ProjectDevicePropertyGridViewModel = null;
        ProjectDeviceInformationViewModel = null;
    }

    /// <summary>
    /// Disposing goes through Reset, so the handlers are detached and the children released before
    /// the base class is disposed.
    /// </summary>
    public override void Dispose()
    {
        Reset();
        base.Dispose();
    }
}
