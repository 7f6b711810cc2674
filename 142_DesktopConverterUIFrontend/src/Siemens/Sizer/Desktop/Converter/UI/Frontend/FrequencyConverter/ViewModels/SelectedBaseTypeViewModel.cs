/*
 * Presents the one frequency converter base type chosen for an axis and lets the user remove it or
 * open a product migration dialog. The constructor builds a settings child view model and a
 * controller strategy, then hands the strategy and the details service to a controller state
 * machine. InitializeVM starts the child, hooks the strategy's StateChanged, creates the commands
 * and only then starts the state machine; DeinitializeVM removes the hook and stops both.
 * UpdateContent rebuilds every bound property from the strategy's current Result.
 */
namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Converter.UI.Backend.Common.Controllers;
using Converter.UI.Backend.FrequencyConverter.ControllerStrategies;
using Converter.UI.Frontend.Common.ViewModels;
using Converter.UI.Frontend.FrequencyConverter.Models;
using Desktop.Common.Infrastructure.Commons.Observer;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Desktop.Common.UI.Frontend.ViewModels;

public class SelectedBaseTypeViewModel : BaseSelectedBaseTypeViewModel, IDisposable
{
    /// <summary>
    /// Holds the Result that UpdateContent reads and carries out deletion of the selected base
    /// type; the same instance is given to the state machine, which runs it.
    /// </summary>
    private readonly SelectedBaseTypeControllerStrategy _controllerStrategy;

    private readonly ControllerStateMachine<IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult>, GetFreqConvDetailsInput, GetFreqConvDetailsResult> _controllerStateMachine;

    private readonly IProductMigrator _productMigrator;
    private readonly IRepairConfigController _repairConfigController;

    private List<FrequencyConverterBasetype4UI> _freqConvBaseTypes;

    private SelectedConverterSettingsViewModel _selectedConverterSettingsViewModel;

    private bool _isSuccessorAvailable;
    private readonly ISizerPluginPopUpService _popUpService;

    public SelectedBaseTypeViewModel(
        IChangeObserver changeObserver,
        IServiceBase<GetFreqConvDetailsInput, GetFreqConvDetailsResult> getFreqConvDetails,
        IAxis axis,
        ISizerGlobalization globalization,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IFreqConvDataFactory converterDataFactory,
        IAxisDataForFCFactory axisDataForFCFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        ICuNewUpdateArticleControllerFactory cuNewUpdateArticleControllerFactory,
        ISizerPluginPopUpService popUpService,
        IProductMigrator productMigrator,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        IRepairConfigController repairConfigController,
        Siemens.Sizer.Logging.Interfaces.ISizerLogger logger)
        : base(axis, motorData4ConverterDimensioningFactory, globalization)
    {
        _productMigrator = productMigrator;
        _repairConfigController = repairConfigController;
        // The settings child view model gets its own controller on the same change observer and
        // axis; its Initialize and Deinitialize calls are driven from this view model's lifecycle.
        SelectedConverterSettingsViewModel = new SelectedConverterSettingsViewModel(
            new SelectedConverterSettingsController(changeObserver, axis, cuNewUpdateArticleControllerFactory, popUpService));
        _controllerStrategy = new SelectedBaseTypeControllerStrategy(
            changeObserver,
            Axis,
            motorData4ConverterDimensioningFactory,
            axisDataForFCFactory,
            converterDataFactory,
            configInputBuilderFactory,
            dimensioningSpecificationsFactory,
            globalization);
        _controllerStateMachine = new(getFreqConvDetails, _controllerStrategy, logger);
        _popUpService = popUpService;
    }

    public DelegateCommand MigrateProductDialogCommand { get; private set; }

    /// <summary>
    /// UpdateContent always assigns a new list of zero or one entries here, so the view is told of
    /// a property change instead of an in-place edit.
    /// </summary>
    public List<FrequencyConverterBasetype4UI> BaseTypes
    {
        get => _freqConvBaseTypes;
        set => SetProperty(ref _freqConvBaseTypes, value);
    }

