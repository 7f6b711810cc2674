/*
 * Reads typed limit values from a configuration consequence's key/value dictionary. When the
 * source, the key or the value is missing or unusable, each getter returns a neutral default
 * instead: null, an empty string, false or an empty list. Every getter has two overloads. The
 * IConfigurationConsequence overload checks that the key exists in PrimaryConsequenceDictionary
 * and then hands that dictionary to the dictionary overload, which does the conversion. All
 * getters except the bool ones catch conversion exceptions or avoid them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;


namespace Shared.Common.DomainServices.Commons.ConfigurationEngine
{
    public static class CommonConfigurationConsequenceFunctions
    {
        public static SZDouble? GetSzDoubleLimit(IConfigurationConsequence configurationConsequence, string limitKey)
        {
            // A null consequence makes the ?. chain yield null, which is not true, so the method
            // returns null.
            if (configurationConsequence?.PrimaryConsequenceDictionary.ContainsKey(limitKey) == true)
            {
                return GetSzDoubleLimit(configurationConsequence.PrimaryConsequenceDictionary, limitKey);
            }
            return null;
        }

        public static SZDouble? GetSzDoubleLimit(IDictionary<string, object> consequences, string limitKey)
        {
            if (consequences == null || !consequences.ContainsKey(limitKey)) return null;

            if (consequences[limitKey] == null) return null;
                
            if (consequences[limitKey] is string stringLimit && string.IsNullOrEmpty(stringLimit)) return null;

            try
            {
                // InvariantCulture makes "1.5" parse as 1.5 whatever the current culture is.
                // Numeric values such as a boxed int are converted directly.
                var doubleLimit = Convert.ToDouble(consequences[limitKey], CultureInfo.InvariantCulture);
                // Only positive values become a limit. Zero, negatives and NaN all yield null, so
                // a stored 0 reads as "no limit".
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(doubleLimit, 0) && !double.IsNaN(doubleLimit))
                    return new SZDouble(doubleLimit);
                return null;
            }
            catch (Exception ex)
            {
                // Format and overflow errors are printed to the console and turned into null, so
                // they never reach the caller.
                Console.WriteLine(ex);
                return null;
            }
        }

        public static int? GetIntLimit(IConfigurationConsequence configurationConsequence, string limitKey)
        {
            if (configurationConsequence?.PrimaryConsequenceDictionary.ContainsKey(limitKey) == true)
            {
                return GetIntLimit(configurationConsequence.PrimaryConsequenceDictionary, limitKey);
            }
            return null;
        }

        public static int? GetIntLimit(IDictionary<string, object> consequences, string limitKey)
        {
            if (consequences == null || !consequences.ContainsKey(limitKey)) return null;
            
            if (consequences[limitKey] == null) return null;

            try
            {
                // Unlike the double getter, zero and negative values are kept. A double such as
                // 2.5 is rounded to even (2). The string "2.5" or a value beyond the int range
                // throws, and the catch turns that into null.
                return Convert.ToInt32(consequences[limitKey], CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Only this getter is an extension method, so it can be called as
        /// consequence.GetStringLimit(key).
        /// </summary>
        public static string GetStringLimit(this IConfigurationConsequence configurationConsequence, string limitKey)
        {
            if (configurationConsequence?.PrimaryConsequenceDictionary.ContainsKey(limitKey) == true)
            {
                return GetStringLimit(configurationConsequence.PrimaryConsequenceDictionary, limitKey);
            }
            return string.Empty;
        }

        public static string GetStringLimit(IDictionary<string, object> consequences, string limitKey)
        {
            if (consequences == null || !consequences.ContainsKey(limitKey)) return string.Empty;
           
            // A value that is not a string, such as a boxed int 5, yields null here and so an
            // empty string. Whitespace-only text is also reduced to an empty string.
            var res = consequences[limitKey] as string;
            if (string.IsNullOrWhiteSpace(res))
                return string.Empty;
            
            return res;
        }

        public static bool GetBoolLimit(IConfigurationConsequence configurationConsequence, string limitKey)
        {
            // Returns false when the consequence is null or the key is absent.
            return configurationConsequence?.PrimaryConsequenceDictionary.ContainsKey(limitKey) == true && 
                   GetBoolLimit(configurationConsequence.PrimaryConsequenceDictionary, limitKey);
        }

        public static bool GetBoolLimit(IDictionary<string, object> consequences, string limitKey)
        {
            if (consequences == null || !consequences.ContainsKey(limitKey)) return false;

            // A null value gives false. Strings like "True" or "false" and non-zero numbers
            // convert as usual. Unlike the other getters, conversion exceptions are not caught
            // here.
            return Convert.ToBoolean(consequences[limitKey]);
        }

        public static List<int> GetListIntLimit(IConfigurationConsequence configurationConsequence, string limitKey)
        {
            if (configurationConsequence?.PrimaryConsequenceDictionary.ContainsKey(limitKey) == true)
            {
                return GetListIntLimit(configurationConsequence.PrimaryConsequenceDictionary, limitKey);
            }
            return new List<int>();
        }

        public static List<int> GetListIntLimit(IDictionary<string, object> consequences, string limitKey)
        {
            if (consequences == null || !consequences.ContainsKey(limitKey)) return new List<int>();

            // Only a List<object> is accepted, and only its boxed int elements are kept: [1, "2",
            // 3] yields [1, 3]. A List<int> stored directly is not a List<object>, so it yields an
            // empty list.
            var list = (consequences[limitKey] as List<object>)?.OfType<int>().ToList();
            // A null list makes the lifted comparison false, so the method falls through to an
            // empty list.
            if (list?.Count > 0)
            {
                return list;
            }
            return new List<int>();
        }
    }
}
