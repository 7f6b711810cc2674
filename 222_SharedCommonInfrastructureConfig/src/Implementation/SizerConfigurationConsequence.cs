/*
 * Immutable pair of consequence dictionaries: a primary map of names to values and a secondary map
 * of names to nested maps. Clone copies both levels, and Equals compares them through
 * DictionariesEqual.
 */
using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Implementation
{
    internal class SizerConfigurationConsequence : IConfigurationConsequence
    {
        public SizerConfigurationConsequence(IDictionary<string, object> primaryConsequenceDictionary,
            IDictionary<string, IDictionary<string, object>> secondaryConsequenceDictionary)
        {
            this.PrimaryConsequenceDictionary = primaryConsequenceDictionary;
            this.SecondaryConsequenceDictionary = secondaryConsequenceDictionary;
        }

        public IDictionary<string, object> PrimaryConsequenceDictionary { get; }

        public IDictionary<string, IDictionary<string, object>> SecondaryConsequenceDictionary { get; }

        public IConfigurationConsequence Clone()
        {
            IDictionary<string, object> primaryDictionary = null;
            IDictionary<string, IDictionary<string, object>> secondaryDictionary = null;

            // A null dictionary stays null in the clone rather than becoming empty.
            if (this.PrimaryConsequenceDictionary != null)
            {
                // Keys are reused as they are; values implementing ICloneable are cloned, and
                // others, such as boxed numbers, are shared by reference.
                primaryDictionary = ExtensionMethods.CloneDictionary(this.PrimaryConsequenceDictionary,
                    a => a, b => (b as ICloneable)?.Clone() ?? b);
            }

            if (this.SecondaryConsequenceDictionary != null)
            {
                // Each nested dictionary is copied with the same value rule, and a null nested
                // dictionary stays null.
                secondaryDictionary = ExtensionMethods.CloneDictionary(this.SecondaryConsequenceDictionary, a => a,
                    b =>
                    {
                        IDictionary<string, object> dictionary = null;
                        if (b != null)
                        {
                            dictionary = ExtensionMethods.CloneDictionary(b, c => c,
                                d => (d as ICloneable)?.Clone() ?? d);
                        }

                        return dictionary;
                    });
            }

            return new SizerConfigurationConsequence(primaryDictionary, secondaryDictionary);
        }

        public bool Equals(IConfigurationConsequence other)
        {
            return other is not null
                && this.PrimaryConsequenceDictionary.DictionariesEqual(other.PrimaryConsequenceDictionary)
                && this.SecondaryConsequenceDictionary.DictionariesEqual(other.SecondaryConsequenceDictionary);
        }

        public override bool Equals(object obj)
        {
            // Casts to the concrete type, so any other IConfigurationConsequence implementation
            // compares unequal here, including through object.Equals in SizerConfiguration and
            // SizerConfigurationStatus.
            return this.Equals(obj as SizerConfigurationConsequence);
        }

        public override int GetHashCode()
        {
            // Hashes the same two dictionaries Equals compares.
            return System.HashCode.Combine(this.PrimaryConsequenceDictionary.GetEnumerableHashCode(), this.SecondaryConsequenceDictionary.GetEnumerableHashCode());
        }
    }
}