    public SelectedConverterSettingsViewModel SelectedConverterSettingsViewModel
    {
        get => _selectedConverterSettingsViewModel;
        set => SetProperty(ref _selectedConverterSettingsViewModel, value);
    }

    public bool IsSuccessorAvailable
    {
        get => _isSuccessorAvailable;
        set => SetProperty(ref _isSuccessorAvailable, value);
    }

    protected override void InitializeVM()
    {
        SelectedConverterSettingsViewModel.Initialize();

        // Attached before the state machine is initialized below and detached in DeinitializeVM;
        // without the detach the strategy's event would keep a reference to this view model.
        _controllerStrategy.StateChanged += OnStateChanged;
        RemoveSelectedBaseTypeCommand = new DelegateCommand(OnRemoveSelectedBaseTypeCommandExecute, OnRemoveSelectedBaseTypeCommandCanExecute);
        DeviceType = Shared.Common.DomainModel.Commons.Enums.ProductType.FrequencyConverter;
        MigrateProductDialogCommand = new DelegateCommand(OnMigrateProductDialog, OnMigrateProductDialogCanExecute);
        _controllerStateMachine.Initialize();
    }

    protected override void DeinitializeVM()
    {
        SelectedConverterSettingsViewModel.Deinitialize();

        _controllerStrategy.StateChanged -= OnStateChanged;
        _controllerStateMachine.Deinitialize();
    }

    public void OnMigrateProductDialog()
    {
        // Set before the controller is built, and left true even when no controller comes back and
        // the dialog is skipped.
        _repairConfigController.UseSuccessorProductInfo = true;

        var controller = _repairConfigController.CreateUpdateArticleController();

        if (controller is null)
        {
            return;
        }

        MigrateProductsPopUpViewModel.ShowModal(_productMigrator, controller, Globalization, _popUpService);
    }

    public bool OnMigrateProductDialogCanExecute()
    {
        return true;
    }

    protected override void UpdateContent()
    {
        // Each run starts from the empty state, so when the strategy has no product id the view
        // ends with an empty list, no selection and ConverterListIsEmpty true.
        BaseTypes = [];
        SelectedBaseType = null;
        ConverterListIsEmpty = true;

        if (_controllerStrategy.Result?.ProductId != null)
        {
            // The order number is taken from the converter's first article whose type is
            // PrimaryProduct.
            var articleNumber = Axis.GetConverter().GetArticles().FirstOrDefault(x => x.Type == Shared.Common.DomainModel.Commons.Enums.ArticleType.PrimaryProduct).OrderNumber;

            var selectedBasetype4UI = FrequencyConverterBasetype4UI.GetSelectedBasetype4UI(_controllerStrategy.Result, articleNumber, Globalization, Globalization.GetCurrentCulture());

            // The list holds only the selected entry, so SelectedBaseType is always the single
            // member of BaseTypes.
            List<FrequencyConverterBasetype4UI> basetypes =

            [
                selectedBasetype4UI,
            ];

            BaseTypes = basetypes;
            SelectedBaseType = selectedBasetype4UI;
            ConverterListIsEmpty = false;
        }

        IsConverterSelected = SelectedBaseType != null;
        // A motor whose data does not need overload current counts as a servo motor;
        // IsOverloadCurrentNeeded returning true gives IsServoMotor false.
        IsServoMotor = MotorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(Axis.Id).IsOverloadCurrentNeeded() == false;
        // A missing Result counts as no successor, which keeps IsSuccessorAvailable false.
        IsSuccessorAvailable = _controllerStrategy.Result?.HasSuccessorProduct ?? false;
    }

    private static bool OnRemoveSelectedBaseTypeCommandCanExecute()
    {
        return true;
    }

    /// <summary>
    /// Only asks the strategy to delete; the bound properties are not touched here and are rebuilt
    /// by UpdateContent.
    /// </summary>
    protected override void OnRemoveSelectedBaseTypeCommandExecute()
    {
        _controllerStrategy.DeleteSelectedBaseType();
    }

    /// <summary>
    /// Disposes only the state machine; the StateChanged hook is removed in DeinitializeVM, not
    /// here.
    /// </summary>
    public void Dispose()
    {
        _controllerStateMachine?.Dispose();
    }
}
