/*
 * Wraps a string-keyed dictionary of arbitrary values with copying, cloning and value equality.
 * The constructor always copies its argument, so later changes to the caller's dictionary do not
 * reach this instance, though the values stay shared references.
 */
namespace Siemens.Sizer.ConfigurationEngineInterface.Implementation;

public sealed class ConfigContext : IConfigContext
{
    public Dictionary<string, object> ContextDictionary { get; }

    public ConfigContext(Dictionary<string, object> contextDictionary)
    {
        // The copy uses the default string comparer, so keys match case-sensitively whatever
        // comparer the source had; a null argument throws ArgumentNullException.
        this.ContextDictionary = new Dictionary<string, object>(contextDictionary);
    }


    public IConfigContext Clone()
    {
        return new ConfigContext(new Dictionary<string, object>(this.ContextDictionary));
    }
    
    public bool Equals(IConfigContext? other)
    {
        // Pairs are compared in enumeration order through ConfigContextEqualityComparer, and the
        // counts must match.
        return other is not null && this.ContextDictionary?.SequenceEqual(other.ContextDictionary,
            new ConfigContextEqualityComparer()) == true;

    }

    public override int GetHashCode()
    {
        var hashCode = 0;

        if (this.ContextDictionary is not null && this.ContextDictionary.Any())
        {
            hashCode += this.ContextDictionary.Aggregate(0,
                (i, pair) => pair.Key.GetHashCode() + this.GetHashCode(pair.Value));
        }

        return hashCode;
    }

    private int GetHashCode(object? obj)
    {
        var hashCode = 0;

        if (obj is null)
            return hashCode;

        if (obj is List<int> array)
        {
            hashCode += array.Aggregate(0, (seed, value) => GetHashCode(value));
        }
        else
        {
            hashCode += obj.GetHashCode();
        }

        return hashCode;
    }


    private class ConfigContextEqualityComparer : IEqualityComparer<KeyValuePair<string, object>>
    {
        public bool Equals(KeyValuePair<string, object> x, KeyValuePair<string, object> y)
        {
            if ((x.Key is null && y.Key is not null) || x.Key is not null && y.Key is null)
                return false;

            if ((x.Value is null && y.Value is not null) || x.Value is not null && y.Value is null)
                return false;

            // Two List<int> values are equal when they hold the same numbers in the same order,
            // e.g. [1, 2] matches [1, 2] but not [2, 1]; other values fall back to KeyValuePair
            // equality, which compares key and value with their own Equals.
            if (x.Value is List<int> xValue && y.Value is List<int> yValue)
                return xValue.SequenceEqual(yValue);

            return x.Equals(y);
        }

        public int GetHashCode(KeyValuePair<string, object> obj)
        {
            return obj.GetHashCode();
        }
    }
    
}
