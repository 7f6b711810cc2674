using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

    /// <summary>
    /// Comparer to get ArticleMlfbs sorted descending to the match criteria.
    /// </summary>
    public class ArticleComparer : IComparer<ComplementedMlfb>
    {
        /// <summary>
        /// Compares two Equipments by their match criteria. In descending order.
        /// </summary>
        /// <param name="x">First ComplementedMlfb to compare.</param>
        /// <param name="y">Second ComplementedMlfb to compare.</param>
        /// <returns>
        /// Negative if first ArticleMlfb is lower, Zero if they are equal, Positive if first Value is higher.
        /// </returns>
        public int Compare(ComplementedMlfb? x, ComplementedMlfb? y)
        {
            // handle null cases
            if (x is null)
            {
                // Null entries are rejected rather than ordered, so a list containing null makes
                // the sort throw.
                throw new ArgumentNullException(nameof(x));
            }

            if (y is null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            int result;
            // A higher score comes first, which gives the descending order.
            if (x.MatchCriterias > y.MatchCriterias)
            {
                result = -1;
            }
            else if (x.MatchCriterias < y.MatchCriterias)
            {
                result = 1;
            }
            else
            {
                // Ties are ordered by article number, ignoring case, so the result does not depend
                // on input order. A null article number sorts before any other.
                result = string.Compare(x.ArticleMlfb, y.ArticleMlfb, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }
    }
