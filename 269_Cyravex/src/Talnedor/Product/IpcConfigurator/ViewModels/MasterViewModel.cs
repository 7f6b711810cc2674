/*
 * Builds and hosts an IPC configurator presenter for the device chosen in the selection state
 * machine. Refresh attaches to change tracking and reads the device from DevicesSelectedState. It
 * takes the device's first ordered Module article as _currentIpcArticle and asks the factory for a
 * presenter, subscribing to its Export, MlfbChanged and CreateIpcActionFire events. Those handlers
 * turn presenter events into UpdateConfiguredIpcMlfbCommand, CreateIpcCommand or a print-and-open
 * export. Change-tracking notifications push the article's MLFB back into the presenter, and Reset
 * undoes the subscriptions and disposes the presenter, so Refresh must run before any handler can
 * fire.
 */
namespace Cyravex.Talnedor.Product.IpcConfigurator.ViewModels;

using Business.SelectionTool.Model;
using Business.SelectionTool.Model.Extensions;
using Business.SelectionTool.Services;
using Business.SelectionTool.States;
using Business.ProductDefinition.Model;
using Business.ProductDefinition.Model.Structure;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Settings;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business;
using Cyravex.Business.Configuration;
using Cyravex.Business.Model;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.Shared;
using Cyravex.State;
using Cyravex.SelectionTool.Platform.Factories;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.Windows;
using Cyravex.Windows.Clipboard;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

internal class MasterViewModel : ModuleViewModelBase, IObserver
{
    /// <summary>
    /// Passed to the base constructor as the module name and also raised as a property-changed name
    /// in Refresh.
    /// </summary>
    public const string ApplikationModuleName = "IpcConfigurator";

    /// <summary>
    /// Returned by the factor delegate handed to the meta infos, so the presenter always receives
    /// 1.
    /// </summary>
    private const double DefaultGlobalPriceFactor = 1;

    private readonly ILocaleAppComponent _localeAppComponent;

    private readonly IIpcService _ipcService;

    private readonly IProductDefinitionGraphService _productDefinitionGraphService;

    private readonly IAppSettingsExtension _appSettingsExtension;

    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    private readonly IDialogService _dialogService;

    private readonly IPopupService _popupService;

    private readonly ISolutionGraph _solutionGraph;

    private readonly ITextAppComponent _textAppComponent;

    private readonly IPrintManager _printManager;

    private readonly IProductService _productService;

    private readonly ICommercialService _commercialService;

    private readonly IChangeTrackingService _changeTrackingService;

    private readonly IConfiguration _configuration;

    private readonly IClipboard _clipboard;

    /// <summary>
    /// Starts true; Refresh sets it true while building and back to false only once a presenter
    /// exists.
    /// </summary>
    private bool _isAppModuleUndefine = true;

    /// <summary>
    /// Set by DefineIpcConfigurator and read by the MLFB handlers and ObserverSubjectUpdated; if no
    /// device is selected it is not reassigned.
    /// </summary>
    private Module _currentIpcArticle;

    [ImportingConstructor]
    public MasterViewModel(

        IProductService productService,
        ILocaleAppComponent localeAppComponent,
        IIpcService ipcService,
        IAppSettingsExtension appSettingsExtension,
        IStateMachineClientBusiness stateMachineClientBusiness,
        IDialogService dialogService,
        IFactory<ISolutionGraph> solutionGraphFactory,
        ITextAppComponent textAppComponent,
        IPrintManager printManager,
        ICommercialService commercialService,
        IChangeTrackingService changeTrackingService,
        IPopupService popupService,
        IConfiguration configuration,
        IClipboard clipboard,
        IProductDefinitionGraphService graphService)
        : base(ApplikationModuleName, null, null)
    {
        _productService = productService;
        _localeAppComponent = localeAppComponent;

        _ipcService = ipcService;
        _appSettingsExtension = appSettingsExtension;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _dialogService = dialogService;
        // One solution graph instance is created here and shared by the presenter meta infos,
        // article lookup and project parent lookup.
        _solutionGraph = solutionGraphFactory.Create();
        _textAppComponent = textAppComponent;
        _printManager = printManager;
        _commercialService = commercialService;
        _changeTrackingService = changeTrackingService;
        _popupService = popupService;
        _configuration = configuration;
        _clipboard = clipboard;

        _productDefinitionGraphService = graphService;
    }

