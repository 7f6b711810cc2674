/*
 * Runs a DC UPS configuration popup. It builds a core from the device, wires a properties view
 * model and a results view model to it, and passes the chosen configuration back through a
 * delegate. Each property-grid change reruns the calculator on requirements taken from the device
 * and pushes the best matches into the results. Once at least two results are ticked, a modal
 * comparison can be opened, and its PDF export builds a separate presenter, draws it off-screen
 * and prints its table. Dispose removes the property-grid handler and Refresh adds it again, so
 * each Refresh adds one more subscription.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.Service;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups.Compare;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Properties;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using ComparisonFactory = Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ComparisonFactory;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;

internal class PopupMainViewModel : BasePopupViewModel
{
    /// <summary>
    /// Receives the finished ConfiguratorResult; FinishConfig invokes it only after OkCommand has
    /// run.
    /// </summary>
    public delegate void ConfigurationChangedDelegate(ConfiguratorResult result);

    private readonly Device _device;
    private readonly IProductService _productService;
    private readonly IPopupService _popupService;
    private readonly ITextProvider<string> _programTextProvider;
    private readonly IConfiguration _configuration;
    private readonly ConfigurationChangedDelegate _configurationChangedHandler;
    private readonly Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService _infoWaitingPopUpService;
    private readonly Cyravex.Base.Windows.Prism.Dialogs.IDialogService? _dialogService;
    private readonly Cyravex.Base.SelectionTool.Printing.IPrintManager _printManager;
    private readonly IDcUpsTechnicalCompareService _dcUpsTechnicalCompareService;
    private readonly DcUpsCalculator _dcUpsCalculator;
    private readonly ComparisonFactory _comparisonFactory;
    private bool _showComparisonCheckBoxes;
    private bool _canCompare;
    /// <summary>
    /// Holds the wrapper of the last comparison opened; OnResultsPropertyChanged uses it to close
    /// that comparison when the selected configuration changes.
    /// </summary>
    private CompareWrapperViewModel? _compareWrapper;
    private readonly IDcUpsCore _core;

    public PropertiesMainViewModel PropertiesViewModel { get; }
    public ResultsMainViewModel ResultsViewModel { get; }
    public DelegateCommand FinishConfigCommand { get; }
    public DelegateCommand OpenComparisonCommand { get; }

    /// <summary>
    /// Turning the check boxes off also sets CanCompare to false, which clears every configuration
    /// ticked for comparison.
    /// </summary>
    public bool ShowComparisonCheckBoxes
    {
        get => _showComparisonCheckBoxes;
        set
        {
            _showComparisonCheckBoxes = value;
            OnPropertyChanged();

            ResultsViewModel.ShowComparisonCheckBoxes = value;

            if (!value)
                CanCompare = false;
        }
    }

    /// <summary>
    /// Has no change notification of its own, so UpdateResults raises the change by hand after
    /// setting it.
    /// </summary>
    public bool IsVisible { get; set; }

    /// <summary>
    /// A false value clears the ticked selection before it is stored.
    /// </summary>
    public bool CanCompare
    {
        get => _canCompare;
        set
        {
            if (!value)
                ResultsViewModel.ClearSelectedForComparisonSelection();

            _canCompare = value;
            OnPropertyChanged();
        }
    }

    public PopupMainViewModel(
        Device device,
        IProductService productService,
        IPopupService popupService,
        ITextProvider<string> programTextProvider,
        IConfigurationItemViewModelFactory vmFactory,
        IConfiguration configuration,
        ConfigurationChangedDelegate configurationChangedHandler,
        ICommercialService commercialService,
        Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.IInfoWaitingPopUpService infoWaitingPopUpService,
        Cyravex.Base.Windows.Prism.Dialogs.IDialogService? dialogService,
        Cyravex.Base.SelectionTool.Printing.IPrintManager printManager,
        Cyravex.Base.Services.Formatters.IMlfbFormatterProvider mlfbFormatterProvider,
        Cyravex.Base.Locale.ILocaleAppComponent localeAppComponent,
        IDcUpsTechnicalCompareService dcUpsTechnicalCompareService)
    {
        _device = device;
        _productService = productService;
        _popupService = popupService;
        _programTextProvider = programTextProvider;
        _configuration = configuration;
        _configurationChangedHandler = configurationChangedHandler;
        _infoWaitingPopUpService = infoWaitingPopUpService;
        _dialogService = dialogService;
        _printManager = printManager;
        _dcUpsTechnicalCompareService = dcUpsTechnicalCompareService;
        // Created once and reused by every UpdateResults call.
        _dcUpsCalculator = DcUpsCalculator.CreateCalculator(productService, configuration);

        var factory = new DcUpsCoreFactory(_productService, commercialService, configuration,
            programTextProvider, printManager, popupService, dialogService, infoWaitingPopUpService,
            mlfbFormatterProvider, localeAppComponent, _dcUpsTechnicalCompareService);
        _core = factory.CreateCore(device);

        _core.WriteChangingValuesToDeviceOnPropertyChanged();
        _comparisonFactory = new ComparisonFactory(productService, commercialService, programTextProvider, localeAppComponent);

        // The can-execute lambda reads ResultsViewModel only when it is queried, so it may be
        // built before ResultsViewModel is assigned on the next line.
        FinishConfigCommand = new DelegateCommand(FinishConfig, () => ResultsViewModel.SelectedConfiguration != null);
        ResultsViewModel = new ResultsMainViewModel(
            vmFactory,
            new PriceLoader(commercialService, programTextProvider),
            _core.PreviousSelectedConfigurationType(),
            _device,
            programTextProvider);

        // These subscriptions need ResultsViewModel to exist, so they come after its construction.
        ResultsViewModel.SelectedConfigurationsForComparison.CollectionChanged += UpdateCanCompare;
        ResultsViewModel.PropertyChanged += OnResultsPropertyChanged;
        // Can-execute is always true, so raising it when results change only makes bound controls
        // query it again.
        OpenComparisonCommand = new DelegateCommand(OpenComparison, () => true);
        ResultsViewModel.Results.CollectionChanged += (_, _) => OpenComparisonCommand.RaiseCanExecuteChanged();
        PropertiesViewModel = new PropertiesMainViewModel(popupService, programTextProvider, _core);
        PropertiesViewModel.PropertyGridItemChanged += OnPropertyGridItemChanged;
        // Fills the results once at construction, so matches are shown before any property is
        // edited.
        UpdateResults();
    }

    private void OnResultsPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a change of the selected configuration matters here; other result properties are
        // ignored.
        if (e.PropertyName != nameof(ResultsViewModel.SelectedConfiguration))
            return;

        FinishConfigCommand.RaiseCanExecuteChanged();

        // A comparison has been opened at least once. Choosing a configuration closes it and hides
        // the check boxes, which through ShowComparisonCheckBoxes also clears the ticked
        // selection.
        if (_compareWrapper == null) return;
        _compareWrapper.CloseCommand?.Execute();
        ShowComparisonCheckBoxes = false;
    }

    private void UpdateCanCompare(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Writes the backing field, not the CanCompare setter. A false value through the setter
        // would clear the very selection whose change raised this event. For example, 1 ticked
        // gives false and 2 give true.
        _canCompare = ResultsViewModel.SelectedConfigurationsForComparison.Count >= 2;
        OnPropertyChanged(nameof(CanCompare));
    }

    private void OpenComparison()
    {
        // The third argument is false here and true in PrintProviderForComparison; the two calls
        // differ only in that flag.
        var metaInfos = _comparisonFactory.ProduceMetaInfos(
            ResultsViewModel.SelectedConfigurationsForComparison.Select(c => c.DcUpsConfiguration).ToList(), true, false);

        var compareVm = new ArticlesInstanceCompareGridViewModel(metaInfos,
            ResultsViewModel.SelectedConfigurationsForComparison,
            _dialogService!, _popupService, _dcUpsTechnicalCompareService);

        var comparePresenter = ComparePresenterFactory.GetComparePresenter(compareVm, _dialogService);
        // Replaces the export command but keeps the presenter's original can-execute check. The
        // DataTable factory argument is ignored, and the export uses the presenter's currently
        // selected compare state.
        comparePresenter.PdfExportCommandAsync = new AsyncCommand<Func<DataTable>>(
            _ => ExportComparisonAsync(comparePresenter.SelectedCompareState!),
            ((System.Windows.Input.ICommand)comparePresenter.PdfExportCommandAsync).CanExecute);

        _compareWrapper = new CompareWrapperViewModel(comparePresenter);
        // The wrapper is disposed after ShowModal returns.
        _popupService?.ShowModal<CompareView>(_compareWrapper);
        _compareWrapper.Dispose();
    }

    private async Task ExportComparisonAsync(CompareState comparePresenterState)
    {
        // With no dialog service, or no dialog created, the export ends without a message.
        var fileDialog = _dialogService?.CreateSaveFileDialog("pdf", string.Empty);
        if (fileDialog == null)
            return;

        var defaultFilename = _programTextProvider.GetText("Compare.PdfExport.FileName");
        fileDialog.FileName = defaultFilename;

        // Any result other than OK cancels the export before anything is printed.
        if (fileDialog.ShowDialog() != DialogResult.OK)
            return;

        // The chosen path is the target file, and the localized default name is reused as the page
        // and report name.
        var options = new PrintOptions(false, true)
        {
            AddExportDate = true,
            AddHeaderNumbers = false,
            AutoOpenTargetPath = true,
            CurrentCulture = _programTextProvider.CurrentCulture,
            PageName = defaultFilename,
            PrintPageNumbers = true,
            ReportName = defaultFilename,
            TargetPath = fileDialog.FileName,
            TargetFormat = PrintFormats.Pdf
        };

        // The waiting popup stays open for the whole print and is closed even if Print throws.
        _infoWaitingPopUpService.StartWaitingPopUp("ArticleComparer.Titel", _programTextProvider);
        try
        {
            await Print(options, comparePresenterState);
        }
        finally
        {
            _infoWaitingPopUpService.StopWaitingPopUp();
        }
    }

    private async Task Print(
        PrintOptions options, CompareState comparePresenterState)
    {
        // All print providers are built before printing starts; the token passed to PrintAsync is
        // never cancelled.
        var printProviders = await PrintProviderForComparison(comparePresenterState);
        await _printManager.PrintAsync(options, printProviders, new CancellationToken(false));
    }

    private async Task<System.Collections.Generic.IList<Cyravex.Base.Printing.IPrintProvider>> PrintProviderForComparison(
        CompareState comparePresenterState)
    {
        var printProvider = new System.Collections.Generic.List<Cyravex.Base.Printing.IPrintProvider>();
        // Builds a second view model and presenter instead of reusing the one on screen, and
        // copies only the compare state into it.
        var metaInfos = _comparisonFactory.ProduceMetaInfos(
            ResultsViewModel.SelectedConfigurationsForComparison.Select(c => c.DcUpsConfiguration).ToList(), true, true);

        var compareVm = new ArticlesInstanceCompareGridViewModel(metaInfos,
            ResultsViewModel.SelectedConfigurationsForComparison,
            _dialogService!, _popupService, _dcUpsTechnicalCompareService);

        var comparePresenter = ComparePresenterFactory.GetComparePresenter(compareVm, _dialogService);
        comparePresenter.SelectedCompareState = comparePresenterState;
        var compareWrapper = new CompareWrapperViewModel(comparePresenter);
        // Waits for the properties to load before drawing, so the grid is built from loaded data.
        await compareVm.WaitUntilPropertiesAreLoaded();

        var compareView = new MasterView { DataContext = comparePresenter };
        // Draws the view off-screen at 1200 by 900 so the grid exists before UpdateCompare and
        // ToTable read it.
        ImageHelper.ForceDraw(compareView, 1200d, 900d);
        compareView.CompareGrid.UpdateCompare(true);
        var comparePrintProvider = new ComparePrintProvider(compareView.CompareGrid.ToTable(), _configuration,
            _programTextProvider);
        // The wrapper is disposed only after the table has been taken from the grid.
        compareWrapper.Dispose();

        printProvider.Add(comparePrintProvider);
        return printProvider;
    }

    private void FinishConfig()
    {
        // A missing OkCommand gives null, which is not true, so FinishConfig returns just as when
        // OkCommand cannot execute.
        if (OkCommand?.CanExecute(null) != true)
            return;

        OkCommand.Execute();
        // The result is built after OkCommand has run, from the configuration type selected at
        // that moment.
        var result = _core.CreateResult(SelectedConfigurationType());
        _configurationChangedHandler.Invoke(result);
    }

    /// <summary>
    /// With no selected configuration, the default ConfigurationType value is returned.
    /// </summary>
    private ConfigurationType SelectedConfigurationType()
        => ResultsViewModel.SelectedConfiguration?.Specification ?? default;

    /// <summary>
    /// Only the property-grid handler is removed here; the results subscriptions made in the
    /// constructor stay attached.
    /// </summary>
    public override void Dispose()
    {
        PropertiesViewModel.PropertyGridItemChanged -= OnPropertyGridItemChanged;
        base.Dispose();
    }

    private void OnPropertyGridItemChanged(object? sender, Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems.PropertyGridItemChangedEventArgs e)
    {
        UpdateResults();
    }

    private void UpdateResults()
    {
        // Requirements are read again from the device on every call, so the results always follow
        // its current values.
        var results = _dcUpsCalculator.BestMatchesFor(DcUpsRequirements.For(_device));
        ResultsViewModel.UpdateResults(results);
        // The popup is marked visible only when there are at least two results; one result or none
        // hides it.
        IsVisible = ResultsViewModel.Results.Count > 1;
        RaisePropertyChanged(nameof(IsVisible));
    }

    public override void Refresh()
    {
        // Adds the handler that Dispose removed; each call adds one subscription.
        PropertiesViewModel.PropertyGridItemChanged += OnPropertyGridItemChanged;
        base.Refresh();
    }
}
