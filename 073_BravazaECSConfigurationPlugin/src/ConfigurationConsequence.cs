/*
 * Holds configuration consequences as a primary name-to-value dictionary plus a secondary
 * dictionary of named inner dictionaries. Clone builds new dictionaries at both levels and copies
 * each value through CloneObject. Equality walks both levels key by key and compares leaf values
 * with object.Equals. The hash combines CompareTools.DictionaryHash of the two dictionaries.
 */
using Bravaza.ECS.ConfigurationPlugin.Helpers;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Diagnostics.CodeAnalysis;

namespace Bravaza.ECS.ConfigurationPlugin;

public class ConfigurationConsequence : IConfigurationConsequence
{
    public IDictionary<string, object?> PrimaryConsequenceDictionary { get; set; } = new Dictionary<string, object?>();

    /// <summary>
    /// Unlike the primary dictionary, this one can be null. Both Clone and equality keep a null
    /// here distinct from an empty dictionary.
    /// </summary>
    public IDictionary<string, IDictionary<string, object?>>? SecondaryConsequenceDictionary { get; set; } = new Dictionary<string, IDictionary<string, object?>>();

    /// <summary>
    /// Clone copies the primary and the secondary dictionary, copying each value with CloneObject.
    /// A null secondary dictionary stays null in the clone.
    /// </summary>
    public IConfigurationConsequence Clone()
    {
        ConfigurationConsequence cloned = new()
        {

            PrimaryConsequenceDictionary = new Dictionary<string, object?>(),
        };

        // A null primary dictionary clones to an empty one, so the clone never has a null primary
        // dictionary; null values are copied as null.
        if (PrimaryConsequenceDictionary != null)
        {
            foreach (KeyValuePair<string, object?> kvp in PrimaryConsequenceDictionary)
            {
                if (kvp.Value == null)
                {
                    cloned.PrimaryConsequenceDictionary.Add(key: kvp.Key, value: null);
                }
                else
                {
                    object? cloneValue = CloneObject(kvp.Value);
                    cloned.PrimaryConsequenceDictionary.Add(key: kvp.Key, value: cloneValue);
                }
            }
        }

        if (SecondaryConsequenceDictionary == null)
        {
            cloned.SecondaryConsequenceDictionary = null;
        }
        else
        {
            Dictionary<string, IDictionary<string, object?>> secondary = [];
            foreach (KeyValuePair<string, IDictionary<string, object?>> outer in SecondaryConsequenceDictionary)
            {
                if (outer.Value == null)
                {
                    // A null inner dictionary stays null under its key instead of being dropped.
                    secondary.Add(key: outer.Key, value: null!);
                    continue;
                }

                Dictionary<string, object?> inner = [];
                foreach (KeyValuePair<string, object?> kvp in outer.Value)
                {
                    inner.Add(key: kvp.Key, value: CloneObject(kvp.Value));
                }

                secondary.Add(key: outer.Key, value: inner);
            }

            cloned.SecondaryConsequenceDictionary = secondary;
        }

        return cloned;
    }

    /// <summary>
    /// An ICloneable value is replaced by its Clone result, so how deep the copy goes depends on
    /// that type. Any other object, boxed value types included, comes back as the same reference
    /// and is shared with the original; for example, a List&lt;int&gt; is not ICloneable and ends
    /// up in both consequences.
    /// </summary>
    private object? CloneObject(object? obj)
    {
        object? result =
            obj is ICloneable cloneobj
            ? cloneobj.Clone()
            : obj is ValueType valueType ? valueType : obj;

        return result;
    }

    public override int GetHashCode()
    {
        HashCode hash = new();

        hash.Add(CompareTools.DictionaryHash(PrimaryConsequenceDictionary));
        hash.Add(CompareTools.DictionaryHash(SecondaryConsequenceDictionary));

        return hash.ToHashCode();
    }

    public override bool Equals(object? other)
    {
        return Equals(this, other as IConfigurationConsequence);
    }

    public bool Equals(IConfigurationConsequence? other)
    {
        return Equals(this, other);
    }

    /// <summary>
    /// Two dictionaries are equal when both are null, or when they have the same count and every
    /// key of a is in b with a value equal under object.Equals; key order does not matter.
    /// Reference types that do not override Equals match only by reference, so values that Clone
    /// shared still compare equal.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S2334:\"\" subroutine declarations shouldn't have \"\" suffixes, unless overriding, implementing, or used by reference and hidden parent subroutine exists", Justification = "<Pending>")]
    private static bool Equals(IDictionary<string, object?>? a, IDictionary<string, object?>? b)
    {
        if (a == null && b == null)
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        if (a.Count != b.Count)
        {
            return false;
        }

        foreach (string key in a.Keys)
        {
            if (b.TryGetValue(key, out object? b_val))
            {
                if (!Equals(a[key], b_val))
                {
                    return false;
                }

                continue;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Applies the same rules one level up. Inner dictionaries are compared with the overload
    /// above, so a null inner dictionary equals only another null one.
    /// </summary>
    [SuppressMessage("Minor Code Smell", "S2334:\"\" subroutine declarations shouldn't have \"\" suffixes, unless overriding, implementing, or used by reference and hidden parent subroutine exists", Justification = "<Pending>")]
    private static bool Equals(IDictionary<string, IDictionary<string, object?>>? a, IDictionary<string, IDictionary<string, object?>>? b)
    {
        if (a == null && b == null)
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        if (a.Count != b.Count)
        {
            return false;
        }

        foreach (string key in a.Keys)
        {
            if (b.TryGetValue(key, out IDictionary<string, object?>? b_val))
            {
                if (!Equals(a[key], b_val))
                {
                    return false;
                }

                continue;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Works on any two IConfigurationConsequence implementations through their dictionaries, so
    /// the concrete types do not need to match.
    /// </summary>
    public static bool Equals(IConfigurationConsequence? a, IConfigurationConsequence? b)
    {
        if (a == null && b == null)
        {
            return true;
        }

        if (a == null || b == null)
        {
            return false;
        }

        bool result =
            Equals(a.PrimaryConsequenceDictionary, b.PrimaryConsequenceDictionary)
            && Equals(a.SecondaryConsequenceDictionary, b.SecondaryConsequenceDictionary);

        return result;
    }
}