    /// <summary>
    /// Null until Refresh succeeds; Reset and Dispose set it back to null.
    /// </summary>
    public IIpcConfiguratorPresenter IpcConfigurator { get; private set; }

    public bool IsAppModuleUndefine
    {
        get => _isAppModuleUndefine;
        set
        {
            _isAppModuleUndefine = value;
            RaisePropertyChanged(nameof(IsAppModuleUndefine));
        }
    }

    private void AskForSinglePricePrint()
    {
        // Asks only when print meta info exists and prices are to be printed; otherwise
        // PrintWithSinglePrices keeps its previous value.
        if (IpcConfigurator?.IpcConfiguratorPrintMetaInfo is null || !IpcConfigurator.IpcConfiguratorPrintMetaInfo.PrintWithPrices)
        {
            return;
        }

        var currentDialogResult =
            _dialogService.ShowMessageBox(
                this,
                _textAppComponent.GetText("PrintDialog.PrintSinglePrice.Text"),
                _textAppComponent.GetText("PrintDialog.PrintSinglePrice.Header"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question);

        // Only Yes turns single prices on; No or closing the box turns them off.
        IpcConfigurator.IpcConfiguratorPrintMetaInfo.PrintWithSinglePrices = currentDialogResult == MessageBoxResult.Yes;
    }

    /// <summary>
    /// If no device is selected, IpcConfigurator is left untouched; otherwise it is replaced,
    /// possibly by null, and handlers are subscribed only to a non-null presenter.
    /// </summary>
    private void DefineIpcConfigurator(ConfiguratorModes configuratorMode)
    {
        var device = GetSelectedDevice();
        if (device == null)
        {
            return;
        }

        IpcConfigurator = DefineIpcConfigurator(device, configuratorMode);
        if (IpcConfigurator == null)
        {
            return;
        }

        IpcConfigurator.Export += OnIpcExport;
        IpcConfigurator.MlfbChanged += OnMlfbChanged;
        IpcConfigurator.CreateIpcActionFire += OnCreateIpcActionFire;
    }

    private IIpcConfiguratorPresenter DefineIpcConfigurator(Device device, ConfiguratorModes configuratorMode)
    {
        // Only the first ordered Module counts; a device without one yields null and no presenter.
        _currentIpcArticle = device.GetArticlesAllWithOrderOnly<Module>(_solutionGraph).FirstOrDefault();
        if (_currentIpcArticle == null)
        {
            return null;
        }
        string currentIpcMlfb = _currentIpcArticle.Mlfb;
        string currency = _commercialService.GetCommercialData(currentIpcMlfb)
            ?.Currency;
        // Falls back to "Euro" when there is no commercial data or its currency is null or empty.
        if (string.IsNullOrEmpty(currency))
        {
            currency = "Euro";
        }

        // The presenter gets all services and context through this single object, with currency,
        // CAPD path, device, MLFB and graph set afterwards by the initializer.
        IpcConfiguratorMetaInfos metaInfos = new(configuratorMode, device.DeviceTypeId,
            _productService, _localeAppComponent, _ipcService, _productDefinitionGraphService, _dialogService,
            _stateMachineClientBusiness, _textAppComponent, false, false, () => DefaultGlobalPriceFactor,
            _clipboard)
        {
            Currency = currency, CapdFilePath = _appSettingsExtension.IpcCapdFilePath,
            Device = device, CurrentMlfb = currentIpcMlfb, SolutionGraph = _solutionGraph,
            CommercialService = _commercialService, PopupService = _popupService
        };

        return IpcConfiguratorPresenterFactory.GetIpcConfiguratorPresenter(metaInfos);
    }

    public override void Dispose()
    {
        base.Dispose();

        IpcConfigurator?.Dispose();
        IpcConfigurator = null;
    }

    /// <summary>
    /// Returns an empty string when IsValid reports nothing, otherwise the localized names of the
    /// InformationOption items in the first reported entry only, joined with ", "; for options
    /// named A and B the result is "A, B".
    /// </summary>
    private string GetInvalidMlfbsAsText()
    {
        var invalidMlfbs = _ipcService.IsValid(IpcConfigurator.IpcMetaInfos.IpcTypeStructure);
        if (!invalidMlfbs.Any())
        {
            return string.Empty;
        }

        // OfType drops any value that is not an InformationOption, so other entries of that
        // collection never appear in the text.
        var texts = invalidMlfbs.First().Value.OfType<InformationOption>()
            .Select(item =>
                _ipcService.GetLocaleText(IpcConfigurator.IpcMetaInfos.IpcTypeStructure, item, TextTypes.Name));

        return string.Join(", ", texts);
    }

    private Device GetSelectedDevice()
    {
        // Returns null whenever the state machine holds no DevicesSelectedState.
        if (_stateMachineClientBusiness.GetState<DevicesSelectedState>() is
            { } state)
        {
            return state.Device;
        }

        return null;
    }

    /// <summary>
    /// Resolves the target project from the current SelectionState: the first selected object if it
    /// is a Project, else its Project parent in the solution graph, else null.
    /// </summary>
    private Project GetSelectedProject()
    {
        if (_stateMachineClientBusiness == null)
        {
            return null;
        }

        if (_stateMachineClientBusiness.GetCurrentState() is not SelectionState state)
        {
            return null;
        }

        var hostObject = state.SelectedObjects.FirstOrDefault();
        if (hostObject == null)
        {
            return null;
        }

        if (hostObject is Project project)
        {
            return project;
        }

        return _solutionGraph.GetParent<Project>(hostObject);
    }

    /// <summary>
    /// Exactly one of PropertiesToSet and PropertiesToRemove carries the IsInvalidIpcConfiguration
    /// key, so the flag is written with the invalid option names or cleared.
    /// </summary>
    private void InvokeUpdateIpcMlfbCommand(string newMlfb)
    {
        UpdateConfiguredIpcMlfbCommand updateConfiguredIpcMlfbCommand = new()
        {
            ProductDefinitionGraph = IpcConfigurator.IpcMetaInfos.IpcTypeStructure,
            Identifiable = _currentIpcArticle, Mlfb = newMlfb
        };

        // Validity is read from the presenter's current type structure rather than from newMlfb
        // itself.
        string invalidMlfbsAsText = GetInvalidMlfbsAsText();
        if (!string.IsNullOrEmpty(invalidMlfbsAsText))
        {
            updateConfiguredIpcMlfbCommand.PropertiesToSet =
                new Dictionary<string, object>
                {
                    { ArticleProperties.Keys.IsInvalidIpcConfiguration, invalidMlfbsAsText }
                };

            // An empty remove list keeps the command from clearing the flag it is setting.
            updateConfiguredIpcMlfbCommand.PropertiesToRemove = [];
        }
        else
        {
            updateConfiguredIpcMlfbCommand.PropertiesToSet = [];
            updateConfiguredIpcMlfbCommand.PropertiesToRemove = [ArticleProperties.Keys.IsInvalidIpcConfiguration];
        }

        updateConfiguredIpcMlfbCommand.Execute(null);
    }

    public IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args)
    {
        // Passes the subject through only when it is a nested enumerable; any other subject yields
        // null.
        return subject as IEnumerable<IEnumerable<object>>;
    }

