/*
 * Reports whether an item code is blocked by any of the given filter ids, using a fixed table that
 * maps each known id to the codes it restricts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper
{
    internal class RadioLicenceFilter
    {

        /// <summary>
        /// Id 4 maps to an empty set, so it never restricts anything. One code is listed under both
        /// 6 and 7, so either id blocks it.
        /// </summary>
        private static readonly Dictionary<int, IReadOnlyCollection<string>> _filterRestriction = new Dictionary<int, IReadOnlyCollection<string>>
        {
            { 4, new HashSet<string>() },
            { 5, new HashSet<string>{
                "6GK5795-4MX00-0AA0",
            } },
            { 6, new HashSet<string>{
                "6GK5792-8DN00-0AA6",
                "6GK5793-8DJ00-0AA0",
                "6GK5793-8DK00-0AA0",
                "6GK5793-8DL00-0AA0"
            } },
            { 7, new HashSet<string>{
                "6GK5793-8DL00-0AA0",
                "6GK5795-6MP00-0AA0"
            } },
            { 15, new HashSet<string>{
                "6GK5786-2FE00-0AA0",
                "6GK5786-2FE00-0AB0"
            } },
            { 16, new HashSet<string>{
                "6GK5774-1FY00-0TA0",
                "6GK5774-1FY00-0TB0"
            } },
            { 19, new HashSet<string>{
                "6GK5793-6DG00-0AA0",
                "6GK5795-6DC00-0AA0",
                "6GK5795-6MN10-0AA6"
            } },
            { 20, new HashSet<string>{
                "6GK5795-6MT00-0AA0"
            } },
        };

        public static bool IsRestricted(string mlfb, IEnumerable<int> filterIds)
        {
            // Ids missing from the table are skipped instead of throwing. The result is true once
            // any listed id's set holds the code, and false for an empty id list. Matching is
            // exact and case-sensitive, because the sets use the default string comparer.
            return filterIds.Where(x => _filterRestriction.ContainsKey(x)).Any(x => _filterRestriction[x].Contains(mlfb));
        }
    }
}
