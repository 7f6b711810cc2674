/*
 * Picks the curve file that best fits a feeder's device configuration. GetPossibleMatches is
 * called first: it filters file names by voltage and curve type, widens the voltage for fused
 * feeders when nothing fits, and then drops files whose contactor or limiter differs from the
 * feeder's. It turns each survivor into a model whose configuration is parsed from the file name.
 * GetBestMatch then ranks those candidates by the feeder's State, preferring a file with the same
 * device combination and falling back to files with fewer devices. The result is null when no
 * candidate fits.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CurveDataLib.Common;

namespace Siemens.Dalrilin.CPD.Common;

internal static class MatchHelper
{
    /// <summary>
    /// A configuration without a protector (state None) always yields null, whatever the candidates
    /// are.
    /// </summary>
    internal static CurveFileCombinationModel GetBestMatch(FeederDeviceConfiguration configuration, List<CurveFileCombinationModel> possibleMatches)
    {
        return configuration.State switch
               {
                   FeederDeviceConfigurationStates.WithLimiterAndContactor => GetBestMatchForLimiterAndContactor(possibleMatches),
                   FeederDeviceConfigurationStates.WithLimiterWithoutContactor => GetBestMatchForLimiter(possibleMatches),
                   FeederDeviceConfigurationStates.WithContactorWithoutLimiter => GetBestMatchForContactor(possibleMatches),
                   FeederDeviceConfigurationStates.WithoutLimiterAndContactor => GetBestMatchOnlyCircuitBreaker(possibleMatches),
                   _ => null
               };
    }

    /// <summary>
    /// Returns an empty list, never null, when there are no file names or the voltage is null or
    /// empty. The curveType argument is not checked here.
    /// </summary>
    internal static List<CurveFileCombinationModel> GetPossibleMatches(FeederDeviceConfiguration configuration, IReadOnlyDictionary<string, string> filenames, string voltage, string curveType)
    {
        var possibleMatches = new List<CurveFileCombinationModel>();

        if (filenames is not null && filenames.Any() && !string.IsNullOrEmpty(voltage))
        {
            possibleMatches = IterateThroughAllFilenamesForPossibleMatches(curveType, configuration, voltage, filenames);
        }

        return possibleMatches;
    }

    /// <summary>
    /// The parsed configuration is never fused, so the protector getter leaves its hyphens as read
    /// from the file name.
    /// </summary>
    internal static FeederDeviceConfiguration GetFeederDeviceConfiguration(string fileName)
    {
        return new FeederDeviceConfiguration(isSinglePhaseLoad: false)
               {
                   ProtectorMlfb = CurvesFilenameMatchHelper.GetProtector(fileName),
                   ContactorMlfb = CurvesFilenameMatchHelper.GetContactor(fileName),
                   LimiterMlfb = CurvesFilenameMatchHelper.GetLimiter(fileName)
               };
    }

    #region Private Methods

    /// <summary>
    /// Fallback order: limiter and contactor, then limiter only, then circuit breaker only. A
    /// contactor-only file is never chosen for this state.
    /// </summary>
    private static CurveFileCombinationModel GetBestMatchForLimiterAndContactor(IEnumerable<CurveFileCombinationModel> possibleMatches)
    {
        var bestMatch = possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithLimiterAndContactor);

        bestMatch ??= possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithLimiterWithoutContactor);

        bestMatch ??= possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithoutLimiterAndContactor);

        return bestMatch;
    }

    /// <summary>
    /// Tries a limiter-only file first, then a circuit-breaker-only file. Files that include a
    /// contactor are not considered.
    /// </summary>
    private static CurveFileCombinationModel GetBestMatchForLimiter(IEnumerable<CurveFileCombinationModel> possibleMatches)
    {
        var bestMatch = possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithLimiterWithoutContactor);

        bestMatch ??= possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithoutLimiterAndContactor);

        return bestMatch;
    }

    /// <summary>
    /// Tries a contactor-only file first, then a circuit-breaker-only file. Files that include a
    /// limiter are not considered.
    /// </summary>
    private static CurveFileCombinationModel GetBestMatchForContactor(IEnumerable<CurveFileCombinationModel> possibleMatches)
    {
        var bestMatch = possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithContactorWithoutLimiter);

        bestMatch ??= possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithoutLimiterAndContactor);

        return bestMatch;
    }

    private static CurveFileCombinationModel GetBestMatchOnlyCircuitBreaker(IEnumerable<CurveFileCombinationModel> possibleMatches)
    {
        return possibleMatches.FirstOrDefault(m => m.Configuration.State == FeederDeviceConfigurationStates.WithoutLimiterAndContactor);
    }

    private static List<CurveFileCombinationModel> IterateThroughAllFilenamesForPossibleMatches(string curveType, FeederDeviceConfiguration config, string voltage, IReadOnlyDictionary<string, string> filenames)
    {
        var finalMatches = new List<CurveFileCombinationModel>();
        // This query is deferred, so the dictionary is scanned again each time the sequence is
        // enumerated, including by the IsEmpty checks in the fallback step.
        var matches = filenames.Where(match => CurvesFilenameMatchHelper.IsMatchWithVoltageAndCurveType(match.Key, voltage, curveType));
        matches = CheckForFusedFallbackCases(config, voltage, filenames, matches, curveType);

        foreach (var (key, value) in matches)
        {
            var filenameConfig = GetFeederDeviceConfiguration(key);

            // A file that names no contactor passes this check, so a breaker-only file survives
            // even for a feeder with a contactor. This is what lets the fallback tiers in
            // GetBestMatch find it.
            if (CurvesFilenameMatchHelper.HasContactor(key) && !CurvesFilenameMatchHelper.IsMatchWithContactor(key, config.ContactorMlfb))
            {
                continue;
            }

            if (CurvesFilenameMatchHelper.HasLimiter(key) && !CurvesFilenameMatchHelper.IsMatchWithLimiter(key, config.LimiterMlfb))
            {
                continue;
            }

            finalMatches.Add(new CurveFileCombinationModel
                             {
                                 FileName = key,
                                 Configuration = filenameConfig,
                                 JSON = value
                             });
        }

        return finalMatches;
    }

    /// <summary>
    /// Only fused feeders get a fallback, and only when the exact voltage found nothing. For "400"
    /// it tries "500" and then "690"; for "500" it tries "690". Any other voltage string, including
    /// "400V", gets no fallback. A non-empty result is returned unchanged.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> CheckForFusedFallbackCases(FeederDeviceConfiguration config, string voltage, IReadOnlyDictionary<string, string> filenames,
        IEnumerable<KeyValuePair<string, string>> matches, string curveType)
    {
        if (!config.IsFused)
        {
            return matches;
        }

        if (matches.IsEmpty() && voltage == "400")
        {
            matches = filenames.Where(match => CurvesFilenameMatchHelper.IsMatchWithVoltageAndCurveType(match.Key, "500", curveType));

            if (matches.IsEmpty())
            {
                matches = filenames.Where(match => CurvesFilenameMatchHelper.IsMatchWithVoltageAndCurveType(match.Key, "690", curveType));
            }
        }

        // General voltage default cases
        else if (matches.IsEmpty() && voltage == "500")
        {
            matches = filenames.Where(match => CurvesFilenameMatchHelper.IsMatchWithVoltageAndCurveType(match.Key, "690", curveType));
        }

        return matches;
    }

    #endregion // Private Methods
}
