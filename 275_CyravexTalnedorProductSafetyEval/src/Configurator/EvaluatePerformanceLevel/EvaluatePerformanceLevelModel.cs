/*
 * Holds the inputs for a performance level evaluation: frequency and severity from the base
 * EvaluationModel, a likelihood of avoidance, and a low-occurrence flag. RequiredLevel turns these
 * into a point score that indexes an ordered list of levels. The nested
 * EvaluateLikelihoodOfAvoidanceModel is carried along, but RequiredLevel reads only the
 * LikelyhoodOfAvoidance property, not the nested model.
 */
using Newtonsoft.Json;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel
{
    public class EvaluatePerformanceLevelModel : EvaluationModel<FrequencyOfExposition, SeverityOfInjury, PerformanceLevel>
    {
        /// <summary>
        /// Ordered so that the list index equals the point score from RequiredLevel, which ranges
        /// from 0 (PlA) to 4 (PlE).
        /// </summary>
        private static readonly List<PerformanceLevel> PerformanceLevels =
        [
            PerformanceLevel.PlA,
            PerformanceLevel.PlB,
            PerformanceLevel.PlC,
            PerformanceLevel.PlD,
            PerformanceLevel.PlE
        ];

        /// <summary>
        /// Always builds a new nested model, copying from the source's model when there is one. The
        /// list of selectable avoidance values is rebuilt from the enum rather than copied.
        /// </summary>
        public EvaluatePerformanceLevelModel(EvaluatePerformanceLevelModel? copyFrom = null)
        {
            LikelihoodOfAvoidanceModel = new EvaluateLikelihoodOfAvoidanceModel(copyFrom?.LikelihoodOfAvoidanceModel);
            LikelyhoodOfAvoidance = copyFrom?.LikelyhoodOfAvoidance;
            LowProbabilityOfOccurence = copyFrom?.LowProbabilityOfOccurence ?? false;
            Frequency = copyFrom?.Frequency;
            Severity = copyFrom?.Severity;
            ProbabilitiesOfAvoidance = Enum.GetValues(typeof(LikelyhoodOfAvoidance))
                .Cast<LikelyhoodOfAvoidance>()
                .ToList();
        }

        public LikelyhoodOfAvoidance? LikelyhoodOfAvoidance { get; set; }

        public EvaluateLikelihoodOfAvoidanceModel LikelihoodOfAvoidanceModel { get; set; }

        public bool LowProbabilityOfOccurence { get; set; }

        [JsonIgnore]
        public IEnumerable<LikelyhoodOfAvoidance> ProbabilitiesOfAvoidance { get; }

        [JsonIgnore]
        public override PerformanceLevel RequiredLevel
        {
            get
            {
                if (Severity == null || Frequency == null || LikelyhoodOfAvoidance == null)
                {
                    return PerformanceLevel.NotApplicable;
                }

                // Worked example: AlmostImpossible, Frequent and Serious give 1+1+2=4, which
                // selects PlE; with LowProbabilityOfOccurence set the score drops to 3, which
                // selects PlD.
                var points = 0;
                if (LikelyhoodOfAvoidance == Configurator.EvaluatePerformanceLevel.LikelyhoodOfAvoidance.AlmostImpossible)
                {
                    points++;
                }

                if (Frequency == FrequencyOfExposition.Frequent)
                {
                    points++;
                }

                if (Severity == SeverityOfInjury.Serious)
                {
                    points += 2;
                }

                // The guard keeps the score from going below 0, so a zero score stays at PlA
                // whatever the flag says.
                if (points >= 1 && LowProbabilityOfOccurence)
                {
                    points--;
                }

                return PerformanceLevels[points];
            }
        }

        /// <summary>
        /// Checks the same three inputs as the null test in RequiredLevel.
        /// </summary>
        public override bool IsValid()
        {
            return Severity != null && Frequency != null && LikelyhoodOfAvoidance != null;
        }
    }
}
