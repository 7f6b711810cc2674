/*
 * Describes how many modules may be plugged for a set of article mlfbs, or for every article at
 * once. Instances come only from the static factories: MayBePlugged sets a given count and
 * CantBePlugged sets zero. CantBePluggedForAnything makes a zero-count group that matches any mlfb
 * while its article set stays empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating.Factory
{
    public class SimocodeMaxPluggedModuleRestrictionGroup
    {
        private readonly HashSet<string> _forArticles;
        /// <summary>
        /// Set only by the parameterless constructor; when true, the article set is ignored in
        /// matching.
        /// </summary>
        private readonly bool _isForAllArticles;

        public IEnumerable<string> ForArticles => _forArticles;
        public int AmountOfAllowedModules { get; }

        public bool IsForArticle(string mlfb)
        {
            // Matching uses the set's default string comparer, so it is exact and case-sensitive.
            return _isForAllArticles || _forArticles.Contains(mlfb);
        }

        private SimocodeMaxPluggedModuleRestrictionGroup(int amountOfAllowedModules, params string[] forArticleMlfbs)
        {
            // Duplicate mlfbs collapse into one entry.
            _forArticles = new HashSet<string>(forArticleMlfbs);
            AmountOfAllowedModules = amountOfAllowedModules;
        }

        private SimocodeMaxPluggedModuleRestrictionGroup()
        {
            _forArticles = new HashSet<string>();
            AmountOfAllowedModules = 0;
            _isForAllArticles = true;
        }

        public static SimocodeMaxPluggedModuleRestrictionGroup MayBePlugged(int amount, params string[] forMlfbs)
        {
            return new SimocodeMaxPluggedModuleRestrictionGroup(amount, forMlfbs);
        }

        public static SimocodeMaxPluggedModuleRestrictionGroup MayBePlugged(int amount, IEnumerable<string> forMlfbs)
        {
            // The sequence is enumerated once into an array and forwarded to the params overload.
            return MayBePlugged(amount, forMlfbs.ToArray());
        }

        public static SimocodeMaxPluggedModuleRestrictionGroup CantBePlugged(params string[] forMlfbs)
        {
            return new SimocodeMaxPluggedModuleRestrictionGroup(0, forMlfbs);
        }

        public static SimocodeMaxPluggedModuleRestrictionGroup CantBePlugged(IEnumerable<string> forMlfbs)
        {
            return CantBePlugged(forMlfbs.ToArray());
        }

        public static SimocodeMaxPluggedModuleRestrictionGroup CantBePluggedForAnything()
        {
            return new SimocodeMaxPluggedModuleRestrictionGroup();
        }
    }
}
