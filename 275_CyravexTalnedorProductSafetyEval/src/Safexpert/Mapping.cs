/*
 * Converts safety-evaluation data in both directions between Safexpert measure records (the Data
 * types) and the tool's Model.Function, for two risk schemes: safety integrity level (SIL) and
 * performance level (PL). SafexpertToTst reads a measure's SIL or PL block and writes a required
 * level plus a fresh evaluation model onto the function. TstToSafexpert goes the other way and
 * builds a new block on the measure from the function. Each direction is made of small static enum
 * switches that mirror each other, so a value can make a round trip. No state is kept: every
 * member is static and writes only through the objects passed in.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Safexpert;

public class Mapping
{
    /// <summary>
    /// Import direction: Safexpert measure to Model.Function. The callers pass the function as the
    /// first argument here, and the measure comes first in TstToSafexpert.
    /// </summary>
    public class SafexpertToTst
    {
        public class Sil
        {
            /// <summary>
            /// Requires measure.SafetyIntegrityLevel to be non-null. The null-forgiving operators
            /// only silence compiler warnings, so a missing block fails with a
            /// NullReferenceException.
            /// </summary>
            public static void SetSilValues(Model.Function function, Data.Measure measure)
            {
                function.RequiredSafetyIntegrityLevel = MapSil(measure.SafetyIntegrityLevel!.RequiredLevel);
                // The function gets a new model that replaces any earlier one. Each criterion is
                // mapped on its own, so a missing or unmatched source criterion becomes null on
                // the model instead of failing the whole import.
                function.SafetyIntegrityLevelEvaluationLevels = new EvaluateSafetyIntegrityLevelModel(null)
                {
                    Severity = Severity(measure.SafetyIntegrityLevel!.Severity),
                    Frequency = Frequency(measure.SafetyIntegrityLevel!.Exposure),
                    ProbabilityOfAvoidance = Avoidance(measure.SafetyIntegrityLevel!.Precautions),
                    ProbabilityOfOccurence = Occurence(measure.SafetyIntegrityLevel!.Probability),
                    LessThanTenMinutesStay = measure.SafetyIntegrityLevel!.ReducedExposure!.GetValueOrDefault()
                };
            }
            /// <summary>
            /// The enum member names differ between the two sides, so the pairing is explicit. It
            /// must stay the exact inverse of TstToSafexpert.Sil.Severity for a round trip to hold,
            /// for example Death to LossOfArm and back to Death. Null or any unlisted value gives
            /// null.
            /// </summary>
            public static SeverityOfDamage? Severity(SafetyIntegrityLevelSeverity? severity) => severity switch
            {
                SafetyIntegrityLevelSeverity.Death => SeverityOfDamage.LossOfArm,
                SafetyIntegrityLevelSeverity.Permanent => SeverityOfDamage.LossOfFinger,
                SafetyIntegrityLevelSeverity.MedicalAttention => SeverityOfDamage.MedicalAttention,
                SafetyIntegrityLevelSeverity.FirstAid => SeverityOfDamage.FirstAid,
                _ => null
            };
            
            /// <summary>
            /// Pairs each Safexpert exposure band with the configurator's band, for example
            /// OncePerWeek to MoreThanOnceInTwoWeeks. The inverse is TstToSafexpert.Sil.Frequency.
            /// Null or unlisted input gives null.
            /// </summary>
            public static Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition? Frequency(SafetyIntegrityLevelExposure? exposure) => exposure switch
            {
                SafetyIntegrityLevelExposure.OncePerHour => Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerHour,
                SafetyIntegrityLevelExposure.OncePerDay => Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerDay,
                SafetyIntegrityLevelExposure.OncePerWeek => Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOnceInTwoWeeks,
                SafetyIntegrityLevelExposure.OncePerYear => Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerYear,
                SafetyIntegrityLevelExposure.LessThanOncePerYear => Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.LessThanOncePerYear,
                _ => null
            };

            /// <summary>
            /// VeryLikely maps to Often, and the other four keep matching names. Null or unlisted
            /// input gives null. Keep this mirrored with TstToSafexpert.Sil.Occurence.
            /// </summary>
            public static ProbabilityOfOccurence? Occurence(SafetyIntegrityLevelProbability? probability) => probability switch
            {
                SafetyIntegrityLevelProbability.VeryLikely => ProbabilityOfOccurence.Often,
                SafetyIntegrityLevelProbability.Likely => ProbabilityOfOccurence.Likely,
                SafetyIntegrityLevelProbability.Possible => ProbabilityOfOccurence.Possible,
                SafetyIntegrityLevelProbability.Rare => ProbabilityOfOccurence.Rare,
                SafetyIntegrityLevelProbability.Negligible => ProbabilityOfOccurence.Negligible,
                _ => null
            };

            /// <summary>
            /// Three-way mapping with matching names. Null or unlisted input gives null.
            /// </summary>
            public static ProbabilityOfAvoidance? Avoidance(SafetyIntegrityLevelPrecautions? precautions) => precautions switch
            {
                SafetyIntegrityLevelPrecautions.Likely => ProbabilityOfAvoidance.Likely,
                SafetyIntegrityLevelPrecautions.Possible => ProbabilityOfAvoidance.Possible,
                SafetyIntegrityLevelPrecautions.Impossible => ProbabilityOfAvoidance.Impossible,
                _ => null
            };

            /// <summary>
            /// Am maps to Other. Any unlisted value falls back to None rather than throwing.
            /// RequiredSil throws on None, though, so a function imported as None needs another
            /// level before it can be exported.
            /// </summary>
            public static Model.SafetyIntegrityLevel MapSil(SafetyIntegrityLevelLevel requiredLevel)
            {
                return requiredLevel switch
                {
                    SafetyIntegrityLevelLevel.Am => Model.SafetyIntegrityLevel.Other,
                    SafetyIntegrityLevelLevel.Sil1 => Model.SafetyIntegrityLevel.Sil1,
                    SafetyIntegrityLevelLevel.Sil2 => Model.SafetyIntegrityLevel.Sil2,
                    SafetyIntegrityLevelLevel.Sil3 => Model.SafetyIntegrityLevel.Sil3,
                    _ => Model.SafetyIntegrityLevel.None,
                };
            }
        }

        public class Pl
        {
            /// <summary>
            /// Same pattern as the SIL import. It requires measure.PerformanceLevel to be non-null,
            /// and it has no reduced-exposure flag.
            /// </summary>
            public static void SetPlValues(Model.Function function, Data.Measure measure)
            {
                var requiredLevel = MapPl(measure.PerformanceLevel!.RequiredLevel);
                function.RequiredPerformanceLevel = requiredLevel;
                // Replaces any earlier PL evaluation model on the function with one built only
                // from this measure.
                function.PerformanceLevelEvaluationLevels = new EvaluatePerformanceLevelModel(null)
                {
                    Severity = Severity(measure.PerformanceLevel!.Severity),
                    Frequency = Frequency(measure.PerformanceLevel!.Frequency),
                    LikelyhoodOfAvoidance = Avoidance(measure.PerformanceLevel!.Precautions),
                    LowProbabilityOfOccurence = Probability(measure.PerformanceLevel!.Probability)
                };
            }
            /// <summary>
            /// Severe maps to Serious and Light to Light. Null or unlisted input gives null.
            /// </summary>
            public static SeverityOfInjury? Severity(PerformanceLevelSeverity? severity) => severity switch
            {
                PerformanceLevelSeverity.Light => SeverityOfInjury.Light,
                PerformanceLevelSeverity.Severe => SeverityOfInjury.Serious,
                _ => null
            };
            /// <summary>
            /// Rare maps to Infrequent and Common to Frequent. Null or unlisted input gives null.
            /// </summary>
            public static Configurator.EvaluatePerformanceLevel.FrequencyOfExposition? Frequency(PerformanceLevelFrequency? frequency) => frequency switch
            {
                PerformanceLevelFrequency.Rare => Configurator.EvaluatePerformanceLevel.FrequencyOfExposition.Infrequent,
                PerformanceLevelFrequency.Common => Configurator.EvaluatePerformanceLevel.FrequencyOfExposition.Frequent,
                _ => null
            };
            /// <summary>
            /// Impossible maps to AlmostImpossible. Null or unlisted input gives null.
            /// </summary>
            public static LikelyhoodOfAvoidance? Avoidance(PerformanceLevelPrecautions? precautions) => precautions switch
            {
                PerformanceLevelPrecautions.Possible => LikelyhoodOfAvoidance.Possible,
                PerformanceLevelPrecautions.Impossible => LikelyhoodOfAvoidance.AlmostImpossible,
                _ => null
            };
            
            /// <summary>
            /// Collapses the nullable enum into a bool: only Low yields true. High, null and any
            /// unlisted value all yield false. Traced through the export at the end of this file, a
            /// measure with no probability comes back out as High.
            /// </summary>
            public static bool Probability(PerformanceLevelProbability? probability) => probability switch
            {
                PerformanceLevelProbability.High => false,
                PerformanceLevelProbability.Low => true,
                _ => false
            };

            /// <summary>
            /// Names match one to one. Any unlisted value falls back to None without an exception.
            /// </summary>
            public static Model.PerformanceLevel MapPl(PerformanceLevelLevel requiredLevel)
            {
                return requiredLevel switch
                {
                    PerformanceLevelLevel.PlA => Model.PerformanceLevel.PlA,
                    PerformanceLevelLevel.PlB => Model.PerformanceLevel.PlB,
                    PerformanceLevelLevel.PlC => Model.PerformanceLevel.PlC,
                    PerformanceLevelLevel.PlD => Model.PerformanceLevel.PlD,
                    PerformanceLevelLevel.PlE => Model.PerformanceLevel.PlE,
                    _ => Model.PerformanceLevel.None,
                };
            }
        }
    }

    /// <summary>
    /// Export direction: Model.Function to Safexpert measure. Each SetXValues assigns a brand-new
    /// block, so any field of the earlier block that is not set here is dropped.
    /// </summary>
    public class TstToSafexpert
    {
        public class Sil
        {
            public static void SetSilValues(Measure measure, Model.Function function)
            {
                // With no evaluation model only the required level is written. The other fields
                // keep whatever defaults Data.SafetyIntegrityLevel gives them.
                if (function.SafetyIntegrityLevelEvaluationLevels == null)
                {
                    measure.SafetyIntegrityLevel = new Data.SafetyIntegrityLevel()
                    {
                        RequiredLevel = RequiredSil(function.RequiredSafetyIntegrityLevel)
                    };
                }
                else{
                // RequiredSil runs first in this initializer and throws for None, so a function
                // without a usable required level cannot be exported even when its evaluation
                // levels are filled.
                measure.SafetyIntegrityLevel = new Data.SafetyIntegrityLevel()
                {
                    RequiredLevel = RequiredSil(function.RequiredSafetyIntegrityLevel),
                    Severity = Severity(function.SafetyIntegrityLevelEvaluationLevels.Severity),
                    Exposure = Frequency(function.SafetyIntegrityLevelEvaluationLevels.Frequency),
                    Precautions = Avoidance(function.SafetyIntegrityLevelEvaluationLevels.ProbabilityOfAvoidance),
                    Probability = Occurence(function.SafetyIntegrityLevelEvaluationLevels.ProbabilityOfOccurence),
                    ReducedExposure = function.SafetyIntegrityLevelEvaluationLevels.LessThanTenMinutesStay
                };
                }
            }
            /// <summary>
            /// Exact inverse of SafexpertToTst.Sil.Severity, for example LossOfFinger to Permanent.
            /// Null or unlisted input gives null.
            /// </summary>
            public static SafetyIntegrityLevelSeverity? Severity(SeverityOfDamage? severity) => severity switch
            {
                SeverityOfDamage.LossOfArm => SafetyIntegrityLevelSeverity.Death,
                SeverityOfDamage.LossOfFinger => SafetyIntegrityLevelSeverity.Permanent,
                SeverityOfDamage.MedicalAttention => SafetyIntegrityLevelSeverity.MedicalAttention,
                SeverityOfDamage.FirstAid => SafetyIntegrityLevelSeverity.FirstAid,
                _ => null
            };
            /// <summary>
            /// Inverse of the import frequency map, for example MoreThanOnceInTwoWeeks to
            /// OncePerWeek. Null or unlisted input gives null.
            /// </summary>
            public static SafetyIntegrityLevelExposure? Frequency(Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition? exposure) => exposure switch
            {
                Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerHour => SafetyIntegrityLevelExposure.OncePerHour,
                Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerDay => SafetyIntegrityLevelExposure.OncePerDay,
                Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOnceInTwoWeeks => SafetyIntegrityLevelExposure.OncePerWeek,
                Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.MoreThanOncePerYear => SafetyIntegrityLevelExposure.OncePerYear,
                Configurator.EvaluateSafetyIntegrityLevel.FrequencyOfExposition.LessThanOncePerYear => SafetyIntegrityLevelExposure.LessThanOncePerYear,
                _ => null
            };
            /// <summary>
            /// Inverse of the import occurrence map: Often goes back to VeryLikely. Null or
            /// unlisted input gives null.
            /// </summary>
            public static SafetyIntegrityLevelProbability? Occurence(ProbabilityOfOccurence? probability) => probability switch
            {
                ProbabilityOfOccurence.Often => SafetyIntegrityLevelProbability.VeryLikely,
                ProbabilityOfOccurence.Likely => SafetyIntegrityLevelProbability.Likely,
                ProbabilityOfOccurence.Possible => SafetyIntegrityLevelProbability.Possible,
                ProbabilityOfOccurence.Rare => SafetyIntegrityLevelProbability.Rare,
                ProbabilityOfOccurence.Negligible => SafetyIntegrityLevelProbability.Negligible,
                _ => null
            };
            /// <summary>
            /// Inverse of the import avoidance map. Null or unlisted input gives null.
            /// </summary>
            public static SafetyIntegrityLevelPrecautions? Avoidance(ProbabilityOfAvoidance? precautions) => precautions switch
            {
                ProbabilityOfAvoidance.Likely => SafetyIntegrityLevelPrecautions.Likely,
                ProbabilityOfAvoidance.Possible => SafetyIntegrityLevelPrecautions.Possible,
                ProbabilityOfAvoidance.Impossible => SafetyIntegrityLevelPrecautions.Impossible,
                _ => null
            };
            /// <summary>
            /// Unlike RequiredSil, None is allowed here and becomes null. Every other value goes
            /// through RequiredSil, so Other becomes Am, Sil1 to Sil3 keep their names, and
            /// anything else still throws.
            /// </summary>
            public static SafetyIntegrityLevelLevel? ReachedSil(Model.SafetyIntegrityLevel reachedLevel)
            {
                return reachedLevel switch
                {
                    Model.SafetyIntegrityLevel.None =>  null,
                    _ => RequiredSil(reachedLevel)
                };
            }

            /// <summary>
            /// Strict mapping with no fallback. For example, Sil2 gives Sil2, while None or any
            /// unlisted value throws an ArgumentException that names the parameter and the
            /// offending value.
            /// </summary>
            public static SafetyIntegrityLevelLevel RequiredSil(Model.SafetyIntegrityLevel requiredLevel)
            {
                return requiredLevel switch
                {
                    Model.SafetyIntegrityLevel.Other => SafetyIntegrityLevelLevel.Am,
                    Model.SafetyIntegrityLevel.Sil1 => SafetyIntegrityLevelLevel.Sil1,
                    Model.SafetyIntegrityLevel.Sil2 => SafetyIntegrityLevelLevel.Sil2,
                    Model.SafetyIntegrityLevel.Sil3 => SafetyIntegrityLevelLevel.Sil3,
                    _ => throw new ArgumentException($"Invalid value: {requiredLevel}", nameof(requiredLevel)),
                };
            }
        }
    
        public class Pl
        {
            /// <summary>
            /// Mirrors the SIL export. Without an evaluation model only the required level is set,
            /// and RequiredPl throws when the function's level is None.
            /// </summary>
            public static void SetPlValues(Measure measure, Model.Function function)
            {
                if (function.PerformanceLevelEvaluationLevels == null)
                {
                    measure.PerformanceLevel = new Data.PerformanceLevel()
                    {
                        RequiredLevel = RequiredPl(function.RequiredPerformanceLevel)
                    };
                }
                else{
                // Unlike the nullable criteria, Probability is always set here because the source
                // is a plain bool. A false value is exported as High.
                measure.PerformanceLevel = new Data.PerformanceLevel()
                {
                    RequiredLevel = RequiredPl(function.RequiredPerformanceLevel),
                    Severity = Severity(function.PerformanceLevelEvaluationLevels!.Severity),
                    Frequency = Frequency(function.PerformanceLevelEvaluationLevels!.Frequency),
                    Precautions = Avoidance(function.PerformanceLevelEvaluationLevels!.LikelyhoodOfAvoidance),
                    Probability = Probability(function.PerformanceLevelEvaluationLevels!.LowProbabilityOfOccurence),
                };
                }
            }
            /// <summary>
            /// Inverse of the import severity map: Serious goes back to Severe. Null or unlisted
            /// input gives null.
            /// </summary>
            public static PerformanceLevelSeverity? Severity(SeverityOfInjury? severity) => severity switch
            {
                SeverityOfInjury.Light => PerformanceLevelSeverity.Light,
                SeverityOfInjury.Serious => PerformanceLevelSeverity.Severe,
                _ => null
            };
            /// <summary>
            /// Infrequent maps to Rare and Frequent to Common. Null or unlisted input gives null.
            /// </summary>
            public static PerformanceLevelFrequency? Frequency(Configurator.EvaluatePerformanceLevel.FrequencyOfExposition? frequency) => frequency switch
            {
                Configurator.EvaluatePerformanceLevel.FrequencyOfExposition.Infrequent => PerformanceLevelFrequency.Rare,
                Configurator.EvaluatePerformanceLevel.FrequencyOfExposition.Frequent => PerformanceLevelFrequency.Common,
                _ => null
            };
            /// <summary>
            /// AlmostImpossible maps back to Impossible. Null or unlisted input gives null.
            /// </summary>
            public static PerformanceLevelPrecautions? Avoidance(LikelyhoodOfAvoidance? precautions) => precautions switch
            {
                LikelyhoodOfAvoidance.Possible => PerformanceLevelPrecautions.Possible,
                LikelyhoodOfAvoidance.AlmostImpossible => PerformanceLevelPrecautions.Impossible,
                _ => null
            };
            /// <summary>
            /// Both bool values are covered, so no default arm is needed: true gives Low and false
            /// gives High. Never returns null.
            /// </summary>
            public static PerformanceLevelProbability Probability(bool probability) => probability switch
                {
                    false => PerformanceLevelProbability.High,
                    true => PerformanceLevelProbability.Low
                };
            
            /// <summary>
            /// Lets None through as null and otherwise delegates to RequiredPl, so PlA to PlE map
            /// by name and anything else throws.
            /// </summary>
            public static PerformanceLevelLevel? ReachedPl(Model.PerformanceLevel reachedLevel)
            {
                return reachedLevel switch
                {
                    Model.PerformanceLevel.None =>  null,
                    _ => RequiredPl(reachedLevel)
                };
            }

            /// <summary>
            /// Strict one-to-one mapping by name. None or any unlisted value throws an
            /// ArgumentException carrying the value and the parameter name.
            /// </summary>
            public static PerformanceLevelLevel RequiredPl(Model.PerformanceLevel requiredLevel)
            {
                return requiredLevel switch
                {
                    Model.PerformanceLevel.PlA => PerformanceLevelLevel.PlA,
                    Model.PerformanceLevel.PlB => PerformanceLevelLevel.PlB,
                    Model.PerformanceLevel.PlC => PerformanceLevelLevel.PlC,
                    Model.PerformanceLevel.PlD => PerformanceLevelLevel.PlD,
                    Model.PerformanceLevel.PlE => PerformanceLevelLevel.PlE,
                    _ => throw new ArgumentException($"Invalid value: {requiredLevel}", nameof(requiredLevel)),
                };
            }
        }
    }
}
