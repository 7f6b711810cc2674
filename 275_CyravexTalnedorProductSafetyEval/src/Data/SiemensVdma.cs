/*
 * Decides whether part numbers match the use cases of the shipped database by turning use case
 * part numbers into regexes anchored at the start. The constructor builds one combined regex from
 * the use cases that carry any device-type parameters, and HasUseCaseFor checks against it.
 * IsUseCase builds one regex per use case pattern instead. Both cache their results in concurrent
 * dictionaries; in a race two threads compute the same value and the first TryAdd keeps it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public class SiemensVdma : Vdma
{
    /// <summary>
    /// Matches nothing, because the lookahead forbids an x at the very position where an x is then
    /// required; it is used when no pattern survives filtering.
    /// </summary>
    private const string NeverMatchingPattern = "(?!x)x";
    private readonly Regex _deviceTypeRegex;
    private readonly ConcurrentDictionary<string, bool> _deviceTypeCache = new();
    /// <summary>
    /// Keyed by the use case pattern with spaces removed; each entry holds that pattern's regex
    /// plus a cache of results per space-free part number.
    /// </summary>
    private readonly ConcurrentDictionary<string, Tuple<Regex, ConcurrentDictionary<string, bool>>> _isUseCaseCache = new();

    public SiemensVdma(
        IEnumerable<UseCase> useCases,
        VdmaTextTranslations translations,
        VdmaInfo info) : base(useCases, translations, info)
    {
        _deviceTypeRegex = CreatePartNumberRegex(UseCases
                                                 .Where(u => u.DeviceType1Parameters != null
                                                             || u.DeviceType2Parameters != null
                                                             || u.DeviceType3Parameters != null));
    }

    public override bool IsBuiltIn => true;

    private static string ConvertWildcardsToRegexPatterns(string p) => p
                                                                       .Replace(" ", "")
                                                                       .Replace("x", ".");

    private static Regex CreatePartNumberRegex(IEnumerable<UseCase> useCases)
    {
        // Entries that are "-" or blank after cleaning are dropped, and patterns that become equal
        // after cleaning collapse to one alternative.
        var patterns = useCases.Select(u => u.PartNumber)
                               .Select(ConvertWildcardsToRegexPatterns)
                               .Distinct()
                               .Where(p => p != "-" && !string.IsNullOrWhiteSpace(p))
                               .Select(p => '^' + p);
        var combined = string.Join("|", patterns);

        // Every * becomes .*, so "3SK1 1xx-*" ends as ^3SK11..-.*; with no end anchor, any suffix
        // after a matched prefix is accepted.
        combined = Regex.Replace(combined, "(\\*)", ".$1");

        return combined.Length == 0 ? new Regex(NeverMatchingPattern) : new Regex(combined);
    }

    public override bool HasUseCaseFor(string mlfb)
    {
        // The cache key is the raw part number, so the same number written with different spacing
        // is matched and stored once per spelling.
        if (_deviceTypeCache.TryGetValue(mlfb, out var cachedResult))
        {
            return cachedResult;
        }

        // The part number is matched with spaces removed, as the patterns are.
        var result = _deviceTypeRegex.IsMatch(mlfb.Replace(" ", ""));
        _deviceTypeCache.TryAdd(mlfb, result);

        return result;
    }

    public override bool IsUseCase(UseCase useCase, string mlfb)
    {
        var cleanedUseCasePattern = useCase.PartNumber.Replace(" ", "");
        var cleanedMlfb = mlfb.Replace(" ", "");

        if (!_isUseCaseCache.TryGetValue(cleanedUseCasePattern, out var cachedResult))
        {
            // A use case whose part number is "-" or blank gets the never-matching regex here, so
            // it matches no part number.
            var regex = CreatePartNumberRegex(new[]
            {
                useCase,
            });
            var cachePair = new Tuple<Regex, ConcurrentDictionary<string, bool>>(regex, new ConcurrentDictionary<string, bool>());
            var result = regex.IsMatch(cleanedMlfb);

            cachePair.Item2[cleanedMlfb] = result;
            _isUseCaseCache.TryAdd(cleanedUseCasePattern, cachePair);

            return result;
        }

        if (cachedResult.Item2.TryGetValue(cleanedMlfb, out var cachedValue))
        {
            return cachedValue;
        }

        var useCaseMatch = cachedResult.Item1.IsMatch(cleanedMlfb);
        cachedResult.Item2.TryAdd(cleanedMlfb, useCaseMatch);

        return useCaseMatch;
    }
}
