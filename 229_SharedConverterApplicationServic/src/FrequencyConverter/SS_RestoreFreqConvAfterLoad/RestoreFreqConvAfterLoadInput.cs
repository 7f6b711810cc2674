/*
 * Holds the restore inputs for a set of frequency converters, keyed by string, as a value object
 * that can be deep-cloned and compared by content. Clone rebuilds the dictionary and clones each
 * entry, so the copy shares no entry objects with the source. Equality and hashing treat a null
 * dictionary as its own state, equal only to another null dictionary.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_RestoreFreqConvAfterLoad;

public class RestoreFreqConvAfterLoadInput : EqualityComparerBase<RestoreFreqConvAfterLoadInput>, ICloneable<RestoreFreqConvAfterLoadInput>
{
    /// <summary>
    /// Dictionary of all frequency converters that are in the ConverterData,
    /// where the key is the Control in the UI, the value the storage for the input data
    /// </summary>
    public IReadOnlyDictionary<string, RestoreInput4OneFreqConv>? FreqConvRestoreInputs { get; }

    /// <summary>
    /// Stores the given dictionary reference as is; only Clone produces an independent copy.
    /// </summary>
    public RestoreFreqConvAfterLoadInput(IReadOnlyDictionary<string, RestoreInput4OneFreqConv>? restoreInputs) => FreqConvRestoreInputs = restoreInputs;

    public RestoreFreqConvAfterLoadInput Clone()
    {
        // A null dictionary stays null in the clone rather than becoming empty, so the clone still
        // equals the source under Equals.
        if (FreqConvRestoreInputs == null)
        {
            return new RestoreFreqConvAfterLoadInput(null);
        }

        Dictionary<string, RestoreInput4OneFreqConv>? restoreInputCopyDictionary = new Dictionary<string, RestoreInput4OneFreqConv>();
        foreach (var freqConvRestoreInput in FreqConvRestoreInputs)
        {
            // Keys are strings and are reused; each value is deep-copied through its own Clone.
            // Keys cannot collide here because they come from an existing dictionary.
            restoreInputCopyDictionary.Add(freqConvRestoreInput.Key, freqConvRestoreInput.Value.Clone());
        }

        return new RestoreFreqConvAfterLoadInput(restoreInputCopyDictionary);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not RestoreFreqConvAfterLoadInput other)
        {
            return false;
        }

        // Entered when at least one side is null: equal only if both are null, so a null
        // dictionary never equals an empty one.
        if (FreqConvRestoreInputs == null || other.FreqConvRestoreInputs == null)
        {
            if (FreqConvRestoreInputs != null || other.FreqConvRestoreInputs != null)
            {
                return false;
            }
        }

        else if (!FreqConvRestoreInputs.ReadOnlyDictionariesEqual(other.FreqConvRestoreInputs))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        var hc = new HashCode();
        // A null dictionary hashes to the value of an empty HashCode, which is consistent with all
        // null-dictionary instances being equal.
        if (FreqConvRestoreInputs == null) return hc.ToHashCode();
        // Entries are sorted by key before hashing, so two dictionaries with the same content feed
        // the same sequence into the hash even if they enumerate in different orders.
        var orderedFreqConvRestoreInputs = FreqConvRestoreInputs.OrderBy(a => a.Key);
        hc.Add(orderedFreqConvRestoreInputs.GetEnumerableHashCode());

        return hc.ToHashCode();
    }
}
