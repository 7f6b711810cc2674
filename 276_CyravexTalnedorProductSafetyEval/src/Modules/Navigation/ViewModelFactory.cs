/*
 * Builds the view models of the safety evaluation plugin from one set of services handed to the
 * constructor. Each method creates a new view model on every call and passes it the stored
 * services it needs, plus any model object or navigation view model the caller supplies. Nothing
 * built here is cached or tracked afterwards. Every product gets the same explorer, and most also
 * get the same graph and translator, so they all work on one shared project state.
 * SafetyMainViewModel asks for a new editor from here each time the selection changes.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation;

/// <summary>
///     Factory class for creating ViewModels.
/// </summary>
internal class ViewModelFactory
{
    private readonly ISafetyEvaluationExplorer _explorer;
    private readonly IFailsafeAdapter _failsafeAdapter;
    private readonly ILocalization _localization;
    private readonly IReportPrinter _reportPrinter;
    private readonly ISafetyValuesDialogService _safetyValuesDialog;
    private readonly ISelectionProvider _selection;
    private readonly ITranslatorFactory _translator;
    private readonly IUseCaseSelectionDialogService _useCaseSelectionDialogService;
    /// <summary>
    /// Unlike the other services, this one is created by the constructor rather than injected, and
    /// only EditGroup receives it.
    /// </summary>
    private readonly IInsertSafetyArticlesModelFactory _insertSafetyArticlesModelFactory;
    private readonly IPluginPopupService _popupService;
    private readonly IStatistics _statistics;
    private readonly ICultureProvider _cultureProvider;
    private readonly IMessageViewer _messageViewer;
    private readonly IReadOnlyGraph _graph;
    private readonly IChangeTracker _tracker;

    /// <summary>
    /// Stores each argument as given; the FailsafeAdapter parameter is held through its
    /// IFailsafeAdapter interface.
    /// </summary>
    public ViewModelFactory(IChangeTracker tracker, ISafetyEvaluationExplorer explorer,
        IReportPrinter reportPrinter, ISelectionProvider selection, ILocalization localization,
        ISafetyValuesDialogService safetyValuesDialog, FailsafeAdapter failsafeAdapter,
        ITranslatorFactory translator, IUseCaseSelectionDialogService useCaseSelectionDialogService,
        IPluginPopupService popupService, IStatistics statistics,
        ICultureProvider cultureProvider, IMessageViewer messageViewer,
        IReadOnlyGraph graph)
    {
        _explorer = explorer;
        _reportPrinter = reportPrinter;
        _selection = selection;
        _localization = localization;
        _safetyValuesDialog = safetyValuesDialog;
        _failsafeAdapter = failsafeAdapter;
        _translator = translator;
        _useCaseSelectionDialogService = useCaseSelectionDialogService;
        _insertSafetyArticlesModelFactory = new InsertSafetyArticlesModelFactory();
        _popupService = popupService;
        _statistics = statistics;
        _cultureProvider = cultureProvider;
        _messageViewer = messageViewer;
        _graph = graph;
        _tracker = tracker;
    }

    /// <summary>
    /// Reads the explorer's VdmaCollection at call time, so the devices view model gets the
    /// collection the explorer holds at that moment, along with the explorer itself.
    /// </summary>
    public DevicesViewModel Devices()
    {
        return new DevicesViewModel(_tracker, _failsafeAdapter, _selection,
            _explorer.VdmaCollection, _translator, _explorer, _graph);
    }

    public EditAreaViewModel EditArea(Area area)
    {
        return new EditAreaViewModel(area, _explorer, _popupService, _reportPrinter, _statistics, _translator,
            _localization);
    }

    /// <summary>
    /// The navigation view model comes from the caller, so the editor works against the instance
    /// the caller passes rather than a new one from Navigation().
    /// </summary>
    public EditFunctionViewModel EditFunction(Function function, NavigationViewModel navigation)
    {
        return new EditFunctionViewModel(function, _explorer, _selection, navigation, _translator,
            _localization, _safetyValuesDialog, _useCaseSelectionDialogService, _popupService,
            _cultureProvider, _messageViewer, _graph);
    }

    /// <summary>
    /// This is the only product that receives the insert-articles factory; unlike the function
    /// editor, it gets no translator.
    /// </summary>
    public EditGroupViewModel EditGroup(Group group, NavigationViewModel navigation)
    {
        return new EditGroupViewModel(group, _explorer, navigation, _selection, _localization,
            _safetyValuesDialog, _useCaseSelectionDialogService, _insertSafetyArticlesModelFactory, _graph, _cultureProvider, _messageViewer);
    }

    public StartViewModel EditStart()
    {
        return new StartViewModel(_explorer, _popupService, _reportPrinter, _translator, _statistics, _localization);
    }

    /// <summary>
    /// Declared as returning ViewModelBase, so callers only see the base type of the two-channel
    /// group editor.
    /// </summary>
    public ViewModelBase EditTwoChannelGroup(TwoChannelGroup group, NavigationViewModel navigation)
    {
        return new EditTwoChannelGroupViewModel(group, _explorer, navigation, _selection, _localization, _safetyValuesDialog, _useCaseSelectionDialogService, _cultureProvider, _translator, _messageViewer, _popupService, _graph);
    }

    /// <summary>
    /// Each call builds a separate navigation view model; the editors from EditFunction, EditGroup
    /// and EditTwoChannelGroup only share navigation state if the caller passes them the same
    /// instance.
    /// </summary>
    public NavigationViewModel Navigation()
    {
        return new NavigationViewModel(_explorer, _translator, _graph);
    }
};
