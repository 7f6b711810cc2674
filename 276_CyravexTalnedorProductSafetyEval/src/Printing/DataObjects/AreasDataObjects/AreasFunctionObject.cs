/*
 * Builds one function entry of the areas chapter: a numbered heading, a rendered picture of the
 * function's safety layout, and info rows that differ by the area's safety standard. The
 * constructor renders the graphic first, then adds the description, the required and achieved SIL
 * rows for Iec62061 areas or the PL rows for Iso138491 areas, and finally the achieved PFH.
 * Required levels come from GetRequiredSilText or GetRequiredPlText, which add the evaluation
 * inputs beneath the level when the stored evaluation exists and is valid.
 */
using System.Collections.Generic;
using System.Text;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using SafetyIntegrityLevel = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model.SafetyIntegrityLevel;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.AreasDataObjects
{
    public class AreasFunctionObject : DataObjectBase
    {
        public AreasFunctionObject(ISafetyEvaluationExplorer explorer, IControlRenderer controlRenderer, int baseCount, int areaCount, int functionCount, Function function, Area area, SelectionProvider selection, ICultureProvider cultureProvider, IReadOnlyGraph graph, ILocalization localization) : base(cultureProvider, localization)
        {
            // Heading example: base 1, area 2, function 3 and a function named Stop give "1.2.3
            // Stop".
            Title = $"{baseCount}.{areaCount}.{functionCount} {function.Name}";
            InfosTitle = GetText("SafetyEvaluation.Report.Areas.Function.InfosTitle");

            Graphic = GetFunctionGraphic(function, explorer, controlRenderer, selection, localization, graph, cultureProvider);

            // === Infos ===
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.Description"), function.Description));
            // Areas whose standard is neither Iec62061 nor Iso138491 get no required or achieved
            // level rows, only the description and PFH.
            switch (area.Standard)
            {
                case SafetyStandard.Iec62061:
                    {
                        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.RequiredSil"), GetRequiredSilText(function)));
                        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.AchievedSil"), Localization.For(function.SafetyIntegrityLevel).Text));
                        break;
                    }
                case SafetyStandard.Iso138491:
                    {
                        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.RequiredPl"), GetRequiredPlText(function)));
                        Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.AchievedPl"), Localization.For(function.PerformanceLevel).Text));
                        break;
                    }
            }
            // The PFH row is added for every standard and is formatted in exponential notation
            // with the current culture.
            Infos.Add(new InfoRow(GetText("SafetyEvaluation.Report.Areas.Function.AchievedPfh"), function.Pfhd.ToExponentialString(cultureProvider.GetCurrentCulture())));

            DetailsInfo = GetText("SafetyEvaluation.Report.Areas.Function.DetailsInfo");
        }

        /// <summary>
        /// Builds the control that gets rendered, at a fixed 1400 by 300 size with scroll bars
        /// hidden and the view model as data context. Each of the three areas binds title,
        /// subtitle, items and error flag to view model paths given as strings, so renaming a
        /// SafetyLayoutViewModel property needs the matching path changed here, or the binding no
        /// longer matches.
        /// </summary>
        private SafetyLayout CreateSafetyLayoutControl(SafetyLayoutViewModel safetyLayoutViewModel)
        {
            var safetyLayoutControl = new SafetyLayout
            {
                Height = 300,
                Width = 1400,
                DataContext = safetyLayoutViewModel,
                HideScrollBars = true,
            };

            var binder = new Binder(safetyLayoutControl, safetyLayoutViewModel);
            binder.Bind(SafetyLayout.Area1TitleProperty, "DetectionAreaText.Text");
            binder.Bind(SafetyLayout.Area1SubtitleProperty, "DetectionSafetyLevelText.Text");
            binder.Bind(SafetyLayout.Area1ItemsSourceProperty, "DetectionComponents");
            binder.Bind(SafetyLayout.Area1HasErrorProperty, "HasDetectionComponentsRequiredLevel");

            binder.Bind(SafetyLayout.Area2TitleProperty, "EvaluationAreaText.Text");
            binder.Bind(SafetyLayout.Area2SubtitleProperty, "EvaluationSafetyLevelText.Text");
            binder.Bind(SafetyLayout.Area2ItemsSourceProperty, "EvaluationComponents");
            binder.Bind(SafetyLayout.Area2HasErrorProperty, "HasEvaluationComponentsRequiredLevel");

            binder.Bind(SafetyLayout.Area3TitleProperty, "ReactionAreaText.Text");
            binder.Bind(SafetyLayout.Area3SubtitleProperty, "ReactionSafetyLevelText.Text");
            binder.Bind(SafetyLayout.Area3ItemsSourceProperty, "ReactionComponents");
            binder.Bind(SafetyLayout.Area3HasErrorProperty, "HasReactionComponentsRequiredLevel");

            return safetyLayoutControl;
        }

        private byte[] GetFunctionGraphic(Function function, ISafetyEvaluationExplorer explorer, IControlRenderer controlRenderer, SelectionProvider selection, ILocalization localization, IReadOnlyGraph graph, ICultureProvider cultureProvider)
        {
            // The view model gets only the explorer, selection, function, localization, graph and
            // culture; the other arguments are passed as null.
            var safetyLayoutViewModel = new SafetyLayoutViewModel(explorer, selection, null, function, localization, null, null, null, graph, cultureProvider);

            // The control is created through a factory passed to the renderer, so its construction
            // happens inside the renderer's call rather than here.
            var image = controlRenderer.RenderToByteArray(() => CreateSafetyLayoutControl(safetyLayoutViewModel), 96);

            // Reset runs only after the byte array has been returned, so the view model stays
            // intact for the whole render and is reset before the image is stored.
            safetyLayoutViewModel.Reset();

            return image;
        }

        /// <summary>
        /// Starts with the required PL text, looked up under a key that ends with the value of
        /// RequiredPerformanceLevel. Only when evaluation settings exist and IsValid holds does it
        /// add a blank line, one line each for severity, frequency and avoidance, the tab-indented
        /// avoidance details and, if set, the low-probability note; otherwise the result is the
        /// level text alone.
        /// </summary>
        private string GetRequiredPlText(Function function)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GetText($"SafetyEvaluation.EditFunction.PerformanceLevel.{function.RequiredPerformanceLevel}"));
            var plSettings = function.PerformanceLevelEvaluationLevels;
            if (plSettings != null && plSettings.IsValid())
            {
                // Two line breaks end the level line and leave an empty line before the inputs.
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluatePerformanceLevel.Severity", plSettings.Severity));
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluatePerformanceLevel.Frequency", plSettings.Frequency));
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluatePerformanceLevel.Avoidance", plSettings.LikelyhoodOfAvoidance));
                AppendLikelihoodOfAvoidanceSettings(plSettings, stringBuilder);
                if (plSettings.LowProbabilityOfOccurence)
                {
                    // Append rather than AppendLine is used, so the note is the last line and has
                    // no trailing break.
                    stringBuilder.Append(GetText("SafetyEvaluation.EvaluatePerformanceLevel.LowProbabilityOfOccurence"));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Adds five tab-indented lines so the avoidance inputs appear nested under the Avoidance
        /// line written just before; with no LikelihoodOfAvoidanceModel nothing is added.
        /// </summary>
        private void AppendLikelihoodOfAvoidanceSettings(EvaluatePerformanceLevelModel plSettings, StringBuilder stringBuilder)
        {
            var likelihoodOfAvoidance = plSettings.LikelihoodOfAvoidanceModel;

            if (likelihoodOfAvoidance == null)
            {
                return;
            }

            stringBuilder.AppendLine("\t" + LabelAndValueText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.OperatorExperience", likelihoodOfAvoidance.OperatorExperience));
            stringBuilder.AppendLine("\t" + LabelAndValueText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.SpeedOfDangerousEvent", likelihoodOfAvoidance.SpeedOfDangerousEvent));
            stringBuilder.AppendLine("\t" + LabelAndValueText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.AvailabilityOfEscapeRoute", likelihoodOfAvoidance.AvailabilityOfEscapeRoute));
            stringBuilder.AppendLine("\t" + LabelAndValueText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.PerceptibilityOfDanger", likelihoodOfAvoidance.PerceptibilityOfDanger));
            stringBuilder.AppendLine("\t" + LabelAndValueText("SafetyEvaluation.EvaluateLikelihoodOfAvoidance.ComplexityOfOperation", likelihoodOfAvoidance.ComplexityOfOperation));
        }

        /// <summary>
        /// Uses the same layout as GetRequiredPlText, but for SIL: the level text from a key ending
        /// with RequiredSafetyIntegrityLevel, then, for valid evaluation settings, severity,
        /// frequency, occurrence and avoidance lines and the duration-of-stay note when
        /// LessThanTenMinutesStay is set. Unlike the PL text, it has no indented sub-lines.
        /// </summary>
        private string GetRequiredSilText(Function function)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GetText($"SafetyEvaluation.EditFunction.SafetyIntegrityLevel.{function.RequiredSafetyIntegrityLevel}"));
            if (function.SafetyIntegrityLevelEvaluationLevels != null && function.SafetyIntegrityLevelEvaluationLevels.IsValid())
            {
                stringBuilder.AppendLine();
                stringBuilder.AppendLine();
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.Severity", function.SafetyIntegrityLevelEvaluationLevels.Severity));
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.Frequency", function.SafetyIntegrityLevelEvaluationLevels.Frequency));
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.Occurence", function.SafetyIntegrityLevelEvaluationLevels.ProbabilityOfOccurence));
                stringBuilder.AppendLine(LabelAndValueText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.Avoidance", function.SafetyIntegrityLevelEvaluationLevels.ProbabilityOfAvoidance));
                if (function.SafetyIntegrityLevelEvaluationLevels.LessThanTenMinutesStay)
                {
                    stringBuilder.Append(GetText("SafetyEvaluation.EvaluateSafetyIntegrityLevel.DurationOfStay"));
                }
            }

            return stringBuilder.ToString();
        }

        [UsedImplicitly]
        public string DetailsInfo { get; }

        /// <summary>
        /// Holds the image bytes that the control renderer produced in the constructor.
        /// </summary>
        [UsedImplicitly]
        public byte[] Graphic { get; }

        [UsedImplicitly]
        public List<InfoRow> Infos { get; } = new();

        [UsedImplicitly]
        public string InfosTitle { get; }

        [UsedImplicitly]
        public string Title { get; }
    }
}
