/*
 * Computes a safety integrity level from a point score. Points adds frequency points, taken from
 * one of two tables chosen by LessThanTenMinutesStay, to occurrence points and avoidance points.
 * RequiredLevel then compares that sum with thresholds that depend on the severity. Points returns
 * 0 when an input is missing, and RequiredLevel treats 0 as NotApplicable. Because the smallest
 * table entries are 2, 1 and 1, a complete set of inputs sums to between 4 and 15.
 */
using Newtonsoft.Json;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel
{
    public class EvaluateSafetyIntegrityLevelModel : EvaluationModel<FrequencyOfExposition, SeverityOfDamage, SafetyIntegrityLevel>
    {
        /// <summary>
        /// Frequency points used when LessThanTenMinutesStay is false.
        /// </summary>
        private static readonly Dictionary<FrequencyOfExposition, int> FrequencyToPoints = new()
        {
            { FrequencyOfExposition.MoreThanOncePerHour, 5 },
            { FrequencyOfExposition.MoreThanOncePerDay, 5 },
            { FrequencyOfExposition.MoreThanOnceInTwoWeeks, 4 },
            { FrequencyOfExposition.MoreThanOncePerYear, 3 },
            { FrequencyOfExposition.LessThanOncePerYear, 2 }
        };

        /// <summary>
        /// Compared with the table above, MoreThanOncePerDay, MoreThanOnceInTwoWeeks and
        /// MoreThanOncePerYear each score one point less, while MoreThanOncePerHour and
        /// LessThanOncePerYear keep their points.
        /// </summary>
        private static readonly Dictionary<FrequencyOfExposition, int> FrequencyToPointsLessThanTenMinutes = new()
        {
            { FrequencyOfExposition.MoreThanOncePerHour, 5 },
            { FrequencyOfExposition.MoreThanOncePerDay, 4 },
            { FrequencyOfExposition.MoreThanOnceInTwoWeeks, 3 },
            { FrequencyOfExposition.MoreThanOncePerYear, 2 },
            { FrequencyOfExposition.LessThanOncePerYear, 2 }
        };

        private static readonly Dictionary<ProbabilityOfOccurence, int> ProbabilityOfOccurenceToPoints = new()
        {
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfOccurence.Often, 5 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfOccurence.Likely, 4 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfOccurence.Possible, 3 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfOccurence.Rare, 2 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfOccurence.Negligible, 1 }
        };

        /// <summary>
        /// Avoidance scores 5, 3 or 1, so it moves the total in steps of two.
        /// </summary>
        private static readonly Dictionary<ProbabilityOfAvoidance, int> ProbabilityOfAvoidanceToPoints = new()
        {
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfAvoidance.Impossible, 5 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfAvoidance.Possible, 3 },
            { Configurator.EvaluateSafetyIntegrityLevel.ProbabilityOfAvoidance.Likely, 1 }
        };

        /// <summary>
        /// Passing null leaves every input unset, so Points is 0 and RequiredLevel is
        /// NotApplicable. The selectable option lists are rebuilt from the enums.
        /// </summary>
        public EvaluateSafetyIntegrityLevelModel(EvaluateSafetyIntegrityLevelModel? copyFrom = null)
        {
            ProbabilityOfOccurence = copyFrom?.ProbabilityOfOccurence;
            ProbabilityOfAvoidance = copyFrom?.ProbabilityOfAvoidance;
            Frequency = copyFrom?.Frequency;
            Severity = copyFrom?.Severity;
            LessThanTenMinutesStay = copyFrom?.LessThanTenMinutesStay ?? false;
            ProbabilitiesOfOccurence = Enum.GetValues(typeof(ProbabilityOfOccurence)).Cast<ProbabilityOfOccurence>().ToList();
            ProbabilitiesOfAvoidance = Enum.GetValues(typeof(ProbabilityOfAvoidance)).Cast<ProbabilityOfAvoidance>().ToList();
        }

        public bool LessThanTenMinutesStay { get; set; }

        [JsonIgnore]
        public int Points
        {
            get
            {
                // Severity is not checked here. A zero total stands for missing input, because a
                // complete set never sums below 4.
                if (Frequency == null || ProbabilityOfOccurence == null || ProbabilityOfAvoidance == null)
                {
                    return 0;
                }

                int frequencyPoints;
                if (!LessThanTenMinutesStay)
                {
                    // Dictionary indexers throw KeyNotFoundException for any enum value that is
                    // not listed in the table.
                    frequencyPoints = FrequencyToPoints[Frequency.Value];
                }
                else
                {
                    frequencyPoints = FrequencyToPointsLessThanTenMinutes[Frequency.Value];
                }

                var probabilityOfOccurencePoints = ProbabilityOfOccurenceToPoints[ProbabilityOfOccurence.Value];
                var probabilityOfAvoidancePoints = ProbabilityOfAvoidanceToPoints[ProbabilityOfAvoidance.Value];

                // Example: MoreThanOncePerDay (5), Likely occurrence (4) and Possible avoidance
                // (3) give 12.
                return frequencyPoints + probabilityOfOccurencePoints + probabilityOfAvoidancePoints;
            }
        }

        [JsonIgnore]
        public IEnumerable<ProbabilityOfAvoidance> ProbabilitiesOfAvoidance { get; }

        [JsonIgnore]
        public IEnumerable<ProbabilityOfOccurence> ProbabilitiesOfOccurence { get; }

        public ProbabilityOfAvoidance? ProbabilityOfAvoidance { get; set; }

        public ProbabilityOfOccurence? ProbabilityOfOccurence { get; set; }

        [JsonIgnore]
        public override SafetyIntegrityLevel RequiredLevel
        {
            get
            {
                var points = Points;
                if (Severity == null || points == 0)
                {
                    return SafetyIntegrityLevel.NotApplicable;
                }

                switch (Severity)
                {
                    // LossOfArm never yields Other. A total of 12 gives Sil3, and any total below
                    // 11 gives Sil2.
                    case SeverityOfDamage.LossOfArm:
                        return points >= 11
                            ? SafetyIntegrityLevel.Sil3
                            : SafetyIntegrityLevel.Sil2;
                    // Bands: 4–7 gives Other, 8–10 Sil1, 11–13 Sil2, and 14–15 Sil3, so a total of
                    // 12 gives Sil2.
                    case SeverityOfDamage.LossOfFinger:
                        if (points < 8)
                        {
                            return SafetyIntegrityLevel.Other;
                        }

                        if (points < 11)
                        {
                            return SafetyIntegrityLevel.Sil1;
                        }

                        if (points < 14)
                        {
                            return SafetyIntegrityLevel.Sil2;
                        }

                        return SafetyIntegrityLevel.Sil3;
                    // Bands: up to 10 gives Other, 11–13 Sil1, and 14–15 Sil2.
                    case SeverityOfDamage.MedicalAttention:
                        if (points < 11)
                        {
                            return SafetyIntegrityLevel.Other;
                        }

                        if (points < 14)
                        {
                            return SafetyIntegrityLevel.Sil1;
                        }

                        return SafetyIntegrityLevel.Sil2;
                    // Only totals of 14 or 15 reach Sil1.
                    case SeverityOfDamage.FirstAid:
                        if (points < 14)
                        {
                            return SafetyIntegrityLevel.Other;
                        }

                        return SafetyIntegrityLevel.Sil1;
                    // Reached for any other severity value, even when the point total is complete.
                    default:
                        return SafetyIntegrityLevel.NotApplicable;
                }
            }
        }

        /// <summary>
        /// Adds the Severity check that Points leaves out.
        /// </summary>
        public override bool IsValid()
        {
            return Severity != null && Frequency != null && ProbabilityOfOccurence != null && ProbabilityOfAvoidance != null;
        }
    }
}
