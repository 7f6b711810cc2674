/*
 * Opens the safety values popup for an article and group, for a device without an attached
 * article, or for a two-channel group. Each single-channel path uses one Persistence instance for
 * both steps. ShowDialog loads any stored values, sets up the view model and shows the modal
 * popup. AfterPopupClosed then recalculates the values and stores them, but only when the view
 * model reports success. The VDMA collection supplies use cases and database info, and the graph
 * and the safety values service are used only to load the persistence root before saving.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;

public class SafetyValuesDialogService : ISafetyValuesDialogService
{
    /// <summary>
    /// Dependencies are set in the constructor and never reassigned.
    /// </summary>
    private readonly IVdmaCollection _vdmaCollection;
    private readonly ILocalization _localization;
    private readonly IPluginPopupService _popupService;
    private readonly ICultureProvider _cultureProvider;
    private readonly ITranslatorFactory _translatorFactory;
    private readonly IReadOnlyGraph _graph;
    private readonly ISafetyValuesService _safetyValuesService;

    public SafetyValuesDialogService(IVdmaCollection vdmaCollection,
                                     ILocalization localization,
                                     IPluginPopupService popupService,
                                     ICultureProvider cultureProvider,
                                     ITranslatorFactory translatorFactory,
                                     IReadOnlyGraph graph,
                                     ISafetyValuesService safetyValuesService)
    {
        _vdmaCollection = vdmaCollection;
        _localization = localization;
        _popupService = popupService;
        _cultureProvider = cultureProvider;
        _translatorFactory = translatorFactory;
        _graph = graph;
        _safetyValuesService = safetyValuesService;
    }

    /// <summary>
    /// Passing editSafetyValues as true makes ShowDialog ignore stored values and start from a new
    /// SafetyValues, so the popup opens with the add title.
    /// </summary>
    public bool ShowSafetyValuesDialog(
        IReadOnlyArticle article,
        Group group,
        UseCase? useCase = null,
        SafetyStandard standard = SafetyStandard.None,
        bool editSafetyValues = false)
    {
        var device = article.GetDevice();
        var persistence = new Persistence();
        var viewModel = ShowDialog(device, group.SubsystemType, useCase, standard, persistence, article, group, out var values, editSafetyValues);
        return AfterPopupClosed(article, persistence, useCase, viewModel, values, device, group);
    }

    /// <summary>
    /// On success the values are recalculated with the VDMA database file name and version carried
    /// by the values loaded or created before the dialog. They are then written into a freshly
    /// loaded root for this device, article, use case and group. Without success nothing is stored,
    /// and the result is just the view model's Success flag.
    /// </summary>
    internal bool AfterPopupClosed(
        IReadOnlyArticle article,
        IPersistence persistence,
        UseCase? useCase,
        SafetyValuesDialogViewModel viewModel,
        Business.Calculation.SafetyValues values,
        IReadOnlyDevice device,
        Group group)
    {
        if (viewModel.Success)
        {
            values = viewModel.CalculateSafetyValues(values.VdmaDbFileName, values.VdmaVersion);
            var root = persistence.LoadRoot(_graph, _safetyValuesService, null);
            persistence.ReplaceSafetyValues(device, article, useCase, values, root, group);
        }

        return viewModel.Success;
    }

    //Used for other Devices without attached article
    public bool ShowSafetyValuesDialog(
        IReadOnlyDevice device,
        SubsystemType subsystemType,
        UseCase? useCase = null,
        SafetyStandard standard = SafetyStandard.None)
    {
        // A VDMA device needs a safety article: without one, an error message box is shown and
        // false is returned before any popup opens. Other devices continue even when the article
        // is null.
        var article = new OtherDeviceAdapter().GetSafetyArticles(device).FirstOrDefault();
        if (OtherDeviceAdapter.IsVdmaDevice(device) && article == null)
        {
            var def = new MessageBoxDefinition
            {
                Title = _localization.GetText("SafetyEvaluation.SafetyValuesDialog.ErrorDialog.Title"),
                Message = _localization.GetText("SafetyEvaluation.SafetyValuesDialog.ErrorDialog.Message"),
            };
            _popupService.ShowMessageBox(def);
            return false;
        }
        var persistence = new Persistence();
        // No use case is handed to ShowDialog here, so the dialog's use case comes from
        // persistence or the VDMA collection; the given use case is only forwarded for storing.
        var viewModel = ShowDialog(device, subsystemType, null, standard, persistence, article, null, out var values);
        return AfterPopupClosed(article, persistence, useCase, viewModel, values, device, null);
    }

    private SafetyValuesDialogViewModel ShowDialog(
        IReadOnlyDevice device,
        SubsystemType subsystemType,
        UseCase? useCase,
        SafetyStandard standard,
        Persistence persistence,
        IReadOnlyArticle? article,
        Group? group,
        out Business.Calculation.SafetyValues values,
        bool createNewSafetyValues = false)
    {
        var loadedValues = persistence.LoadSafetyValues(article, group, subsystemType, useCase);

        // Existing values are edited only if some were loaded and no new set was requested; loaded
        // values with createNewSafetyValues true still lead to a new SafetyValues.
        var changeExistingValues = loadedValues != null && !createNewSafetyValues;
        values = !changeExistingValues ? new Business.Calculation.SafetyValues() : loadedValues!;

        SafetyValuesDialogViewModel viewModel;

        // VDMA devices, and any device that is not an other device, get the use-case based view
        // model; the remaining devices get one with an empty VdmaInfo.
        if (OtherDeviceAdapter.IsVdmaDevice(device) || !OtherDeviceAdapter.IsOtherDevice(device))
        {
            var currentUseCase = useCase;
            // Without a given use case, the one stored for the article is preferred. Otherwise the
            // VDMA collection is asked, using the first safety article's Mlfb, the subsystem of
            // the values and their database file name.
            if (currentUseCase == null)
            {
                var safetyArticle = new OtherDeviceAdapter().GetSafetyArticles(device).FirstOrDefault();
                var subsystem = values.Subsystem;
                currentUseCase = persistence.LoadUseCase(article) ??
                                 _vdmaCollection.GetUseCase(safetyArticle?.Mlfb, subsystem, values.VdmaDbFileName);
            }
            
            // Built-in use cases take the built-in info, and the others take the info of the
            // values' database file.
            var info = currentUseCase.IsBuiltIn
                           ? _vdmaCollection.BuiltIn.Info
                           : _vdmaCollection.GetInfo(values.VdmaDbFileName);

            viewModel = new SafetyValuesDialogViewModel(_popupService, _cultureProvider,
                                                        currentUseCase, _translatorFactory, info);
        }
        else //== Other Device ==
        {
            viewModel = new SafetyValuesDialogViewModel(
                _popupService,
                _cultureProvider,
                _translatorFactory,
                new VdmaInfo());
        }

        // Edited values populate the view model. For new values the norm preselects the entry
        // matching the standard, or null if none matches.
        if (changeExistingValues)
            viewModel.SetSafetyValues(values);
        else
            viewModel.NormOption.SelectedValue = viewModel.NormOption.AvailableValues.FirstOrDefault(
                                                     v => v.Value == standard);
        // A given standard locks the norm selection.
        if (standard != SafetyStandard.None)
            viewModel.NormOption.IsEnabled = false;

        //Only calculates safetyValues afterwards and no dialog is required
        if (useCase is { DeviceType1Parameters: not null })
        {
            // Marked successful without a popup, so AfterPopupClosed still recalculates and stores
            // the values.
            viewModel.Success = true;
            return viewModel;
        }

        // The popup has only a header close button and the view model's create command; the title
        // switches to edit when existing values were loaded.
        var definition = new PopupDefinition
        {
            Content = viewModel,
            HeaderButtons = PopupHeaderButtons.CloseButton,
            Buttons = PopupFooterButtons.None,
            CloseCommand = viewModel.CloseCommand,
            CustomCommands =
            {
                viewModel.CreateCommandDefinition,
            },
            TitleTextId = changeExistingValues
                              ? "SafetyEvaluation.SafetyValues.EditDialogTitle"
                              : "SafetyEvaluation.SafetyValues.AddDialogTitle",
        };

        // The view model is returned after ShowModal, and its Success flag decides in
        // AfterPopupClosed whether anything is stored.
        _popupService.ShowModal(definition);
        return viewModel;
    }

    /// <summary>
    /// Opens only when both channels report AllFilled, otherwise nothing happens. This method
    /// returns nothing and makes no persistence calls.
    /// </summary>
    public void ShowSafetyValuesDialog(TwoChannelGroup tcGroup, SafetyStandard safetyStandard)
    {
        if (tcGroup.BottomChannel.AllFilled() && tcGroup.TopChannel.AllFilled())
        {
            var viewModel = new TwoChannelSafetyValuesDialogViewModel(_popupService, _cultureProvider, _translatorFactory);
            // The group and the chosen standard are handed to the view model together before the
            // popup is shown.
            viewModel.SetSafetyValues(tcGroup, safetyStandard);
            var definition = new PopupDefinition
            {
                Content = viewModel,
                HeaderButtons = PopupHeaderButtons.CloseButton,
                Buttons = PopupFooterButtons.None,
                CloseCommand = viewModel.CloseCommand,
                CustomCommands =
                {
                    viewModel.CreateCommandDefinition,
                },
                TitleTextId = "SafetyEvaluation.SafetyValues.AddDialogTitle",
            };
            _popupService.ShowModal(definition);
        }
    }
}
