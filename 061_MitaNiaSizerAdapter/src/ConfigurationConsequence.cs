/*
 * Builds and compares the consequences of a configuration as a name-to-value dictionary. The main
 * constructor asks the rules model under "sizer/consequences/<name>" for each name in a fixed
 * list. It stores a list of integers when the answer contains '|' and the raw string otherwise,
 * and skips names the model does not define. A second constructor copies a ready dictionary, and
 * Clone does the same through the parameterless constructor. Equality walks both primary
 * dictionaries entry by entry, using a nested comparer that compares integer lists by content.
 */
using com.siemens.pridarex.logikleser.modell;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MitaNia.SizerAdapter
{
    internal class ConfigurationConsequence : IConfigurationConsequence
    {
        /// <summary>
        /// The fixed set of consequence names queried for every order number; a name only reaches
        /// the dictionary if the rules model defines it.
        /// </summary>
        static List<string> consequences = new List<string>
        {
            ConfigurationConsequenceList.BrakeID,
            ConfigurationConsequenceList.AllowedControlModes,
            ConfigurationConsequenceList.AdditionalInertia,
            ConfigurationConsequenceList.IpProtectionLevelMotor,
            ConfigurationConsequenceList.MaxRotationSpeedLimit,
            ConfigurationConsequenceList.MinPulseFrequency, 
            ConfigurationConsequenceList.SelectedEncoder,
            ConfigurationConsequenceList.ATEXlabel
        };

        public ConfigurationConsequence() { } //Default constructor is mandatory for NET.Core Json deserialization (System.Text.Json)
        /// <summary>
        /// ConfigurationConsequence defines the consequence dictionary.
        /// The Consequence of a configuration is a dictionary containing consequence names and an object value.
        /// Each consequence possess a unique identifier (Key) defined by ConfigurationConsequenceList
        /// </summary>
        /// <param name="primaryOrderNumber"></param>
        /// <param name="staticUtils"></param>
        public ConfigurationConsequence(string primaryOrderNumber, global::SizerAdapter.StaticUtils staticUtils)
        {
            PrimaryConsequenceDictionary = new Dictionary<string, object>();
            foreach (var consequence in consequences)
            {
                try
                {
                    string consequenceString = staticUtils.Modellfabrik.get("sizer/consequences/" + consequence).getWert(primaryOrderNumber);
                    if (consequenceString.Contains("|"))
                    {
                        // A '|' marks a list of integers: "1|3|5" becomes a List<int> of 1, 3 and
                        // 5, and a part that is not an integer makes int.Parse throw a
                        // FormatException.
                        var token = consequenceString.Split('|').Select(int.Parse).ToList();
                        PrimaryConsequenceDictionary.Add(consequence, token);
                    }
                    else
                    {
                        PrimaryConsequenceDictionary.Add(consequence, consequenceString);
                    }
                }
                catch (NichtDefiniertException)
                {
                    // An undefined consequence is left out of the dictionary instead of ending the
                    // whole construction.
                    continue;
                }
                
            }
        }

        public ConfigurationConsequence(Dictionary<string, object> consequenceDictionary)
        {
            // Copies the entries, so later changes to the caller's dictionary do not show up here;
            // list values are still shared.
            PrimaryConsequenceDictionary = new Dictionary<string, object>(consequenceDictionary);
        }

        public IDictionary<string, object> PrimaryConsequenceDictionary { get; set; }
        public IDictionary<string, IDictionary<string, object>> SecondaryConsequenceDictionary { get; }

        public IConfigurationConsequence Clone()
        {
            // The copy is shallow: the new dictionary holds the same List<int> and string objects
            // as this one.
            return new ConfigurationConsequence { PrimaryConsequenceDictionary = new Dictionary<string, object>(PrimaryConsequenceDictionary) };
        }

        public bool Equals(IConfigurationConsequence other)
        {
            if (other == null)
            {
                return false;
            }
            // Entries are compared pairwise in enumeration order, so both dictionaries must yield
            // the same entries in the same order to be equal.
            return PrimaryConsequenceDictionary != null && PrimaryConsequenceDictionary.SequenceEqual(other.PrimaryConsequenceDictionary, new ConfigConsequenceEqualityComparer());
        }



        /// <summary>
        /// This class is used for comparing the sub collections of a consequence (e.g. lists)
        /// </summary>
        class ConfigConsequenceEqualityComparer : IEqualityComparer<KeyValuePair<string, object>>
        {
            public bool Equals(KeyValuePair<string, object> x, KeyValuePair<string, object> y)
            {
                if (x.Key == null && y.Key != null || x.Key != null && y.Key == null)
                {
                    return false;
                }

                if (x.Value == null && y.Value != null || x.Value != null && y.Value == null)
                {
                    return false;
                }

                //compare sub collections
                if (x.Value is List<int> && y.Value is List<int>)
                {
                    // Lists built from '|' values are compared element by element, since List<int>
                    // itself only compares by reference.
                    return ((List<int>)x.Value).SequenceEqual((List<int>)y.Value);
                }

                //default system framework comparison
                return x.Equals(y);
            }

            public int GetHashCode(KeyValuePair<string, object> obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
