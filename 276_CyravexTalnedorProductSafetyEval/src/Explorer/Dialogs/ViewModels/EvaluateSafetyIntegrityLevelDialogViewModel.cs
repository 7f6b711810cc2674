/*
 * Lets the user set frequency, severity, avoidance and occurrence probabilities and a short-stay
 * flag, and shows a points total and the required safety integrity level, both computed by the
 * model. Each setter writes the model and calls UpdateResult, which refreshes PointsText and hands
 * a level translation key to the base class.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal class EvaluateSafetyIntegrityLevelDialogViewModel : EvaluationDialogViewModelBase<
        EvaluateSafetyIntegrityLevelModel, FrequencyOfExposition,
        SeverityOfDamage, SafetyIntegrityLevel>
    {

        public EvaluateSafetyIntegrityLevelDialogViewModel(
            IPluginPopupService popupService,
            ITranslatorFactory translator,
            EvaluateSafetyIntegrityLevelModel model,
            ICultureProvider cultureProvider) : base(popupService, translator, cultureProvider)
        {
            // Model is assigned before UpdateResult, which reads it; DurationOfStayText can follow
            // because UpdateResult does not use it.
            Model = model;
            UpdateResult();

            DurationOfStayText = Translator.ForText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.DurationOfStay");
        }
        protected override string TextIdFrequencies => "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Frequency";
        protected override string TextIdSeverities => "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Severity";

        public IProgramText DurationOfStayText { get; }

        public bool LessThanTenMinutesStay
        {
            get => Model.LessThanTenMinutesStay;
            // Writing the flag recomputes at once, so the points and level follow the checkbox.
            set { Model.LessThanTenMinutesStay = value; UpdateResult(); }
        }

        public string PointsText { get; private set; }

        public override EvaluateSafetyIntegrityLevelModel Model { get; }

        private EnumOptionViewModel<ProbabilityOfAvoidance> _probabilitiesOfAvoidance;
        public EnumOptionViewModel<ProbabilityOfAvoidance> ProbabilitiesOfAvoidance
        {
            get
            {
                // Created on first read and cached, so every binding shares one instance.
                return _probabilitiesOfAvoidance ?? (_probabilitiesOfAvoidance = new EnumOptionViewModel<ProbabilityOfAvoidance>(
                        optionId: "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Avoidance",
                        valueGetter: () => Model.ProbabilityOfAvoidance,
                        valueSetter: SetProbabilityOfAvoidance,
                        translator: Translator,
                        multipleColumns: true));
            }
        }

        private EnumOptionViewModel<ProbabilityOfOccurence> _probabilitiesOfOccurence;
        public EnumOptionViewModel<ProbabilityOfOccurence> ProbabilitiesOfOccurence
        {
            get
            {
                return _probabilitiesOfOccurence ?? (_probabilitiesOfOccurence = new EnumOptionViewModel<ProbabilityOfOccurence>(
                        optionId: "SafetyEvaluation.EvaluateSafetyIntegrityLevel.Occurence",
                        valueGetter: () => Model.ProbabilityOfOccurence,
                        valueSetter: SetProbabilityOfOccurence,
                        translator: Translator,
                        multipleColumns: true));
            }
        }

        private void SetProbabilityOfAvoidance(ProbabilityOfAvoidance? value)
        {
            Model.ProbabilityOfAvoidance = value;
            UpdateResult();
        }

        private void SetProbabilityOfOccurence(ProbabilityOfOccurence? value)
        {
            Model.ProbabilityOfOccurence = value;
            UpdateResult();
        }

        protected sealed override void UpdateResult()
        {
            // Points are shown only for a valid model and are formatted with the invariant
            // culture, so the number looks the same in every UI language; otherwise a dash is
            // shown.
            string pointsText = Model.IsValid() ? Model.Points.ToString(System.Globalization.CultureInfo.InvariantCulture) : "-";
            string format = Translator.ForText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.Points").Text;
            // The translated text serves as a composite format with the points in {0}; a
            // translation that refers to a higher index would make string.Format throw
            // FormatException.
            PointsText = string.Format(format, pointsText);
            // PointsText has a plain auto setter, so the change notification is raised here by
            // hand.
            OnPropertyChanged(nameof(PointsText));

            // As in the performance level dialog, the key ends with the enum member name of
            // RequiredLevel.
            string textKey = $"SafetyEvaluation.NewFunction.SafetyIntegrityLevel.{Model.RequiredLevel}";
            UpdateResult(textKey, "SafetyEvaluation.EvaluateSafetyIntegrityLevel.RequiredLevel");
        }
    }
}
