/*
 * Collects five avoidance criteria for one dialog and keeps a translated result line in step with
 * them. Each criterion is shown through an option view model whose getter reads the model and
 * whose setter goes through a private Set method. That method writes the model and then recomputes
 * the result. UpdateResult derives Successful, Value and ResultText from the model, so a change to
 * any criterion leaves those three consistent. The performance level dialog reads Successful,
 * Value and Model after this dialog's modal popup returns.
 */
using Cyravex.Plugin;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    class DetermineLikelihoodOfAvoidanceDialogViewModel : DialogViewModelBase
    {
        public DetermineLikelihoodOfAvoidanceDialogViewModel(IPluginPopupService popupService, EvaluateLikelihoodOfAvoidanceModel model, ITranslatorFactory translator) : base(popupService)
        {
            // _translator must be assigned before UpdateResult runs at the end of the constructor,
            // because UpdateResult builds the result text through it.
            _translator = translator;
            Model = model;
            OkCommand = new DelegateCommand(
                executeMethod: () => { });
            // The setter is a method group rather than a plain model assignment, so a selection
            // also refreshes the result; the getter lambda reads the model live, so the option
            // reflects the current state of the same model object.
            OperatorExperienceOption = new OptionWithInfoTextsViewModel<OperatorExperience>(
                optionId: "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.OperatorExperience",
                valueGetter: () => Model.OperatorExperience,
                valueSetter: SetOperatorExperience,
                translator: translator,
                multipleColumns: true);
            SpeedOfDangerousEventOption = new OptionWithInfoTextsViewModel<SpeedOfDangerousEvent>(
                optionId: "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.SpeedOfDangerousEvent",
                valueGetter: () => Model.SpeedOfDangerousEvent,
                valueSetter: SetSpeedOfDangerousEvent,
                translator: translator,
                multipleColumns: true);
            AvailabilityOfEscapeRouteOption = new OptionWithInfoTextsViewModel<AvailabilityOfEscapeRoute>(
                optionId: "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.AvailabilityOfEscapeRoute",
                valueGetter: () => Model.AvailabilityOfEscapeRoute,
                valueSetter: SetAvailabilityOfEscapeRoute,
                translator: translator,
                multipleColumns: true);
            PerceptibilityOfDangerOption = new OptionWithInfoTextsViewModel<PerceptibilityOfDanger>(
                optionId: "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.PerceptibilityOfDanger",
                valueGetter: () => Model.PerceptibilityOfDanger,
                valueSetter: SetPerceptibilityOfDanger,
                translator: translator,
                multipleColumns: true);
            ComplexityOfOperationOption = new OptionWithInfoTextsViewModel<ComplexityOfOperation>(
                optionId: "SafetyEvaluation.EvaluateLikelihoodOfAvoidance.ComplexityOfOperation",
                valueGetter: () => Model.ComplexityOfOperation,
                valueSetter: SetComplexityOfOperation,
                translator: translator,
                multipleColumns: true);

            DescriptionText = translator.ForText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.Description");
            InfoText = translator.ForText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.Info");
            ResultPrefix = translator.ForText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.Result");
            // Computes the initial result from whatever the passed model already holds, so a
            // reopened configurator shows its earlier outcome instead of a blank result.
            UpdateResult();
        }

        public DelegateCommand CancelCommand { get; } = new DelegateCommand(
           executeMethod: () => { });
        public IProgramText DescriptionText { get; }
        public IProgramText InfoText { get; }
        public EvaluateLikelihoodOfAvoidanceModel Model { get; }
        public bool Successful { get; private set; }
        public IProgramText ResultPrefix { get; }
        private IProgramText _resultText;
        /// <summary>
        /// Interfaces cannot overload ==, so the guard compares references: a new text instance
        /// raises PropertyChanged, and assigning the same instance again does not.
        /// </summary>
        public IProgramText ResultText
        {
            get => _resultText;
            private set
            {
                if (value == _resultText) return;
                _resultText = value;
                OnPropertyChanged(nameof(ResultText));
            }
        }

        /// <summary>
        /// Null either when the criteria are incomplete or when they are complete but the model's
        /// calculation returns no single level.
        /// </summary>
        public LikelyhoodOfAvoidance? Value { get; private set; }

        public DelegateCommand OkCommand { get; }
        public OptionWithInfoTextsViewModel<OperatorExperience> OperatorExperienceOption { get; }
        public OptionWithInfoTextsViewModel<SpeedOfDangerousEvent> SpeedOfDangerousEventOption { get; }
        public OptionWithInfoTextsViewModel<AvailabilityOfEscapeRoute> AvailabilityOfEscapeRouteOption { get; }
        public OptionWithInfoTextsViewModel<PerceptibilityOfDanger> PerceptibilityOfDangerOption { get; }
        public OptionWithInfoTextsViewModel<ComplexityOfOperation> ComplexityOfOperationOption { get; }


        private readonly ITranslatorFactory _translator;
        private void SetOperatorExperience(OperatorExperience? value)
        {
            Model.OperatorExperience = value;
            UpdateResult();
        }
        private void SetSpeedOfDangerousEvent(SpeedOfDangerousEvent? value)
        {
            Model.SpeedOfDangerousEvent = value;
            UpdateResult();
        }
        private void SetAvailabilityOfEscapeRoute(AvailabilityOfEscapeRoute? value)
        {
            Model.AvailabilityOfEscapeRoute = value;
            UpdateResult();
        }
        private void SetPerceptibilityOfDanger(PerceptibilityOfDanger? value)
        {
            Model.PerceptibilityOfDanger = value;
            UpdateResult();
        }
        private void SetComplexityOfOperation(ComplexityOfOperation? value)
        {
            Model.ComplexityOfOperation = value;
            UpdateResult();
        }

        /// <summary>
        /// Called after every criterion change; the order of steps matters because valueText
        /// depends on both Successful and Value.
        /// </summary>
        private void UpdateResult()
        {
            Successful = Model.IsValid();
            Value = Model.CalculateLikelihoodOfAvoidance();
            // The fallback is chosen first. For a complete model whose calculation returns null,
            // the key ends in SituationDependent. For an incomplete model it ends in Incomplete,
            // even if Value is non-null.
            string valueText = Successful
                ? "SituationDependent"
                : "Incomplete";
            // Only a complete model with a calculated value uses Value.ToString(), the enum member
            // name, as the last part of the key.
            if (Successful && Value != null)
            {
                valueText = Value.ToString();
            }
            string resultKey = $"SafetyEvaluation.EvaluateLikelihoodOfAvoidance.Result.{valueText}";
            // The key is looked up anew on each update, so a changed criterion swaps in a
            // different translated text.
            ResultText = _translator.ForText(resultKey);

        }
    }
}