    private void OnCreateIpcActionFire(string ipcType, string mlfb)
    {
        // Each missing input is logged as a warning and the action is dropped without creating
        // anything.
        if (string.IsNullOrEmpty(ipcType))
        {
            GLog.Warning($"Could not create new ipc. No {nameof(ipcType)} set", this);
            return;
        }

        if (string.IsNullOrEmpty(mlfb))
        {
            GLog.Warning($"Could not create new ipc. No {nameof(mlfb)} set", this);
            return;
        }

        var project = GetSelectedProject();
        if (project == null)
        {
            GLog.Warning("Could not create new ipc. No target project set", this);
            return;
        }

        // The new IPC is added under the project resolved from the current selection, not under
        // the configured device.
        CreateIpcCommand createIpcCommand = new()
        {
            Mlfb = mlfb,
            DeviceType = ipcType,
            Target = project
        };

        createIpcCommand.Execute(null);
    }

    private void OnIpcExport(PrintFormats printFormat)
    {
        var device = GetSelectedDevice();
        if (device == null)
        {
            return;
        }

        // Asked before the save dialog, so the choice is made even if the user then cancels.
        AskForSinglePricePrint();

        // Any format other than Pdf is written as docx.
        var fileExtension = printFormat == PrintFormats.Pdf
            ? "pdf"
            : "docx";
        var defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        var filename = device.Name;

        var saveFileDialog = _dialogService.CreateSaveFileDialog(
                                fileExtension,
                                "",
                                defaultPath,
                                filename);

        // Cancelling the dialog ends the export without printing.
        if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }

