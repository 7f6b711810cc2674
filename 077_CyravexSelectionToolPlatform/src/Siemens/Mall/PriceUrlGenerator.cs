/*
 * Builds price-request URLs for article numbers or tokens, splitting them so that no URL exceeds a
 * maximum length. Duplicate items are collapsed into one indexed parameter pair carrying their
 * count. Each resulting URL maps to the number of distinct items it contains. When a special price
 * agreement is set, its parameter is appended to every URL, and the length budget is reduced to
 * make room for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall
{
    internal class PriceUrlGenerator
    {
        private readonly string _baseUrl;
        private readonly int _maxUrlLength;
        private readonly string _spa;

        public PriceUrlGenerator(string baseUrl,
                                 int maxUrlLength,
                                 string spa)
        {
            _baseUrl = baseUrl;
            _maxUrlLength = maxUrlLength;
            _spa = spa;
        }

        /// <summary>
        /// Both public methods copy the sequence to a list and pass in the query parameter name.
        /// </summary>
        public Dictionary<string, int> GenerateForMlfbs(IEnumerable<string> mlfbs)
        {
            return Generate(mlfbs.ToList(), "articleNumbers");
        }

        public Dictionary<string, int> GenerateForTokens(IEnumerable<string> tokens)
        {
            return Generate(tokens.ToList(), "tokens");
        }

        private Dictionary<string, int> Generate(IReadOnlyCollection<string> items, string itemName)
        {
            var resultUrls = new Dictionary<string, int>();

            // Empty input yields no URLs at all, not even a bare base URL.
            if (!items.Any())
            {
                return resultUrls;
            }

            // Counts duplicates. For example, ["A","B","A"] becomes {A:2, B:1}, giving two
            // parameter pairs with articleCounts 2 and 1.
            var itemDictionary = items.GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count());

            int counter = 0;
            var parameters = new List<string>();

            // Reserves room for the special price agreement parameter, which AddFinalUrl appends
            // later.
            int extendedLengthWithSpa = string.IsNullOrEmpty(_spa)
                ? _maxUrlLength
                : _maxUrlLength - GenerateSpaParam().Length;

            foreach (var (itemKey, itemCount) in itemDictionary)
            {
                var parameter = GenerateParameter(itemKey, itemCount, counter, itemName);
                parameters.Add(parameter);

                // The whole URL is measured after each addition. While it fits, counter is the
                // index for the next item and also the number of items so far.
                if (GenerateUrl(parameters).Length <= extendedLengthWithSpa)
                {
                    counter++;
                }
                else
                {
                    // On overflow, the item just added is dropped, the URL built so far is
                    // emitted, and the item starts a new URL with index 0. An item too long on its
                    // own is still emitted alone in a URL of its own.
                    parameters.RemoveAt(parameters.Count - 1);
                    if (parameters.Any())
                    {
                        AddFinalUrl(parameters, resultUrls, counter);
                    }

                    counter = 0;
                    parameter = GenerateParameter(itemKey, itemCount, counter, itemName);
                    parameters.Clear();
                    parameters.Add(parameter);
                    counter++;
                }
            }

            // add last url
            AddFinalUrl(parameters, resultUrls, counter);

            return resultUrls;
        }

        /// <summary>
        /// This appends the special price agreement parameter to parts itself. The caller in the
        /// loop clears the list right afterwards.
        /// </summary>
        private void AddFinalUrl(List<string> parts, IDictionary<string, int> urls, int counter)
        {
            if (!string.IsNullOrEmpty(_spa))
            {
                parts.Add(GenerateSpaParam());
            }

            var finalUrl = GenerateUrl(parts);
            // An identical URL already present is skipped. The existing entry keeps its count.
            if (!urls.ContainsKey(finalUrl))
            {
                urls.Add(finalUrl, counter);
            }
        }

        /// <summary>
        /// For example, itemName "articleNumbers", key "X Y", count 2 and counter 0 give
        /// "articleNumbers[0]=X+Y&amp;articleCounts[0]=2". WebUtility.UrlEncode turns the space
        /// into '+'.
        /// </summary>
        private string GenerateParameter(string itemKey, int itemCount, int counter, string itemName) =>
            $"{itemName}[{counter}]={WebUtility.UrlEncode(itemKey)}&articleCounts[{counter}]={itemCount}";


        /// <summary>
        /// _baseUrl is prepended as-is, with no separator added before the first parameter.
        /// </summary>
        private string GenerateUrl(IReadOnlyCollection<string> items) => _baseUrl + string.Join('&', items);

        private string GenerateSpaParam() => "specialPriceAgreement=" + WebUtility.UrlEncode(_spa);
    }
}
