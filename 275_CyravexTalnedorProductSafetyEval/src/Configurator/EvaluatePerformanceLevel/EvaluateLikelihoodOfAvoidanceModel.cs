/*
 * Derives a likelihood of avoidance from five nullable factor ratings. CountSeverityB counts how
 * many factors hold one group of values (Layman, Medium, Rare, MediumToHigh), CountSeverityC
 * counts how many hold another group (High, Never), and CalculateLikelihoodOfAvoidance maps the
 * two counts to a result. Nothing is derived until IsValid confirms all five factors are set.
 */
using Newtonsoft.Json;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel
{
    public sealed class EvaluateLikelihoodOfAvoidanceModel
    {
        /// <summary>
        /// Passing null leaves every factor null, so the new instance is invalid until all five are
        /// assigned; the factors are nullable enums, so later edits to the copy do not reach the
        /// source.
        /// </summary>
        public EvaluateLikelihoodOfAvoidanceModel(EvaluateLikelihoodOfAvoidanceModel? copyFrom = null)
        {
            OperatorExperience = copyFrom?.OperatorExperience;
            SpeedOfDangerousEvent = copyFrom?.SpeedOfDangerousEvent;
            AvailabilityOfEscapeRoute = copyFrom?.AvailabilityOfEscapeRoute;
            PerceptibilityOfDanger = copyFrom?.PerceptibilityOfDanger;
            ComplexityOfOperation = copyFrom?.ComplexityOfOperation;
        }

        public OperatorExperience? OperatorExperience { get; set; }

        public SpeedOfDangerousEvent? SpeedOfDangerousEvent { get; set; }

        public AvailabilityOfEscapeRoute? AvailabilityOfEscapeRoute { get; set; }

        public PerceptibilityOfDanger? PerceptibilityOfDanger { get; set; }

        public ComplexityOfOperation? ComplexityOfOperation { get; set; }

        public bool IsValid()
        {
            return OperatorExperience != null &&
                   SpeedOfDangerousEvent != null &&
                   AvailabilityOfEscapeRoute != null &&
                   PerceptibilityOfDanger != null &&
                   ComplexityOfOperation != null;
        }

        /// <summary>
        /// Returns null for incomplete input, and also for exactly two B matches with no C match.
        /// Example: Layman experience and Medium speed, with every other factor outside both
        /// groups, gives B=2 and C=0; neither branch below applies, so the result is null.
        /// </summary>
        public LikelyhoodOfAvoidance? CalculateLikelihoodOfAvoidance()
        {
            if (!IsValid())
            {
                return null;
            }

            var severityB = CountSeverityB();
            var severityC = CountSeverityC();

            // A single C match outweighs any number of B matches.
            if (severityC > 0 || severityB >= 3)
            {
                return LikelyhoodOfAvoidance.AlmostImpossible;
            }

            if (severityB <= 1)
            {
                return LikelyhoodOfAvoidance.Possible;
            }

            return null;
        }

        /// <summary>
        /// Each check compares against one value, so the result is between 0 and 5.
        /// OperatorExperience and ComplexityOfOperation can only ever add to this count.
        /// </summary>
        private int CountSeverityB()
        {
            var count = 0;
            if (OperatorExperience == Configurator.EvaluatePerformanceLevel.OperatorExperience.Layman)
            {
                count++;
            }

            if (SpeedOfDangerousEvent == Configurator.EvaluatePerformanceLevel.SpeedOfDangerousEvent.Medium)
            {
                count++;
            }

            if (AvailabilityOfEscapeRoute == Configurator.EvaluatePerformanceLevel.AvailabilityOfEscapeRoute.Rare)
            {
                count++;
            }

            if (PerceptibilityOfDanger == Configurator.EvaluatePerformanceLevel.PerceptibilityOfDanger.Rare)
            {
                count++;
            }

            if (ComplexityOfOperation == Configurator.EvaluatePerformanceLevel.ComplexityOfOperation.MediumToHigh)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// The result is between 0 and 3. A factor checked here cannot also add to CountSeverityB,
        /// because each factor holds only one value.
        /// </summary>
        private int CountSeverityC()
        {
            var count = 0;
            if (SpeedOfDangerousEvent == Configurator.EvaluatePerformanceLevel.SpeedOfDangerousEvent.High)
            {
                count++;
            }

            if (AvailabilityOfEscapeRoute == Configurator.EvaluatePerformanceLevel.AvailabilityOfEscapeRoute.Never)
            {
                count++;
            }

            if (PerceptibilityOfDanger == Configurator.EvaluatePerformanceLevel.PerceptibilityOfDanger.Never)
            {
                count++;
            }

            return count;
        }
    }
}
