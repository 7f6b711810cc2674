/*
 * Wraps a consequence dictionary as a value object. Equality and hashing are handed to a
 * PrimaryConsequenceDictionaryComparer, and Clone gives the copy its own dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public class ConfigurationEngineInput
    {
        public ConfigurationEngineInput(Dictionary<string, object> consequences)
        {
            Consequences = consequences;
            // Each instance builds its own comparer. Equals and GetHashCode use the comparer of
            // the instance they are called on.
            Comparer = new PrimaryConsequenceDictionaryComparer();
        }

        public Dictionary<string, object> Consequences { get; }
        public IEqualityComparer<Dictionary<string, object>> Comparer { get; }

        public ConfigurationEngineInput Clone()
        {
            Dictionary<string,object> consequencesClone = null;
            // A null dictionary stays null in the clone.
            if(Consequences != null)
            {
                consequencesClone = new Dictionary<string, object>();
                foreach (var consequence in Consequences)
                {
                    // The copy is shallow: keys and value references are copied, so mutable values
                    // are shared with the original.
                    consequencesClone.Add(consequence.Key, consequence.Value);
                }
            }

            var clone = new ConfigurationEngineInput(consequencesClone);

            return clone;
        }

        public override bool Equals(object obj)
        {
            if (obj is ConfigurationEngineInput input)
            {
                // Whether the two dictionaries match is decided entirely by the comparer.
                return Comparer.Equals(Consequences, input.Consequences);
            }
            
            return false;
        }

        public override int GetHashCode()
        {
            // The hash is delegated to the comparer as well, so it agrees with Equals: pair order
            // does not matter and a null Consequences dictionary hashes to zero.
            int computedHashCode = unchecked((-513407466 * -1521134295) + Comparer.GetHashCode(Consequences));
            return computedHashCode;
        }
    }
}
