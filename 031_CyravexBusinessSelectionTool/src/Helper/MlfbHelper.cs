using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Shared.Units;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DeviceTypes = Cyravex.Business.SelectionTool.Model.DeviceTypes;

namespace Cyravex.Business.SelectionTool.Helper
{
    public class MlfbHelper
    {
        #region Fields

        /// <summary>
        /// Indexed by the length of the common prefix with the old number; a larger value ranks a
        /// candidate higher. A prefix of 18 or more characters uses the last entry of the list.
        /// </summary>
        private static readonly List<int> ArticlenumberCharWeighting = new List<int> { 0, 0, 0, 1, 1, 0, 2, 0, 1, 5, 6, 15, 54, 0, 10, 0, 1, 3 };

        protected const int MaxSuggestionsForReplacement = 20;

        /// <summary>
        /// Marker inside an article number that flags a Z option.
        /// </summary>
        public const string ZOptionRoot = "-Z ";

        #endregion

        #region Methods

        /// <summary>
        /// Returns the numbers the product service does not know, with duplicates removed by
        /// Except; a null input gives an empty list.
        /// </summary>
        private static IEnumerable<string> CheckInvalidMlfbs(IEnumerable<string> allMlfbs, IProductService productService)
        {
            if (allMlfbs == null)
            {
                return new List<string>();
            }

            var productAndArticleMlfbs = productService.GetAllMlfb();
            return allMlfbs.Except(productAndArticleMlfbs);
        }

        /// <summary>
        /// Converts a separated mlfb to a mlfb without separators
        /// </summary>
        public static string ConvertSeparatedMlfbToSimpleMlfb(string mlfb)
        {
            return mlfb?.Replace("-", string.Empty);
        }

        /// <summary>
        /// Converts an mlfb to the HW Config form with a blank after the first four characters
        /// ("6ES7155-6AU01-0BN0" becomes "6ES7 155-6AU01-0BN0"); shorter or already blanked numbers stay.
        /// </summary>
        public static string ConvertMlfbToMlfbWithSpace(string mlfb)
        {
            if (mlfb == null || mlfb.Length <= 4 || mlfb[4] == ' ')
            {
                return mlfb;
            }
            return mlfb.Insert(4, " ");
        }

        /// <summary>
        /// Converts a simple mlfb to a seperated mlfb
        /// </summary>
        public static string ConvertSimpleMlfbToSeperatedMlfb(string mlfb)
        {
            // Only 16-character numbers are split, into 7, 5 and 4 characters, e.g.
            // "ABCDEFGHIJKLMNOP" becomes "ABCDEFG-HIJKL-MNOP"; any other length is returned
            // unchanged. A null input throws.
            if (mlfb.Length != 16)
            {
                return mlfb;
            }
            var parts = new[] { mlfb.Substring(0, 7), mlfb.Substring(7, 5), mlfb.Substring(12, 4) };
            return string.Join("-", parts);
        }

        /// <summary>
        /// Filters a list of mlfbs against another mlfbs by using the hamming distance.
        /// Use this to find the smallest hamming distance to the old mlfb.
        /// </summary>
        /// <param name="oldArticleNumber"> the old article number</param>
        /// <param name="allArticleNumbers"> the mlfbs which should be filtered</param>
        /// <returns> A list 1th of grouping by hamming distance </returns>
        private static IEnumerable<string> FilterMlfbsByHammingDistance(string oldArticleNumber, IEnumerable<string> allArticleNumbers)
        {
            // Keeps only the group with the smallest distance, so all equally close candidates
            // survive and no others do.
            var possibleMlfbs = allArticleNumbers.GroupBy(mlfb => mlfb.HammingDistance(oldArticleNumber))
                                                 .OrderBy(h => h.Key)
                                                 .Take(1)
                                                 .SelectMany(mlfb => mlfb);
            return possibleMlfbs;
        }

        /// <summary>
        /// Returns the distinct numbers of all articles in the graph, optionally filtered by the
        /// predicate.
        /// </summary>
        public static IEnumerable<string> GetAllMlfbs(ISolutionGraph graph, Func<Article, bool> predicate = null)
        {
            var identifiables = graph.GetIdentifiables<Article>().ToList();
            if (!identifiables.Any())
            {
                return new List<string>();
            }
            if (predicate != null)
            {
                identifiables = identifiables.Where(predicate).ToList();
            }

            return identifiables.Select(article => article.Mlfb).Distinct();
        }

        public static IEnumerable<ProductStatus> GetInvalidMlfbs(ISolutionGraph graph, IProductService productService, UserSelectionPersistenceHelper userSelectionPersistenceHelper)
        {
            // Articles under drive technology, unknown or other devices are left out of the check.
            var solutionMlfbs = GetAllMlfbs(graph, article => IsNotInIgnoredDevice(graph, article));
            var userSelectionMlfbs = userSelectionPersistenceHelper.GetAllMlfbsInUserSelectionConfigurations(graph);

            // Order: merge and dedupe, drop numbers ignored by the converter, keep those missing
            // from the catalogue, drop industrial PC numbers, then fetch each remaining number's
            // status.
            return GetProductStates(RemoveIpcMlfbs(CheckInvalidMlfbs(solutionMlfbs.Concat(userSelectionMlfbs).Distinct().Where(mlfb => !IsIgnoredInMlfbConverter(productService, mlfb)), productService).ToList(), productService)
                                    .ToList(),
                                    productService)
                .ToList();
        }

