/*
 * Yields the line module's config items from a fixed list of candidates. AIM and VSM10 candidates
 * pass through unchanged, and any candidate whose order number matches the basic line filter order
 * number in the converter's configuration consequence is also yielded as a copy typed and named
 * BLF. Cloning, equality and hashing combine both the consequence provider and the candidate
 * collection.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.LineModule;

/// <summary>
/// Provides configuration items relevant to the Line Module.
/// </summary>
public sealed class LineModuleConfigItemProvider : ILineModuleConfigItemProvider, ICloneable<ILineModuleConfigItemProvider>, IEquatable<LineModuleConfigItemProvider>
{
    private readonly IConverterConfigConsequenceProvider _converterConfigConsequenceProvider;
    private readonly IEnumerable<ConfigItem> _configItemCandidates;

    public LineModuleConfigItemProvider(
        IConverterConfigConsequenceProvider converterConfigConsequenceProvider,
        IEnumerable<ConfigItem> configItemCandidates)
    {
        _converterConfigConsequenceProvider = converterConfigConsequenceProvider;
        _configItemCandidates = configItemCandidates;
    }

    /// <summary>
    /// A null result from CloneEnumerable is passed on to the constructor as null rather than as an
    /// empty array.
    /// </summary>
    public ILineModuleConfigItemProvider Clone() =>
        new LineModuleConfigItemProvider(
            _converterConfigConsequenceProvider.CloneSafe(),
            _configItemCandidates.CloneEnumerable()?.ToArray()
        );

    public override bool Equals(object obj) => Equals(obj as LineModuleConfigItemProvider);

    public bool Equals(LineModuleConfigItemProvider other)
    {
        if (ReferenceEquals(this, other)) return true;
        return other is not null &&
               EqualityComparer<IConverterConfigConsequenceProvider>.Default.Equals(
                   _converterConfigConsequenceProvider,
                   other._converterConfigConsequenceProvider) &&
               _configItemCandidates.SequenceEquivalentSafe(other._configItemCandidates);
    }

    public override int GetHashCode() =>
        HashCode.Combine(
            _converterConfigConsequenceProvider,
            _configItemCandidates.GetEnumerableHashCode());

    /// <summary>
    ///   Iterates over the Line Modules`s available ConfigItems.
    ///   <para />
    ///   Provides all AIM and VSM10 items and the BasicLineFilter item when available.
    /// </summary>
    /// <param name="cancelToken">An optional CancellationToken</param>
    public IEnumerable<ConfigItem> GetConfigItems(CancellationToken cancelToken = default)
    {
        // Because GetConfigItems is an iterator, the consequence is read on the first MoveNext,
        // not when the method is called, and only once per enumeration.
        var configuredBlfOrderNumber = GetConfiguredBlfOrderNumber(cancelToken);

        foreach (var candidate in _configItemCandidates)
        {
            if (candidate.ConfigItemType.IsAim() || candidate.ConfigItemType.IsVSM10())
            {
                yield return candidate;
            }

            // The two checks are independent, so a candidate that is AIM or VSM10 and also matches
            // the BLF order number is yielded twice: once as is, once as BLF. A null or empty
            // order number turns BLF matching off.
            if (!string.IsNullOrEmpty(configuredBlfOrderNumber) &&
                candidate.OrderNumber == configuredBlfOrderNumber)
            {
                // The with expression makes a copy, so the stored candidate keeps its own type and
                // name; only Name and ConfigItemType differ in the copy.
                yield return candidate with
                {
                    Name = ConfigItemType.BLF.ToString(),
                    ConfigItemType = ConfigItemType.BLF
                };
            }
        }
    }

    private string GetConfiguredBlfOrderNumber(CancellationToken cancelToken)
    {
        var config = _converterConfigConsequenceProvider.GetConfigurationConsequence(cancelToken);
        var consequenceList = config?.PrimaryConsequenceDictionary;
        // Returns null when there is no consequence, no dictionary, no BasicLineFilter entry, or
        // an entry that is not a string.
        return consequenceList switch
        {
            null => null,
            _ when consequenceList.TryGetValue(ConfigurationConsequenceList.BasicLineFilter, out var item) &&
                   item is string orderNumber => orderNumber,
            _ => null,
        };
    }
}