        var printOptions = new PrintOptions(false, true)
        {
            TargetPath = saveFileDialog.FileName,
            TargetFormat = printFormat,
            PrintPageNumbers = true,
            ReportName = _ipcService.GetLocaleText("IpcConfigurator.IpcConfigurator")
        };
        // Errors from template lookup or printing are logged and not rethrown, so the view stays
        // usable.
        try
        {
            var printPath = PrintingHelper.GetTemplatePath(_configuration, "IpcConfiguratorData");
            var printData = new PrintData(IpcConfigurator.GetPrintingObject(), "IpcConfiguratorData", printPath);
            _printManager.Print(printOptions, printData);
            try
            {
                // Opening the result has its own catch, so a failure to launch the file is logged
                // apart from the print itself.
                if (!string.IsNullOrEmpty(printOptions.TargetPath)
                    && printOptions.TargetFormat == printFormat)
                {
                    ProcessHelper.StartProcess(printOptions.TargetPath);
                }
            }
            catch (Exception exc)
            {
                GLog.Error(this, exc);
            }
        }
        catch (Exception exc)
        {
            GLog.Error(this, exc);
        }
    }

    private void OnMlfbChanged(string newMlfb, string oldMlfb)
    {
        if (_currentIpcArticle == null)
        {
            return;
        }

        // Unlike the other handlers, an empty new MLFB throws instead of logging.
        if (string.IsNullOrEmpty(newMlfb))
        {
            throw new Exception("new mlfb is null or empty");
        }

        // No command is issued when the presenter reports the article's current MLFB.
        if (_currentIpcArticle.Mlfb == newMlfb)
        {
            return;
        }

        InvokeUpdateIpcMlfbCommand(newMlfb);
    }

    public override void Refresh()
    {
        base.Refresh();

        IsAppModuleUndefine = true;
        // Attaches with NotificationFilter before the presenter is built, so Reset must detach
        // even when no presenter was created.
        _changeTrackingService.Manager.Attach(this, NotificationFilter);

        DefineIpcConfigurator(ConfiguratorModes.Preview);
        if (IpcConfigurator == null)
        {
            return;
        }

        // Raises change notification under the module name rather than a property name.
        RaisePropertyChanged(ApplikationModuleName);
        IsAppModuleUndefine = false;
    }

    public override void Reset()
    {
        base.Reset();

        // Detaching happens first, because the method returns early when there is no presenter.
        _changeTrackingService?.Manager.Detach(this);

        if (IpcConfigurator == null)
        {
            return;
        }

        // Handlers are removed before disposal so the disposed presenter no longer calls back into
        // this view model.
        IpcConfigurator.Export -= OnIpcExport;
        IpcConfigurator.MlfbChanged -= OnMlfbChanged;
        IpcConfigurator.CreateIpcActionFire -= OnCreateIpcActionFire;

        IpcConfigurator.Dispose();
        IpcConfigurator = null;
    }

    public void ObserverSubjectUpdated(object sender, object arg)
    {
        if (IpcConfigurator is null)
        {
            return;
        }

        // Pushes the article's MLFB into the presenter only when they differ, keeping the
        // presenter in step with changes made outside it.
        if (IpcConfigurator.CurrentMlfb != _currentIpcArticle.Mlfb)
        {
            IpcConfigurator.SetCurrentMlfb(_currentIpcArticle.Mlfb);
        }
    }
}
