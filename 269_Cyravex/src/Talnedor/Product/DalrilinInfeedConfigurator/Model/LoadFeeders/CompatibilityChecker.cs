/*
 * Classifies feeder sizes and catalog articles by matching each article's Mlfb against fixed
 * regular-expression tables. LoadFeederBase passes it the modules of a feeder to decide size,
 * usability, layout, derating and link-module questions. Every article check returns false for a
 * null article or an empty Mlfb. Otherwise it returns true when any pattern of its table matches
 * from the start of the string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Business.Model;


namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
{
    internal class CompatibilityChecker : ICompatibilityChecker
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so IsCompatibleSize accepts only these two values.
        /// </summary>
        private static readonly IEnumerable<string> AllowedSizes = [ "S0", "S00" ];

        private static readonly IEnumerable<Regex> CompatibleMlfbPrefixes =
        [
            new("^3RV2[03478][12]\\S*"),
            new("^3RA21[12].-.{2}[AE]\\S*"),
            new("^3RA221.-.{2}[AE]\\S*")
        ];

        /// <summary>
        /// A subset of the compatible 3RV2 pattern, allowing digits 3, 7 or 8 followed by 1 or 2.
        /// So 3RV231 matches both here and in CompatibleMlfbPrefixes, while 3RV201 matches only the
        /// latter.
        /// </summary>
        private static readonly IEnumerable<Regex> SeparateLayoutMlfbPrefixes =
        [
            new("^3RV2[378][12]\\S*"),
        ];
        /// <summary>
        /// Narrower than the separate-layout set, so every article that needs derating also needs a
        /// separate layout.
        /// </summary>
        private static readonly IEnumerable<Regex> Derating80PercentMlfbPrefixes =
        [
            new("^3RV2[78][12]\\S*"),
        ];

        /// <summary>
        /// Puts no limit on the digit after 7 or 8, so it matches more Mlfbs than the derating set.
        /// CalculateSize uses it to force size S0.
        /// </summary>
        private static readonly IEnumerable<Regex> CompatibleWithS0OnlyPrefix =
        [
            new("^3RV2[78]\\S*")
        ];

        /// <summary>
        /// Covers both the 3RA21 and 3RA22 forms that appear in the compatible list.
        /// </summary>
        private static readonly IEnumerable<Regex> IntegratedLinkModulePrefix =
        [
            new("^3RA2[12]\\S*")
        ];

        public bool IsCompatibleSize(string size)
        {
            return !string.IsNullOrEmpty(size) && AllowedSizes.Contains(size);
        }

        public bool IsCompatibleArticle(IArticle article)
        {
            return !string.IsNullOrEmpty(article?.Mlfb) &&
                   CompatibleMlfbPrefixes.Any(prefix => prefix.IsMatch(article.Mlfb));
        }

        public bool RequiresSeparateLayout(IArticle article)
        {
            return !string.IsNullOrEmpty(article?.Mlfb) &&
                   SeparateLayoutMlfbPrefixes.Any(prefix => prefix.IsMatch(article.Mlfb));
        }

        public bool RequiresDerating80Percent(IArticle article)
        {
            return !string.IsNullOrEmpty(article?.Mlfb) &&
                   Derating80PercentMlfbPrefixes.Any(prefix => prefix.IsMatch(article.Mlfb));
        }

        public bool IsCompatibleWithS0OnlyArticle(IArticle article)
        {
            return !string.IsNullOrEmpty(article?.Mlfb) &&
                   CompatibleWithS0OnlyPrefix.Any(prefix => prefix.IsMatch(article.Mlfb));
        }

        public bool IsArticleWithLinkModule(IArticle article)
        {
            return !string.IsNullOrEmpty(article?.Mlfb) &&
                   IntegratedLinkModulePrefix.Any(prefix => prefix.IsMatch(article.Mlfb));
        }
    }
}