        public static IEnumerable<ProductStatus> GetInvalidMlfbs(ISolutionGraph graph, IProductService productService)
        {
            return GetInvalidMlfbs(graph, productService, new UserSelectionPersistenceHelper());
        }

        public static IEnumerable<ProductStatus> GetPossibleMlfbs(string originalMlfb, IEnumerable<string> allMlfbs)
        {
            if (string.IsNullOrEmpty(originalMlfb))
            {
                return new List<ProductStatus>();
            }

            // Candidates are first narrowed to the closest distance, then ranked by shared prefix,
            // and at most the top 20 are returned, tagged as calculated replacements.
            var possibleMlfbs = FilterMlfbsByHammingDistance(originalMlfb, allMlfbs).ToList();
            possibleMlfbs = SortByArticleNumberUpdates(originalMlfb, possibleMlfbs).ToList();

            return possibleMlfbs.Take(MaxSuggestionsForReplacement).Select(articleNumber => new ProductStatus(null, articleNumber, "CalculatedReplace"));
        }

        private static IEnumerable<ProductStatus> GetProductStates(IEnumerable<string> mlfbs, IProductService productService)
        {
            return productService.GetProductStatus(mlfbs);
        }

        public static bool HasZOption(Article article)
        {
            if (null == article)
            {
                throw new ArgumentNullException(nameof(article));
            }

            // Throws if the article's number is null.
            return article.Mlfb.Contains(ZOptionRoot);
        }

        private static bool IsIgnoredInMlfbConverter(IProductService productService, string mlfb)
        {
            return productService.IsMemberOfArticleGroup(mlfb, ArticleProperties.Values.ArticleGroup.IgnoredInMlfbConverter);
        }

        private static bool IsNotInIgnoredDevice(ISolutionGraph graph, Article art)
        {
            var parent = graph.GetParent<Device>(art);
            if (null == parent)
            {
                return true;
            }
            // Articles without a parent device are always kept.
            return !DeviceTypes.DriveTechnology.All.Contains(parent.DeviceTypeId) && parent.DeviceTypeId != DeviceTypes.UnknownDeviceFamily.UnknownDeviceType && parent.DeviceTypeId != DeviceTypes.OtherDevices.OtherDevice;
        }

        private static IEnumerable<string> RemoveIpcMlfbs(IEnumerable<string> mlfbs, IProductService productService)
        {
            // Materialised because the sequence is enumerated once for filtering and again when
            // building the result.
            mlfbs = mlfbs.ToList();
            var ipcBasicMlfbs = MlfbConfigurationHelper.GetConfiguredIpcMlfbs(productService).ToList();
            // A number is a candidate when its first six characters match those of a basic
            // industrial PC number; numbers shorter than six characters are never treated as
            // industrial PC numbers.
            var ipcMlfbs = mlfbs.Where(mlfb => mlfb.Length >= 6 && ipcBasicMlfbs.Any(ipcBasicMlfb => ipcBasicMlfb.AsString(null, false).Substring(0, 6) == mlfb.Substring(0, 6)));
            // The prefix match is then confirmed by the product service.
            ipcMlfbs = ipcMlfbs.Where(productService.IsIpc);
            return mlfbs.Where(x => !ipcMlfbs.Contains(x));
        }

        /// <summary>
        /// Replaces all mlfbs in a solution graph using a mapping from old mlfbs to new mlfbs.
        /// If the new mlfb is null or empty, the dependences are checked and either the device, the article or nothing is deleted.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static void ReplaceMlfbs(ISolutionGraph graph, IEnumerable<KeyValuePair<string, object>> mlfbMappings)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (mlfbMappings == null)
            {
                throw new ArgumentNullException(nameof(mlfbMappings));
            }

            // Resolved once up front; it is only needed for empty replacements.
            ReplaceMlfbs(graph, mlfbMappings, ServiceLocator.Current.GetInstance<IProductService>());
        }

        /// <summary>
        /// As the overload without it, with the product service that decides, for an empty replacement, whether the
        /// article or its whole device goes.
        /// </summary>
        public static void ReplaceMlfbs(ISolutionGraph graph, IEnumerable<KeyValuePair<string, object>> mlfbMappings, IProductService productService)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (mlfbMappings == null)
            {
                throw new ArgumentNullException(nameof(mlfbMappings));
            }


