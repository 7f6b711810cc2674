/*
 * Collects, from gearbox or adapter catalog data, which article numbers a part can match and with
 * which short option strings. Each overload walks every matching entry of every item and builds a
 * dictionary from match article number to a list of short option strings. Each list keeps
 * first-seen order and holds each string once. A null input gives an empty dictionary, and a null
 * short option string is stored as an empty string. The overloads differ only in the input shape
 * they accept.
 */
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    public static class GearedMotorMatches
    {
        /// <summary>
        /// Reads the matching data through each GearBox's ProductData. For example, entries
        /// (A,"X"), (A,"X"), (A,null) and (B,"Y") give A → ["X",""] and B → ["Y"].
        /// </summary>
        public static IReadOnlyDictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/> DetermineMatchingArtnums(IReadOnlyList<Motor.DomainModel.GearedMotor.GearBox>? gearBoxes)
        {
            var matchingData = new Dictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/>();

            if (gearBoxes != null)
            {
                foreach (var gb in gearBoxes)
                {
                    foreach (var matchEntry in gb.ProductData.MatchingData)
                    {
                        var matchArtnum = matchEntry.MatchArtnum;
                        // Turning null into an empty string makes "no options" one distinct list
                        // entry.
                        var matchShortOptions = matchEntry.MatchShortOptions ?? "";

                        // The first entry for an article number creates its list; later entries
                        // only append short options not already present, found by a linear
                        // Contains.
                        if (!matchingData.ContainsKey(matchArtnum))
                        {
                            matchingData.Add(matchArtnum, new List<string>() { matchShortOptions });
                        }
                        else if (!matchingData[matchArtnum].Contains(matchShortOptions))
                        {
                            matchingData[matchArtnum].Add(matchShortOptions);
                        }
                    }
                }
            }
            return matchingData;
        }


        /// <summary>
        /// Same grouping as the GearBox overload, but reading MatchingData straight from each
        /// product data record.
        /// </summary>
        public static IReadOnlyDictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/> DetermineMatchingArtnums(IReadOnlyList<GearBoxProductData>? gearBoxes)
        {
            var matchingData = new Dictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/>();

            if (gearBoxes != null)
            {
                foreach (var gb in gearBoxes)
                {
                    foreach (var matchEntry in gb.MatchingData)
                    {
                        var matchArtnum = matchEntry.MatchArtnum;
                        var matchShortOptions = matchEntry.MatchShortOptions ?? "";

                        if (!matchingData.ContainsKey(matchArtnum))
                        {
                            matchingData.Add(matchArtnum, new List<string>() { matchShortOptions });
                        }
                        else if (!matchingData[matchArtnum].Contains(matchShortOptions))
                        {
                            matchingData[matchArtnum].Add(matchShortOptions);
                        }
                    }
                }
            }
            return matchingData;
        }


        /// <summary>
        /// Same grouping, applied to the reduced product data records.
        /// </summary>
        public static IReadOnlyDictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/> DetermineMatchingArtnums(IReadOnlyList<GearBoxProductWithReducedData>? gearBoxes)
        {
            var matchingData = new Dictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/>();

            if (gearBoxes != null)
            {
                foreach (var gb in gearBoxes)
                {
                    foreach (var matchEntry in gb.MatchingData)
                    {
                        var matchArtnum = matchEntry.MatchArtnum;
                        var matchShortOptions = matchEntry.MatchShortOptions ?? "";

                        if (!matchingData.ContainsKey(matchArtnum))
                        {
                            matchingData.Add(matchArtnum, new List<string>() { matchShortOptions });
                        }
                        else if (!matchingData[matchArtnum].Contains(matchShortOptions))
                        {
                            matchingData[matchArtnum].Add(matchShortOptions);
                        }
                    }
                }
            }
            return matchingData;
        }

        /// <summary>
        /// Adapter variant: the outer gearbox article number key is not used. Entries from all
        /// adapters of all gearboxes are merged and keyed by the motor-side article number, with
        /// the motor-side short options.
        /// </summary>
        public static IReadOnlyDictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/> DetermineMatchingArtnums(IReadOnlyDictionary<string /*Gearbox Artnum*/, List<GearBoxAdapterProductData>>? gearboxes2Adapters)
        {
            var matchingData = new Dictionary<string /*MatchArtnum*/, List<string> /*MatchShortOptions*/>();

            if (gearboxes2Adapters != null)
            {
                foreach (var gb2Ad in gearboxes2Adapters)
                {
                    foreach (var adapter in gb2Ad.Value)
                    {
                        foreach (var matchEntry in adapter.MatchingData)
                        {
                            var matchArtnum = matchEntry.MatchArtnumMotor;
                            var matchShortOptions = matchEntry.MatchShortOptionsMotor ?? "";

                            if (!matchingData.ContainsKey(matchArtnum))
                            {
                                matchingData.Add(matchArtnum, new List<string>() { matchShortOptions });
                            }
                            else if (!matchingData[matchArtnum].Contains(matchShortOptions))
                            {
                                matchingData[matchArtnum].Add(matchShortOptions);
                            }
                        }
                    }
                }
            }
            return matchingData;
        }
    }
}
