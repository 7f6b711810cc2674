/*
 * Answers catalog queries over an in-memory list of use cases and per-language text tables.
 * Lookups first narrow the candidates by subsystem type and part number through IsUseCase.
 * GetBestMatchUseCases then keeps only the candidates that share the highest-rated part number,
 * and GetUseCase picks the first of these whose Hierarchy2 and Hierarchy3 constraints equal the
 * group's. Text lookup falls back from the culture's language to English and then German.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.RegularExpressions;
using Group = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model.Group;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public class Vdma : IVdma
{
    private readonly VdmaTextTranslations _translations;
    private readonly List<UseCase>        _useCases;

    public Vdma(IEnumerable<UseCase> useCases, VdmaTextTranslations translations, VdmaInfo info)
    {
        _useCases = useCases.ToList();
        // Calls the virtual IsBuiltIn, so a subclass that overrides it marks every use case as
        // built-in.
        _useCases.ForEach(uc => uc.IsBuiltIn = IsBuiltIn);
        _translations = translations;
        Info          = info;
    }

    /// <summary>
    /// Compares only the Hierarchy2 and Hierarchy3 entries, ordered by key. A group with null
    /// hierarchy values matches only use cases that have neither constraint, and a use case with
    /// two constraints of the same hierarchy makes ToDictionary throw.
    /// </summary>
    private bool HasMatchingHierarchies(Group group, UseCase useCase)
    {
        var hierarchies = useCase.Constraints.Where(c => c.Hierarchy is "Hierarchy2" or "Hierarchy3")
                                 .ToDictionary(u => u.Hierarchy, u => u.Key);
        var groupHierarchies = group.HierarchyValues
                                    ?.Where(c => c.Key is "Hierarchy2" or "Hierarchy3")
                                    .ToDictionary(u => u.Key, u => u.Value);
        if (groupHierarchies == null) return !hierarchies.Any();

        return groupHierarchies.OrderBy(g => g.Key).SequenceEqual(hierarchies.OrderBy(u => u.Key));
    }

    public virtual bool IsUseCase(UseCase useCase, string mlfb)
    {
        // Removes every literal backslash-asterisk pair from the part number before the exact
        // comparison, so "AB\*C" matches mlfb "ABC".
        return useCase.PartNumber.Replace(@"\*", "") == mlfb;
    }

    private string? LocalizeText(string textKey, string language)
    {
        // Returns null for an empty key or language, an unknown language or a missing key, which
        // lets the caller chain fallbacks with ??.
        if (string.IsNullOrEmpty(textKey) || string.IsNullOrEmpty(language)) return null;
        if (!_translations.TryGetLanguageDictionary(language, out var translations)) return null;
        if (!translations.TryGetValue(textKey, out var text)) return null;
        return text;
    }

    public virtual bool IsBuiltIn => false;

    public IReadOnlyList<UseCase> UseCases => _useCases;

    public UseCase? GetUseCase(Group group)
    {
        return GetBestMatchUseCases(group.Mlfb, group.SubsystemType)
              .FirstOrDefault(u => HasMatchingHierarchies(group, u));
    }

    /// <summary>
    /// Returns nothing for a null mlfb. An exact match longer than seven characters wins at once;
    /// otherwise the highest rating wins, and a tie keeps the earlier candidate. Example: for mlfb
    /// "ABC", "A\*BC" rates 1 and "ABC" rates 3, because its length of 3 skips the shortcut, so
    /// only the "ABC" use cases are returned.
    /// </summary>
    public IEnumerable<UseCase> GetBestMatchUseCases(string? mlfb, SubsystemType subsystemType)
    {
        if (mlfb == null)
            return Enumerable.Empty<UseCase>();
        var useCases       = UseCases.Where(u => u.MatchesSubsystemType(subsystemType) && IsUseCase(u, mlfb)).ToList();
        var bestPartNumber = (string?)null;
        var bestRating     = int.MinValue;
        foreach (var useCase in useCases)
        {
            if (useCase.PartNumber == mlfb && useCase.PartNumber.Length > 7)
            {
                bestPartNumber = useCase.PartNumber;
                break;
            }

            var rating = GetUseCaseRating(useCase.PartNumber, mlfb);

            if (rating <= bestRating) continue;
            bestRating     = rating;
            bestPartNumber = useCase.PartNumber;
        }

        return useCases.Where(u => u.PartNumber == bestPartNumber);
    }

    /// <summary>
    /// Returns 0 if VDMA and MLFB are completely different. Otherwise a higher number if there are more corresponding digits at the same index.
    /// </summary>
    private int GetUseCaseRating(string partNumber, string mlfb)
    {
        // Counts equal characters at the same index over the shorter length, so "ABX" against
        // "ABCD" gives 2.
        var result = 0;
        for (var i = 0; i < Math.Min(partNumber.Length, mlfb.Length); i++)
        {
            if (partNumber[i] == mlfb[i])
            {
                result++;
            }
        }

        return result;
    }

    public IEnumerable<UseCase> GetAllUseCases(string mlfb) => UseCases.Where(u => IsUseCase(u, mlfb));

    /// <summary>
    /// Needs a use case for the mlfb that has at least one device-type parameter block, the same
    /// test that UseCase.IsValid makes.
    /// </summary>
    public virtual bool HasUseCaseFor(string mlfb)
    {
        return _useCases.Any(u => IsUseCase(u, mlfb) &&
                                  (u.DeviceType1Parameters != null || u.DeviceType2Parameters != null ||
                                   u.DeviceType3Parameters != null));
    }

    public string LocalizeText(string textKey, CultureInfo culture)
    {
        // Tries the culture's two-letter language first, then "en", then "de", and returns null
        // when all three miss.
        var languageNames = culture.TwoLetterISOLanguageName;
        return LocalizeText(textKey, languageNames) ?? LocalizeText(textKey, "en") ?? LocalizeText(textKey, "de");
    }

    public VdmaInfo Info { get; }
}
