/*
 * Stores a device's user selections as one string property of escaped key:value; pairs and parses
 * them back into key/value pairs. On top of this it collects the order numbers chosen in ".Cpu"
 * and ".ImMlfb" selections across all plant configurations. It can rewrite selected order numbers
 * through a replacement map and save the result back. It also walks a filtered accessory catalog
 * tree down to article order numbers.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Cyravex.Business.SelectionTool.Helper
{
    public class UserSelectionPersistenceHelper
    {
        /// <summary>
        /// Each pair is written as "key:value;", so two pairs give "a:b;c:d;".
        /// </summary>
        private const string PairFormat = "{0}:{1};";
        private static readonly char[] PairSeparator = { ';' };
        private static readonly char[] ElementSeparator = { ':' };

        /// <summary>
        /// Backslashes are doubled first, so the backslashes added by the later replacements are
        /// not doubled again. Colons and semicolons become backslash, character code, quote
        /// sequences; for example, "x:y" becomes "x\58'y", so parsing can split on the raw
        /// separators. A null value stays null.
        /// </summary>
        private static string Escape(string value)
        {
            return value?.Replace("\\", "\\\\")
                    .Replace("'", "\\'")
                    .Replace(":", "\\58'")
                    .Replace(";", "\\59'");
        }

        public virtual IEnumerable<string> GetAllMlfbsInUserSelectionConfigurations(ISolutionGraph graph)
        {
            var configurations = graph.GetPlantConfigurations();
            // Order numbers that several configurations share are reported once.
            return configurations.SelectMany(GetConfiguredMlfbs).Distinct();
        }

        public static CatalogItem GetCatalogRootItem(string mlfb)
        {
            return new CatalogItem(mlfb, string.Empty, null, null, null) { Position = "0" };
        }

        private static IEnumerable<string> GetConfiguredMlfbs(Device plantConfiguration)
        {
            // Devices without a stored selection string give no pairs rather than being converted.
            IEnumerable<KeyValuePair<string, string>> configuratorPages =
                GetUserSelections(plantConfiguration, d => Enumerable.Empty<KeyValuePair<string, string>>());
            foreach (KeyValuePair<string, string> userSelection in configuratorPages)
            {
                // Both suffix checks are independent, and empty values are skipped.
                if (userSelection.Key.EndsWith(".Cpu") && !string.IsNullOrEmpty(userSelection.Value))
                    yield return userSelection.Value;
                if (userSelection.Key.EndsWith(".ImMlfb") && !string.IsNullOrEmpty(userSelection.Value))
                    yield return userSelection.Value;
            }
        }

        /// <summary>
        /// Recursive and lazy. Non-article catalog items become the root of a new filtered query
        /// for the same device and order number, so the walk goes down until it reaches articles.
        /// </summary>
        public static IEnumerable<string> GetFilteredMlfbs(IProductService productService, ISolutionGraph solutionGraph,
            CultureInfo currentCulture, CatalogItem rootItem, Device device, string mlfb)
        {
            var catalogItems = productService.GetFilteredAccessoryCatalogItems(solutionGraph, device, mlfb, rootItem, currentCulture)
                .ToList();

            foreach (var catalogItem in catalogItems)
            {
                if (catalogItem.IsArticle)
                {
                    yield return catalogItem.Mlfb;
                }
                else
                {
                    foreach (var childItem in GetFilteredMlfbs(productService, solutionGraph, currentCulture, catalogItem, device, mlfb))
                    {
                        yield return childItem;
                    }
                }
            }
        }

        public static string GetFormattedUserSelections(IEnumerable<KeyValuePair<string, string>> selections)
        {
            var builder = new StringBuilder();
            foreach (var selection in selections)
            {
                builder.AppendFormat(PairFormat, Escape(selection.Key), Escape(selection.Value));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Yields null when the property is absent or not a string, and GetUserSelections treats
        /// that null as "never stored".
        /// </summary>
        public static string GetFormattedUserSelections(IBusinessObject identifiable, string propertyKey)
        {
            return identifiable[propertyKey] as string;
        }

        /// <summary>
        /// A selection whose value matches a relation key takes the first match's value. A
        /// non-string or null replacement becomes an empty string, and selection keys are never
        /// compared.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetReplacedUserSelections(IEnumerable<KeyValuePair<string, string>> userSelections,
            IList<KeyValuePair<string, object>> invalidMlfbsRelations)
        {
            foreach (var userSelection in userSelections)
            {
                if (invalidMlfbsRelations.Any(i => i.Key == userSelection.Value))
                {
                    var mlfbMatch = invalidMlfbsRelations.First(i => i.Key == userSelection.Value);
                    string adaptedUserSelectionValue = mlfbMatch.Value as string ?? string.Empty;
                    yield return new KeyValuePair<string, string>(userSelection.Key, adaptedUserSelectionValue);
                }
                else
                {
                    yield return userSelection;
                }
            }
        }

        public static IEnumerable<KeyValuePair<string, string>> GetUserSelections(IBusinessObject identifiable,
            Func<Device, IEnumerable<KeyValuePair<string, string>>> convertOldProjectDevice, string propertyKey = "UserSelections")
        {
            string formattedUserSelections = GetFormattedUserSelections(identifiable, propertyKey);
            // Only a null string falls back to the converter, or to no pairs when no converter is
            // given; an empty string simply parses to no pairs.
            return formattedUserSelections == null
                ? (convertOldProjectDevice == null
                    ? Enumerable.Empty<KeyValuePair<string, string>>()
                    : convertOldProjectDevice.Invoke(identifiable as Device))
                : ParseUserSelections(formattedUserSelections);
        }

        /// <summary>
        /// Relies on Escape having removed every raw colon from keys and values, so the split
        /// yields the key and the value as its first two parts.
        /// </summary>
        private static KeyValuePair<string, string> ParseCompiledPair(string pair)
        {
            string[] strArray = pair.Split(ElementSeparator);
            return new KeyValuePair<string, string>(Unescape(strArray[0]), Unescape(strArray[1]));
        }

        public static IEnumerable<KeyValuePair<string, string>> ParseUserSelections(string compiled)
        {
            return compiled
                .Split(PairSeparator) 
                .Where(pair => !string.IsNullOrEmpty(pair))
                .Select(ParseCompiledPair);
        }

        public static void ReplaceAllMlfbsInUserSelectionConfigurations(ISolutionGraph graph,
            IEnumerable<KeyValuePair<string, object>> invalidMlfbsRelations)
        {
            IEnumerable<Device> configurations = graph.GetPlantConfigurations();
            // Materialized once because it is scanned for every selection of every device.
            IList<KeyValuePair<string, object>> invalidMlfbsRelations1 = invalidMlfbsRelations.ToList();
            foreach (Device device in configurations)
            {
                IEnumerable<KeyValuePair<string, string>> userSelections =
                    GetUserSelections(device, d => Enumerable.Empty<KeyValuePair<string, string>>());
                string selections = GetFormattedUserSelections(GetReplacedUserSelections(userSelections, invalidMlfbsRelations1));
                // Every plant configuration is rewritten, so one without stored selections ends up
                // holding an empty string.
                SetUserSelectionsProperty(device, selections);
            }
        }

        public static void ReplaceAllMlfbsInUserSelectionConfigurations(ISolutionGraph graph, Dictionary<string, string> mlfbMapping)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            if (mlfbMapping == null)
            {
                throw new ArgumentNullException(nameof(mlfbMapping));
            }

            // Values are boxed as objects to reuse the relation-based overload, where each string
            // value passes through as the replacement.
            var invalidMlfbsRelations = mlfbMapping.Select(mapping => new KeyValuePair<string, object>(mapping.Key, mapping.Value)).ToList();

            ReplaceAllMlfbsInUserSelectionConfigurations(graph, invalidMlfbsRelations);
        }

        public static void SetUserSelectionsProperty(IBusinessObject identifiable, string selections)
        {
            // Always writes the "UserSelections" key, whatever property key was used for reading.
            identifiable["UserSelections"] = selections;
        }

        /// <summary>
        /// Reverses Escape in the opposite order, with code sequences first and doubled backslashes
        /// last; for example, "x\58'y" becomes "x:y" again.
        /// </summary>
        private static string Unescape(string value)
        {
            return value?.Replace("\\59'", ";")
                    .Replace("\\58'", ":")
                    .Replace("\\'", "'")
                    .Replace("\\\\", "\\");
        }
    }
}
