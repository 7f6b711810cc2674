/*
 * Dialog view model for creating a function within an area. It wraps a `NewFunctionModel` built
 * from the area, the root and the safety values service, and most properties forward straight to
 * that model. Safety integrity level and performance level can be chosen directly in the option
 * lists, or derived by opening a nested evaluation dialog modally. An accepted evaluation writes
 * its level and its answers back into the model, so reopening the evaluation shows the earlier
 * answers. The create command stays enabled only while the model is valid. Creating fills
 * `Function` and closes the dialog, and callers read `Function` afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal class NewFunctionDialogViewModel : DialogViewModelBase
    {
        private readonly DelegateCommand          _createCommand;
        private readonly NewFunctionModel         _model;
        private readonly ITranslatorFactory       _translator;
        private          AreaViewModel            _area;
        private readonly ICultureProvider _cultureProvider;


        public NewFunctionDialogViewModel (IPluginPopupService popupService, Root root, Area area, ITranslatorFactory translator, SafetyValuesService safetyValuesService, ICultureProvider cultureProvider)
            : base(popupService)
        {
            // Every member that can change the model's validity ends by calling
            // `RaiseCanExecuteChanged` on this command, so the Create button follows
            // `_model.IsValid()`.
            _createCommand = new DelegateCommand(OnCreate, CanCreate);
            EvaluateSafetyIntegrityLevelCommand = new DelegateCommand(OnEvaluateSafetyIntegrityLevel);
            EvaluatePerformanceLevelCommand = new DelegateCommand(OnEvaluatePerformanceLevel);

            CreateCommandDefinition = new CustomCommandDefinition(_createCommand, "SafetyEvaluation.NewProject.Create");

            _model = new NewFunctionModel(area, root, safetyValuesService);
            // Assigns the model's current name back through the property setter. This raises the
            // change notification and the create-state refresh, but does not alter the value.
            FunctionName = _model.Name;
            ShowPerformanceLevel = _model.PerformanceLevelRequired;
            ShowSafetyIntegrationLevel = _model.SafetyIntegrationLevelRequired;
            SafetyIntegrityLevels = new EnumOptionViewModel<SafetyIntegrityLevel>("SafetyEvaluation.NewFunction.SafetyIntegrityLevel",
                                                                                  _model.SafetyIntegrityLevels, () => _model.SafetyIntegrityLevel, SetSafetyIntegrityLevel, translator);
            PerformanceLevels = new EnumOptionViewModel<PerformanceLevel>("SafetyEvaluation.NewFunction.PerformanceLevel",
                                                                          _model.PerformanceLevels, () => _model.PerformanceLevel, SetPerformanceLevel, translator);
            // The selection defaults to the wrapper of the area passed in. `FirstOrDefault` leaves
            // it null if that area is not among `_model.Areas`.
            Areas = new ObservableCollection<AreaViewModel>(_model.Areas.Select(a => new AreaViewModel(a)));
            Area = Areas.FirstOrDefault(a => a.Area == area);

            // Assigned after the option lists are built. These fields are only read by the
            // evaluation commands, which cannot run until construction has finished.
            _translator = translator;
            _cultureProvider = cultureProvider;
        }

        private bool CanCreate () => _model.IsValid();


        public AreaViewModel Area
        {
            get => _area;
            set
            {
                // Reference comparison: choosing the same wrapper again raises no notification.
                if (_area == value)
                {
                    return;
                }
                _area = value;
                OnPropertyChanged(nameof(Area));
            }
        }

        public ObservableCollection<AreaViewModel> Areas { get; }

        public ProgramText AreaText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Area");

        public CustomCommandDefinition CreateCommandDefinition { get; }

        public string Description
        {
            get => _model.Description;
            // Writes to the model without a change notification or a create-state refresh.
            set { _model.Description = value; }
        }

        public ProgramText DescriptionText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Description");

        public ProgramText DetectionText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Detection", ProgramTextEffect.ToLower);

        public DelegateCommand EvaluatePerformanceLevelCommand { get; }

        public ICommand EvaluateSafetyIntegrityLevelCommand { get; }

        public ProgramText EvaluateText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Evaluate");

        public ProgramText EvaluationText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Evaluation", ProgramTextEffect.ToLower);

        public Function Function { get; set; }

        /// <summary>
        /// Every name edit re-evaluates the Create command, since the name takes part in the
        /// model's validity check.
        /// </summary>
        public string FunctionName
        {
            get => _model.Name;
            set
            {
                _model.Name = value;
                OnPropertyChanged(nameof(FunctionName));
                _createCommand.RaiseCanExecuteChanged();
            }
        }

        public ProgramText FunctionNameText { get; } = new ProgramText("SafetyEvaluation.NewFunction.FunctionName");

        public ProgramText LayoutText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Layout");

        public EnumOptionViewModel<PerformanceLevel> PerformanceLevels { get; }

        public ProgramText ReactionText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Reaction", ProgramTextEffect.ToLower);

        public EnumOptionViewModel<SafetyIntegrityLevel> SafetyIntegrityLevels { get; }

        public bool ShowPerformanceLevel { get; }

        public bool ShowSafetyIntegrationLevel { get; }

        /// <summary>
        /// Validity is checked again because the command may be invoked directly. If the model is
        /// invalid, `Function` is left unchanged, but the dialog still closes.
        /// </summary>
        private void OnCreate ()
        {
            if (CanCreate())
            {
                Function = _model.ToFunction();
            }
            Close();
        }

        private void OnEvaluatePerformanceLevel()
        {
            // Reuses the answers stored by an earlier accepted evaluation. Otherwise a fresh model
            // is built with a null argument.
            var model = _model.PerformanceLevelEvaluationValues ?? new Business.Configurator.EvaluatePerformanceLevel.EvaluatePerformanceLevelModel(null);
            var viewModel = new EvaluatePerformanceLevelDialogViewModel(PopupService, _translator, model, _cultureProvider);
            var popupDefinition = new PopupDefinition
                                  {
                                      Content = viewModel,
                                      HeaderButtons = PopupHeaderButtons.Close,
                                      Buttons = PopupFooterButtons.Ok | PopupFooterButtons.Cancel,
                                      CloseCommand = viewModel.CloseCommand,
                                      OkCommand = viewModel.OkCommand,
                                      CancelCommand = viewModel.CancelCommand,
                                      TitleTextId = "SafetyEvaluation.EvaluatePerformanceLevel.Title"
                                  };
            // `RequiredLevel` is read right after this call, so the code relies on `ShowModal`
            // returning only after the popup has closed.
            PopupService.ShowModal(popupDefinition);
            // Null means the popup was cancelled or closed, or that Ok was pressed on an invalid
            // evaluation. In those cases the function model keeps its earlier level and answers.
            if (viewModel.RequiredLevel == null)
            {
                return;
            }

            _model.PerformanceLevel = viewModel.RequiredLevel.Value;
            // The evaluation model is kept so that the next evaluation of this function starts
            // from these answers. `Refresh` makes the option list show the level just set in the
            // model.
            _model.PerformanceLevelEvaluationValues = viewModel.Model;
            PerformanceLevels.Refresh();

            _createCommand.RaiseCanExecuteChanged();
        }

        private void OnEvaluateSafetyIntegrityLevel()
        {
            // Same flow as the performance level evaluation, applied to the safety integrity level
            // and its stored answers.
            var model = _model.SafetyIntegrityLevelEvaluationValues ?? new Business.Configurator.EvaluateSafetyIntegrityLevel.EvaluateSafetyIntegrityLevelModel(null);
            var viewModel = new EvaluateSafetyIntegrityLevelDialogViewModel(PopupService, _translator, model, _cultureProvider);
            var popupDefinition = new PopupDefinition
                                  {
                                      Content = viewModel,
                                      HeaderButtons = PopupHeaderButtons.Close,
                                      Buttons = PopupFooterButtons.Ok | PopupFooterButtons.Cancel,
                                      CloseCommand = viewModel.CloseCommand,
                                      OkCommand = viewModel.OkCommand,
                                      CancelCommand = viewModel.CancelCommand,
                                      TitleTextId = "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Title"
                                  };
            PopupService.ShowModal(popupDefinition);
            if (viewModel.RequiredLevel == null)
            {
                return;
            }

            _model.SafetyIntegrityLevel = viewModel.RequiredLevel.Value;
            _model.SafetyIntegrityLevelEvaluationValues = viewModel.Model;
            SafetyIntegrityLevels.Refresh();

            _createCommand.RaiseCanExecuteChanged();
        }

        private void SetPerformanceLevel(PerformanceLevel? value)
        {
            // The model's level is not nullable, so a cleared selection is stored as -1 cast to
            // the enum.
            _model.PerformanceLevel = value ?? (PerformanceLevel)(-1);
            _createCommand.RaiseCanExecuteChanged();
        }

        private void SetSafetyIntegrityLevel(SafetyIntegrityLevel? value)
        {
            // As with the performance level, a cleared selection is stored as -1 cast to
            // `SafetyIntegrityLevel`.
            _model.SafetyIntegrityLevel = value ?? (SafetyIntegrityLevel)(-1);
            _createCommand.RaiseCanExecuteChanged();
        }
    }
}
