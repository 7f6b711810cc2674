/*
 * Backs the editing view of a single safety function. Name, description and area go through an
 * EditFunctionModel built from the function and the explorer's root. Required performance level
 * and safety integrity level are chosen either directly from option lists or through modal
 * evaluation dialogs. A direct choice discards the stored evaluation answers, while a dialog
 * result stores the answers it produced. Each effective edit calls the explorer's Updated, and
 * level changes also update the level indicator and reselect the function. The level indicator and
 * safety layout child view models are created once in the constructor, and Reset passes down to
 * the layout.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.Services;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class EditFunctionViewModel : ViewModelBase
    {
        private readonly ICultureProvider _cultureProvider;
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly Function _function;
        private readonly ILocalization _localization;
        /// <summary>
        /// Built from the function and the explorer's root. It supplies Name, Description, Area,
        /// Areas, Standard and the flags that decide which level lists are shown.
        /// </summary>
        private readonly EditFunctionModel _model;
        private readonly IPluginPopupService _popupService;
        private readonly ITranslatorFactory _translator;

        public ProgramText AreaText { get; } = new ProgramText("SafetyEvaluation.EditFunction.Area");
        public ProgramText DefaultFunctionName { get; } = new ProgramText("SafetyEvaluation.NewFunction.DefaultFunctionName");
        public ProgramText DescriptionText { get; } = new ProgramText("SafetyEvaluation.EditFunction.FunctionDescription");
        public ProgramText EvaluateText { get; } = new ProgramText("SafetyEvaluation.NewFunction.Evaluate");
        public ProgramText NameText { get; } = new ProgramText("SafetyEvaluation.EditFunction.FunctionName");
        public ProgramText PerformanceLevelText { get; } = new ProgramText("SafetyEvaluation.EditFunction.PerformanceLevel");
        public ProgramText PfhdText { get; } = new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.Pfh");
        public ProgramText SafetyIntegrityLevelText { get; } = new ProgramText("SafetyEvaluation.EditFunction.SafetyIntegrityLevel");
        public ProgramText SpecificSafetyValuesText { get; } = new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues");

        public EditFunctionViewModel(Function function, ISafetyEvaluationExplorer explorer, ISelectionProvider selection,
            NavigationViewModel navigation, ITranslatorFactory translator, ILocalization localization, ISafetyValuesDialogService safetyValuesDialog,
            IUseCaseSelectionDialogService useCaseDialogService, IPluginPopupService popupService, ICultureProvider cultureProvider,
            IMessageViewer messageViewer, IReadOnlyGraph graph)
        {
            _function = function;
            _explorer = explorer;
            _popupService = popupService;
            _cultureProvider = cultureProvider;
            _translator = translator;
            _localization = localization;
            _model = new EditFunctionModel(function, explorer.Root);

            // This is the only call to RefreshSafetyValues, so Pfhd and SafetyLevel keep the
            // values computed here, and no change notification is raised for them.
            RefreshSafetyValues();

            // The getter lambda reads the function's current required level. The setter is the
            // reset variant, so picking a level from the list discards any stored performance
            // level evaluation answers.
            PerformanceLevels = new EnumOptionViewModel<PerformanceLevel>("SafetyEvaluation.EditFunction.PerformanceLevel", _model.PerformanceLevels,
                () => function.RequiredPerformanceLevel, SetPerformanceLevelAndResetEvaluationValues, translator, false);
            // Same arrangement as the performance level list. A direct selection clears the stored
            // safety integrity level evaluation answers.
            SafetyIntegrityLevels = new EnumOptionViewModel<SafetyIntegrityLevel>("SafetyEvaluation.EditFunction.SafetyIntegrityLevel", _model.SafetyIntegrityLevels,
                () => function.RequiredSafetyIntegrityLevel, SetSafetyIntegrityLevelAndResetEvaluationValues, translator, false);
            EvaluateSafetyIntegrityLevelCommand = new DelegateCommand(OnEvaluateSafetyIntegrityLevel);
            EvaluatePerformanceLevelCommand = new DelegateCommand(OnEvaluatePerformanceLevel);

            // Both flags are read once from the model and have no setter, so they do not follow
            // later changes.
            DisplayPerformanceLevel = _model.UsePerformanceLevels;
            DisplaySafetyIntegrityLevel = _model.UseSafetyIntegrityLevels;

            LevelIndicator = new LevelIndicatorViewModel(messageViewer, function);
            SafetyLayout = new SafetyLayoutViewModel(explorer, selection, navigation, function, localization,
                                                       null, safetyValuesDialog, useCaseDialogService, graph, cultureProvider);
        }

        public Area Area
        {
            get => _model.Area;
            // Null and the current area are ignored. Otherwise the root accepts a MoveVisitor
            // given the explorer, the function, its current area and the target area, and only
            // then are Updated and the property change raised.
            set
            {
                if (value == null)
                    return;
                if (value.Equals(_model.Area))
                    return;

                var moveVisitor = new MoveVisitor<Function, Area>(_explorer, _function, _model.Area, value);
                _explorer.Root.Accept(moveVisitor);

                _explorer.Updated();
                OnPropertyChanged(nameof(Area));
            }
        }

        /// <summary>
        /// Each read builds a new ObservableCollection copied from the model's areas. Adding to or
        /// removing from the returned collection does not change the model.
        /// </summary>
        public ObservableCollection<Area> Areas => new(_model.Areas);

        public string Description
        {
            get => _model.Description;
            // An empty or null description is stored as given. Only Name substitutes a default.
            set
            {
                if (_model.Description == value)
                    return;

                _model.Description = value;

                _explorer.Updated();
                OnPropertyChanged(nameof(Description));
            }
        }

        public bool DisplayPerformanceLevel { get; }

        public bool DisplaySafetyIntegrityLevel { get; }

        public ICommand EvaluatePerformanceLevelCommand { get; }

        public ICommand EvaluateSafetyIntegrityLevelCommand { get; }

        public LevelIndicatorViewModel LevelIndicator { get; }

        public string Name
        {
            get => _model.Name;
            // The comparison uses the raw value, and a null or empty name is replaced by
            // DefaultFunctionName.Text. For example, clearing "Door guard" stores the default
            // name, and the notification makes the view show it.
            set
            {
                if (_model.Name == value)
                    return;

                _model.Name = string.IsNullOrEmpty(value) ? DefaultFunctionName.Text : value;
                _explorer.Updated();
                OnPropertyChanged(nameof(Name));
            }
        }

        public EnumOptionViewModel<PerformanceLevel> PerformanceLevels { get; }

        /// <summary>
        /// Filled by RefreshSafetyValues. It is an auto-property, so assigning to it raises no
        /// change notification.
        /// </summary>
        public string Pfhd { get; set; }

        public EnumOptionViewModel<SafetyIntegrityLevel> SafetyIntegrityLevels { get; }

        public SafetyLayoutViewModel SafetyLayout { get; }

        public string SafetyLevel { get; private set; }

        /// <summary>
        /// IEC 62061 gets the SIL label. Any other standard, including ISO 13849-1, gets the PL
        /// label, matching the branch in RefreshSafetyValues.
        /// </summary>
        public ProgramText SafetyLevelText =>
            _model.Standard == SafetyStandard.Iec62061
                ? new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.Sil")
                : new ProgramText("SafetyEvaluation.EditGroup.SpecificSafetyValues.Pl");

        public PerformanceLevel SelectedPerformanceLevel => _model.Function.RequiredPerformanceLevel;
        public SafetyIntegrityLevel SelectedSafetyIntegrityLevel => _model.Function.RequiredSafetyIntegrityLevel;

        private void OnEvaluatePerformanceLevel()
        {
            // Seeded with the function's stored evaluation answers, so the dialog starts from the
            // previous evaluation.
            var model = new EvaluatePerformanceLevelModel(_function.PerformanceLevelEvaluationLevels);

            var evaluatePerformanceLevelDialogViewModel = new EvaluatePerformanceLevelDialogViewModel(
                _popupService, _translator, model, _cultureProvider);

            var popupDefinition = new PopupDefinition
            {
                Content = evaluatePerformanceLevelDialogViewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.Ok | PopupFooterButtons.Cancel,
                CloseCommand = evaluatePerformanceLevelDialogViewModel.CloseCommand,
                OkCommand = evaluatePerformanceLevelDialogViewModel.OkCommand,
                CancelCommand = evaluatePerformanceLevelDialogViewModel.CancelCommand,
                TitleTextId = "SafetyEvaluation.EvaluatePerformanceLevel.Title"
            };

            _popupService.ShowModal(popupDefinition);

            // Read after ShowModal returns. Without a required level, nothing is stored. With one,
            // the dialog's Model replaces the stored answers, and the level goes through
            // SetPerformanceLevel rather than the reset variant, so those answers are kept.
            if (evaluatePerformanceLevelDialogViewModel.RequiredLevel.HasValue)
            {
                _function.PerformanceLevelEvaluationLevels = evaluatePerformanceLevelDialogViewModel.Model;
                SetPerformanceLevel(evaluatePerformanceLevelDialogViewModel.RequiredLevel);
            }
        }

        private void OnEvaluateSafetyIntegrityLevel()
        {
            // Seeded with the stored safety integrity level answers, as in the performance level
            // flow.
            var model = new EvaluateSafetyIntegrityLevelModel(_function.SafetyIntegrityLevelEvaluationLevels);

            var evaluateSafetyIntegrityLevelDialogViewModel = new EvaluateSafetyIntegrityLevelDialogViewModel(
                _popupService, _translator, model, _cultureProvider);

            var popupDefinition = new PopupDefinition
            {
                Content = evaluateSafetyIntegrityLevelDialogViewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.Ok | PopupFooterButtons.Cancel,
                CloseCommand = evaluateSafetyIntegrityLevelDialogViewModel.CloseCommand,
                OkCommand = evaluateSafetyIntegrityLevelDialogViewModel.OkCommand,
                CancelCommand = evaluateSafetyIntegrityLevelDialogViewModel.CancelCommand,
                TitleTextId = "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Title"
            };

            _popupService.ShowModal(popupDefinition);

            // Same rule as the performance level dialog: answers and level are stored only when a
            // level came back, and the answers are not cleared afterwards.
            if (evaluateSafetyIntegrityLevelDialogViewModel.RequiredLevel.HasValue)
            {
                _function.SafetyIntegrityLevelEvaluationLevels = evaluateSafetyIntegrityLevelDialogViewModel.Model;
                SetSafetyIntegrityLevel(evaluateSafetyIntegrityLevelDialogViewModel.RequiredLevel);
            }
        }

        private void RefreshSafetyValues()
        {
            // Pfhd is written in exponential notation using the current culture.
            Pfhd = _model.Function.Pfhd.ToExponentialString(_cultureProvider.GetCurrentCulture());
            // Shows the achieved SIL under IEC 62061, or the achieved PL for any other standard.
            SafetyLevel = _model.Standard == SafetyStandard.Iec62061
                ? _localization.For(_model.Function.SafetyIntegrityLevel).Text
                : _localization.For(_model.Function.PerformanceLevel).Text;
        }

        private void SetPerformanceLevel(PerformanceLevel? level)
        {
            // A null level returns without touching the function, the indicator or the explorer.
            if (!level.HasValue)
                return;

            // The level is stored first, and then the indicator that was built on the same
            // function is updated.
            _model.Function.RequiredPerformanceLevel = level.Value;
            LevelIndicator.Update();

            OnPropertyChanged(nameof(SelectedPerformanceLevel));

            // Updated runs before the function is selected again in the explorer.
            _explorer.Updated();
            _explorer.Select(_function);
        }

        private void SetPerformanceLevelAndResetEvaluationValues(PerformanceLevel? level)
        {
            // The answers are cleared before the null check in SetPerformanceLevel, so even a null
            // selection discards the stored evaluation.
            _function.PerformanceLevelEvaluationLevels = new EvaluatePerformanceLevelModel(null);
            SetPerformanceLevel(level);
        }

        private void SetSafetyIntegrityLevel(SafetyIntegrityLevel? level)
        {
            if (!level.HasValue)
                return;

            _model.Function.RequiredSafetyIntegrityLevel = level.Value;
            LevelIndicator.Update();

            OnPropertyChanged(nameof(SelectedSafetyIntegrityLevel));

            _explorer.Updated();
            _explorer.Select(_function);
        }

        private void SetSafetyIntegrityLevelAndResetEvaluationValues(SafetyIntegrityLevel? level)
        {
            // Clears the stored safety integrity level answers even when the level is null and
            // SetSafetyIntegrityLevel returns early.
            _function.SafetyIntegrityLevelEvaluationLevels = new EvaluateSafetyIntegrityLevelModel(null);
            SetSafetyIntegrityLevel(level);
        }

        public override void Reset()
        {
            // The safety layout is reset before the base class reset runs.
            SafetyLayout.Reset();

            base.Reset();
        }
    }
}
