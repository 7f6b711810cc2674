/*
 * Holds allowed value combinations over a fixed, ordered key list. Each mapping is normalized to
 * lower-case, trimmed display strings, and entries whose value is DontCare are dropped.
 * ContainsSubsetOf is true when some stored mapping has all of its pairs in the given one. For
 * example, stored {A:"x"} (B was DontCare) matches {A:"x", B:"y"}, while stored {A:"x", B:"z"}
 * does not.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters.MultiSmartFilter
{
    public class PmdValueSet
    {
        public const string DontCare = "DontCare";
        /// <summary>
        /// The set holds dictionaries, which compare by reference, so two mappings with equal
        /// contents are both kept.
        /// </summary>
        private readonly HashSet<IDictionary<string, string>> _valueSets;

        public PmdValueSet(IList<string> pmdTaks)
        {
            PmdTaks = new ReadOnlyCollection<string>(pmdTaks);
            _valueSets = new HashSet<IDictionary<string, string>>();
        }

        public IReadOnlyCollection<string> PmdTaks { get; }

        public void AddValueMapping(IDictionary<string, Shared.Units.ValueWithUnit> pmdValueMapping)
        {
            // Requires the mapping's keys to enumerate in exactly the PmdTaks order; the same keys
            // in a different order are rejected.
            if (!this.PmdTaks.SequenceEqual(pmdValueMapping.Keys))
            {
                throw new System.ArgumentException("Trying to add invalid PMD Value Mapping to PMD value set.");
            }

            var normalizedMapping = NormalizeMapping(pmdValueMapping);
            _valueSets.Add(normalizedMapping);
        }

        public bool ContainsSubsetOf(IDictionary<string, Shared.Units.ValueWithUnit> pmdValueMapping)
        {
            var normalizedMapping = NormalizeMapping(pmdValueMapping);
            return _valueSets.Any(
                mapping => mapping.Intersect(normalizedMapping).SequenceEqual(mapping));
        }

        private IDictionary<string, string> NormalizeMapping(IDictionary<string, Shared.Units.ValueWithUnit> pmdValueMapping)
        {
            var resultDictionary = new Dictionary<string, string>();
            foreach (var pmdValue in pmdValueMapping)
            {
                if (DontCare == pmdValue.Value.AsString())
                {
                    continue;
                }
                // The comparison ignores case and surrounding spaces. ToLower uses the current
                // culture.
                var normalizedValue = pmdValue.Value.AsDisplayValue().Trim().ToLower();
                resultDictionary.Add(pmdValue.Key, normalizedValue);
            }
            return resultDictionary;
        }
    }
}