            // Walk through the mappings
            foreach (var mapping in mlfbMappings)
            {
                // Search all articles with the current mlfb
                var nodes = graph.GetIdentifiables<Article>()
                                 .Where(a => a.Mlfb == mapping.Key)
                                 .ToList();

                // Walk through the articles
                foreach (var node in nodes)
                {
                    // A mapping value that is not a string counts as empty and triggers removal.
                    var replacement = mapping.Value as string;

                    // If the replacement mlfb is valid, just replace the mlfb
                    if (!string.IsNullOrEmpty(replacement))
                    {
                        SetMlfb(node, replacement);
                    }
                    // the replacement is invalid -> all depending object should be removed, if they exists
                    else
                    {
                        // Check if the current node has a parent which is a device
                        var device = graph.GetDevice(node);

                        // no parent -> remove the current node
                        if (null == device)
                        {
                            graph.Remove(node);
                        }
                        else
                        {
                            // determine the device family
                            var deviceFamily = productService.GetDeviceFamily(device.DeviceTypeId);
                            // When the family needs an article to create a device, or is an
                            // industrial PC family, the whole device is removed instead of just
                            // this article.
                            var hasOnlyOneArticle = productService.GetPropertyValueById(deviceFamily.Name, ArticleProperties.Keys.NeedArticleForDeviceCreation, false).AsBool();
                            var isIpc = DeviceFamilies.IpcSubDeviceFamilies.GetAll().Contains(deviceFamily.Name);

                            // check if the device is a special device
                            if (hasOnlyOneArticle || isIpc)
                            {
                                graph.Remove(device);
                            }
                            else
                            {
                                graph.Remove(node);
                            }
                        }
                    }
                }
            }
        }

        public static void ReplaceMlfbs(ISolutionGraph graph, Dictionary<string, string> mlfbMapping)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            if (mlfbMapping == null)
            {
                throw new ArgumentNullException(nameof(mlfbMapping));
            }

            // Adapts the typed dictionary to the general overload.
            var valueMapping = mlfbMapping.Select(mapping => new KeyValuePair<string, object>(mapping.Key, mapping.Value)).ToList();
            ReplaceMlfbs(graph, valueMapping);
        }

        public static void ReplaceMlfbs(ISolutionGraph graph, Dictionary<string, string> mlfbMapping, IProductService productService)
        {
            if (mlfbMapping == null)
            {
                throw new ArgumentNullException(nameof(mlfbMapping));
            }

            var valueMapping = mlfbMapping.Select(mapping => new KeyValuePair<string, object>(mapping.Key, mapping.Value)).ToList();
            ReplaceMlfbs(graph, valueMapping, productService);
        }

        public static void ReplaceMlfbs(XElement element, IEnumerable<KeyValuePair<string, object>> mlfbMappings, Func<string, object> invalidMlfbConverter)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            if (mlfbMappings == null)
            {
                throw new ArgumentNullException(nameof(mlfbMappings));
            }

            // Materialised so element values can be changed while iterating; mappings are listed
            // because they are searched once per element.
            var currentMlfbsInXml = element.Descendants("MLFB").ToList();
            mlfbMappings = mlfbMappings.ToList();

            foreach (var mlfbElement in currentMlfbsInXml)
            {
                var mapping = mlfbMappings.FirstOrDefault(kvp => kvp.Key == mlfbElement.Value);
                // No mapping yields a default pair with a null key, leaving the element unchanged.
                if (!string.IsNullOrEmpty(mapping.Key))
                {
                    if (Cyravex.ObjectHelper.IsStringAndNullOrEmpty(mapping.Value))
                    {
                        // For an empty replacement, the converter decides the new value; its
                        // result must be a string or null, otherwise the cast throws.
                        mlfbElement.Value = (string) invalidMlfbConverter(mapping.Key);
                    }
                    else
                    {
                        mlfbElement.Value = mapping.Value as string;
                    }
                }
            }
        }

        public static void SetMlfb(Article article, string mlfb)
        {
            if (null == article)
            {
                throw new ArgumentNullException(nameof(article));
            }

            article.Mlfb = mlfb;
        }

        /// <summary>
        /// Sorts all mlfbs by comparing character wise the individual weight of each character
        /// of the articles with the old article number. The length of the old article number
        /// is used to detect the end of the old article number which is used as a weighting-basis.
        /// </summary>
        /// <param name="oldArticleNumber">the old article number</param>
        /// <param name="allArticleNumbers">all mlfbs which are hamming distance compliant.</param>
        /// <returns>a list of tuples in descending order of weighting which represents the best
        /// sorting for the article mlfb with the closest weighting</returns>
        private static IEnumerable<string> SortByArticleNumberUpdates(string oldArticleNumber, List<string> allArticleNumbers)
        {
            var weightedArticleNumberSortedList = new List<Tuple<int, string>>();

            // calculates a list of tuples (weighting, string) for every article number
            foreach (var articleNumber in allArticleNumbers)
            {
                // Counts the leading characters both numbers share, e.g. "ABCX" against "ABCY"
                // gives 3.
                var weightingOfArticle = articleNumber.Zip(oldArticleNumber, (char1, char2) => char1 == char2).TakeWhile(predicate => predicate).Count();
                weightedArticleNumberSortedList.Add(new Tuple<int, string>(ArticlenumberCharWeighting[Math.Min(weightingOfArticle, ArticlenumberCharWeighting.Count - 1)], articleNumber));
            }

            // sort the list by the weighting
            return weightedArticleNumberSortedList.OrderByDescending(item => item.Item1).Select(item => item.Item2);
        }

        #endregion
    }
}
