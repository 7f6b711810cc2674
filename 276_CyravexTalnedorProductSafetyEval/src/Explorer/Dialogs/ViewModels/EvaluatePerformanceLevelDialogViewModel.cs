/*
 * Lets the user pick frequency, severity and likelihood of avoidance, and shows the required
 * performance level computed by the model. The likelihood can be chosen directly from an option
 * list or worked out in a nested DetermineLikelihoodOfAvoidance dialog. That dialog's configurator
 * model is stored on the main model alongside the chosen value. Each input setter writes the model
 * and calls UpdateResult, which passes the base class a translation key built from the model's
 * required level.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Plugin;
using Cyravex.Base.Ui.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    class EvaluatePerformanceLevelDialogViewModel : EvaluationDialogViewModelBase<EvaluatePerformanceLevelModel, FrequencyOfExposition, SeverityOfInjury, PerformanceLevel>
    {

        public EvaluatePerformanceLevelDialogViewModel(
            IPluginPopupService popupService,
            ITranslatorFactory translator,
            EvaluatePerformanceLevelModel model,
            ICultureProvider cultureProvider)
            : base(popupService, translator, cultureProvider)
        {
            // Model must be set before UpdateResult, which reads Model.RequiredLevel.
            Model = model;
            DeterminePossibilityCommand = new DelegateCommand(executeMethod: OpenDeterminePossibilityDialog);
            UpdateResult();
        }

        public DelegateCommand DeterminePossibilityCommand { get; private set; }

        protected override string TextIdFrequencies => "SafetyEvaluation.EvaluatePerformanceLevel.Frequency";
        protected override string TextIdSeverities => "SafetyEvaluation.EvaluatePerformanceLevel.Severity";

        public bool LowProbabilityOfOccurence
        {
            get => Model.LowProbabilityOfOccurence;
            // Writing the flag recomputes the result at once, so the shown level follows the
            // checkbox.
            set { Model.LowProbabilityOfOccurence = value; UpdateResult(); }
        }
        public ProgramText LowProbabilityOfOccurenceText => new ProgramText(
                "SafetyEvaluation.EvaluatePerformanceLevel.LowProbabilityOfOccurence");


        public override EvaluatePerformanceLevelModel Model { get; }

        private EnumOptionViewModel<LikelyhoodOfAvoidance> _probabilitiesOfAvoidance;
        public EnumOptionViewModel<LikelyhoodOfAvoidance> ProbabilitiesOfAvoidance
        {
            get
            {
                // Built lazily on first read and cached, so all bindings share one instance;
                // Refresh is called on it when the value changes outside its own setter.
                return _probabilitiesOfAvoidance ?? (_probabilitiesOfAvoidance = new EnumOptionViewModel<LikelyhoodOfAvoidance>(
                        optionId: "SafetyEvaluation.EvaluatePerformanceLevel.Avoidance",
                        valueGetter: () => Model.LikelyhoodOfAvoidance,
                        valueSetter: SetProbabilityOfAvoidance,
                        translator: Translator,
                        multipleColumns: true));
            }
        }

        private void OpenDeterminePossibilityDialog()
        {
            // The nested dialog works on a new configurator model built from the stored one, which
            // is null until a configurator result has been kept.
            EvaluateLikelihoodOfAvoidanceModel configuratorModel = new EvaluateLikelihoodOfAvoidanceModel(Model.LikelihoodOfAvoidanceModel);
            DetermineLikelihoodOfAvoidanceDialogViewModel dialogViewModel = new DetermineLikelihoodOfAvoidanceDialogViewModel(PopupService, configuratorModel, Translator);
            PopupDefinition popup = new PopupDefinition
            {
                Content = dialogViewModel,
                HeaderButtons = PopupHeaderButtons.Close,
                Buttons = PopupFooterButtons.Ok | PopupFooterButtons.Cancel,
                CloseCommand = dialogViewModel.CloseCommand,
                OkCommand = dialogViewModel.OkCommand,
                CancelCommand = dialogViewModel.CancelCommand,
                TitleTextId = "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.Title",
            };
            PopupService.ShowModal(popup);
            // Successful holds the nested dialog's last validity check; when the criteria were
            // incomplete, the main model keeps its previous likelihood and configurator model.
            if (!dialogViewModel.Successful)
            {
                return;
            }
            // The configurator model is stored before the value is set, so
            // SetProbabilityOfAvoidance finds a configurator whose calculated value matches and
            // keeps it.
            Model.LikelihoodOfAvoidanceModel = dialogViewModel.Model;
            SetProbabilityOfAvoidance(dialogViewModel.Value);
            // The list's getter reads the model, but the value changed outside the list's setter,
            // so Refresh makes the list show the new selection.
            ProbabilitiesOfAvoidance.Refresh();
        }

        /// <summary>
        /// Keeps the stored configurator model only while it agrees with the chosen value. Example:
        /// the configurator computed one level and the user then picks a different one in the list;
        /// fromModel differs from value, so the configurator model is dropped. If the configurator
        /// yields null, it is kept whatever value is picked.
        /// </summary>
        private void SetProbabilityOfAvoidance(LikelyhoodOfAvoidance? value)
        {
            LikelyhoodOfAvoidance? fromModel = Model.LikelihoodOfAvoidanceModel?.CalculateLikelihoodOfAvoidance();
            if (fromModel != null && value != fromModel)
            {
                Model.LikelihoodOfAvoidanceModel = null;
            }
            Model.LikelyhoodOfAvoidance = value;
            UpdateResult();
        }
        protected sealed override void UpdateResult()
        {
            // The key ends with the enum member name of RequiredLevel; the second key labels the
            // result.
            string textPrefix = "SafetyEvaluation.NewFunction.PerformanceLevel";
            string textKey = $"{textPrefix}.{Model.RequiredLevel}";
            UpdateResult(textKey, "SafetyEvaluation.EvaluatePerformanceLevel.RequiredLevel");
        }
    }
}
