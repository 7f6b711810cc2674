/*
 * Decides whether an option value applies in a given configuration context by checking its context
 * dependencies against the context's dictionary. An option value with null dependencies fits every
 * context. Otherwise each dependency is a dictionary of key/value conditions, and the option fits
 * if any one dictionary has all of its conditions met. A condition whose key is absent from the
 * context counts as a miss. An unsupported condition value type raises an exception to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter.Models
{
    public static class OptionValueExtension
    {

        public static bool isContextConform(this IOptionValue optionValue, IConfigContext context)
        {
            // This is a direct cast, so an IOptionValue that is not an OptionValue throws
            // InvalidCastException, while a null argument casts to null and is handled by the next
            // line.
            var ov = (OptionValue)optionValue;
            if (ov == null) return false;
            if (ov.ContextDependencies == null) return true;


            foreach (var contextsObject in ov.ContextDependencies)
            {
                // Any single matching dependency object is enough, so an empty ContextDependencies
                // collection yields false.
                if (isObjectContextConform(context, contextsObject)) return true;
            }

            return false;
        }


        /// <summary>
        /// Every entry must match (logical AND), and an empty dictionary returns true; the context
        /// dictionary must actually be a Dictionary&lt;string, object&gt; for the casts below to
        /// succeed.
        /// </summary>
        private static bool isObjectContextConform(IConfigContext context, Dictionary<string, object> contextDependencyObject)
        {
            try
            {
                foreach (var contextDependency in contextDependencyObject)
                {
                    switch (contextDependency.Value)
                    {
                        case int intValue:
                            // This calls Equals on the boxed context value with a boxed int, so a
                            // context value stored as a long or a double never equals an int
                            // condition.
                            if (!((Dictionary<string, object>)context.ContextDictionary)[contextDependency.Key].Equals(intValue))
                                return false;
                            break;
                        case long longValue:
                            // Unlike the int case, the context value is converted first, so an int
                            // 7 or a numeric string "7" in the context matches a condition of 7L.
                            if (Convert.ToInt64(((Dictionary<string, object>)context.ContextDictionary)[contextDependency.Key]) != longValue)
                                return false;
                            break;
                        case string stringValue:
                            if (!((Dictionary<string, object>)context.ContextDictionary)[contextDependency.Key].Equals(stringValue))
                                return false;
                            break;
                        case Newtonsoft.Json.Linq.JArray jsonArray:
                            // An array condition means "one of": it is met if any element equals
                            // the context value under AreEqual.
                            if (!jsonArray.Any(x => AreEqual(x, ((Dictionary<string, object>)context.ContextDictionary)[contextDependency.Key])))
                                return false;
                            break;
                        case bool boolValue:
                            if (!((Dictionary<string, object>)context.ContextDictionary)[contextDependency.Key].Equals(boolValue))
                                return false;
                            break;
                        default:
                            // Only KeyNotFoundException is caught below, so this exception reaches
                            // the caller of isContextConform.
                            throw new TypeAccessException("wrong type in isContextConform");
                    }
                }

            }
            catch (KeyNotFoundException)
            {
                // A condition key missing from the context makes this dependency object a
                // non-match instead of an error.
                return false;
            }
            return true;
        }



        /// <summary>
        /// Compares a JSON token with a plain value. Strings are compared exactly, and numbers are
        /// compared as doubles, so the integer token 3 equals int 3, long 3L and double 3.0.
        /// </summary>
        public static bool AreEqual(Newtonsoft.Json.Linq.JToken token1, object obj2)
        {
            if (token1 == null && obj2 == null) return true;
            if (token1 == null || obj2 == null) return false;

            // Handle JValue based on type
            if (token1.Type == Newtonsoft.Json.Linq.JTokenType.String && obj2 is string)
            {
                return string.Equals(token1.Value<string>(), (string)obj2);
            }

            if ((token1.Type == Newtonsoft.Json.Linq.JTokenType.Integer || token1.Type == Newtonsoft.Json.Linq.JTokenType.Float)
                && (obj2 is int || obj2 is long || obj2 is double || obj2 is float))
            {
                double token1Value = token1.Value<double>();
                double obj2Value = Convert.ToDouble(obj2);
                return token1Value == obj2Value;
            }

            // Token types other than strings and numbers, such as booleans, never match, and
            // neither do mismatched kinds such as the string "3" against int 3.
            return false;
        }

    }
}
