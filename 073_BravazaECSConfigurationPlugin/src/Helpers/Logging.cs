/*
 * Renders plugin-interface objects as one-line strings for log output, returning an empty string
 * for null input instead of throwing. The overloads for order numbers, context, consequence and
 * feature toggles write each entry as "(key: value)" and hand the values to ToString(object). That
 * method flattens List<int>, List<string> and List<double> into comma-joined text and falls back
 * to the object's own ToString for anything else.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Linq;

namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    public static class Logging
    {
        public static string ToString(IOrderNumbers orderNumbers)
        {
            if( orderNumbers is null )
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            sb.Append($"OrderNumber: {orderNumbers.PrimaryOrderNumber}, ");
            sb.Append($"BaseTypeOrderNumber: {orderNumbers.BaseTypeOrderNumber}, ");

            // Only the order number texts are joined with ";"; quantities are not shown. When the
            // list is null the string ends after the base-type entry with its trailing ", ".
            if( orderNumbers.SecondaryOrderNumbers is not null )
            {
                sb.Append("SecondaryOrderNumbers: ");
                var numbers = orderNumbers.SecondaryOrderNumbers.Select(x => x.OrderNumber);
                string nums = string.Join(";", numbers);
                sb.Append(nums);
            }

            return sb.ToString();
        }

        public static string ToString(IConfigContext context)
        {
            if (context is null || context.ContextDictionary is null)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (var c in context.ContextDictionary)
            {
                // Entries are concatenated with no separator, e.g. "(A: 1, 2)(B: x)".
                sb.Append($"({c.Key}: {ToString(c.Value)})");
            }

            return sb.ToString();
        }

        public static string ToString(IConfigurationConsequence consequence)
        {
            if (consequence is null || consequence.PrimaryConsequenceDictionary is null)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            foreach (var c in consequence.PrimaryConsequenceDictionary)
            {
                sb.Append($"({c.Key}: {ToString(c.Value)})");
            }

            if (consequence.SecondaryConsequenceDictionary is not null)
            {
                foreach (var seconderyConsequence in consequence.SecondaryConsequenceDictionary)
                {
                    StringBuilder sb2 = new StringBuilder();
                    if (seconderyConsequence.Value is not null)
                    {
                        // Inner key/value pairs are appended back to back into sb2 with no
                        // separator between pairs.
                        foreach (var keyValuePair in seconderyConsequence.Value)
                        {
                            sb2.Append($"{ToString((object)keyValuePair.Key)}: {ToString(keyValuePair.Value)}");
                        }
                    }
                    // Casting to object routes the dictionary through the generic formatter, so
                    // the first part shows whatever its ToString returns and its contents appear
                    // only in the sb2 section.
                    sb.Append($"({seconderyConsequence.Key}: {ToString((object)seconderyConsequence.Value)}, ({sb2}))");
                }
            }

            return sb.ToString();
        }

        public static string ToString(IDictionary<string, bool> featureToggles)
        {
            StringBuilder sb = new StringBuilder();

            if( featureToggles is not null )
            {
                foreach (var featureToggle in featureToggles)
                {
                    // The bool goes through the object overload and prints as "True" or "False".
                    sb.Append($"({featureToggle.Key}: {ToString((object)featureToggle.Value)})");
                }
            }

            return sb.ToString();
        }

        public static string ToString(object obj)
        {
            StringBuilder sb = new StringBuilder();

            // Only these exact concrete list types are flattened; arrays and other enumerables
            // fall through to Append(obj), and a null object appends nothing, giving "".
            if ( obj is List<int> a )
            {
                sb.Append(String.Join(", ", a));
            }
            else if ( obj is List<string> b )
            {
                sb.Append(String.Join(", ", b));
            }
            else if (obj is List<double> c )
            {
                sb.Append(String.Join(", ", c));
            }
            else
            {
                sb.Append(obj);
            }
            return sb.ToString();
        }
    }
}
