/*
 * Picks a gearbox product, and in one variant a matching adapter, from a list of candidates. Both
 * public searches rank the candidates by how many input short options they match. They then walk
 * that ranking and run the dimensioning-spec check on each candidate, and the first one whose
 * summed state is Ok or Error ends the search. FindGearBox2Use can first narrow the list to
 * gearboxes mergeable with a motor order number. FindGearBoxAndAdapter2Use also needs an adapter
 * from GetFittingAdapterProduct and otherwise falls back to the top-ranked gearbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Determines the best matching MLFB for a given gearbox: shortcut options matching input + dimSpecs + orderNumber
    /// </summary>
    public static class GearBoxMlfbSearchHelper
    {
        /// <summary>
        /// Takes a list of gearboxes and finds the matching one. Optionally the given set of dimSpecs may be considered.
        /// </summary>
        public static GearBoxProductData FindGearBox2Use(IList<GearBoxProductData> gearboxProducts, IList<string> inputShortOptions, GearedDimensioningSpecifications gearboxDimSpecs, IGearboxDimSpecChecks gearboxDimSpecChecks, string motorOrderNumber2Use)
        {
            // A single candidate is returned as is, without needing dim specs or a check service.
            switch (gearboxProducts.Count)
            {
                case 0:
                    return null;
                case 1:
                    return gearboxProducts[0];
                default:
                    // With several candidates, both the dim specs and the check service are needed
                    // to choose, and if either is missing the result is null.
                    if (gearboxDimSpecChecks == null || gearboxDimSpecs == null)
                    {
                        return null;
                    }

                    var matchingGearboxes = gearboxProducts.ToList();
                    if (!string.IsNullOrEmpty(motorOrderNumber2Use))
                    {
                        // Keeps only gearboxes with at least one MatchingData entry whose
                        // MatchArtnum is mergeable with the motor order number, and this can leave
                        // the list empty.
                        matchingGearboxes = gearboxProducts.Where(gb => gb.MatchingData
                            .Find(m => OrderNumberOperations.IsMergeable(motorOrderNumber2Use, m.MatchArtnum)) != null).ToList();
                    }

                    // The returned indexes point into matchingGearboxes, not gearboxProducts, so
                    // the lookups below must use the filtered list.
                    var sortedResultingGearBoxIndexes = MotorOrderNumberSearchHelper.GetListOfIndexSortedByHighestMatchOfShortOptions(matchingGearboxes, inputShortOptions.ToList());
                     var count = sortedResultingGearBoxIndexes.Count;
                    for (var i = 0; i < count; i++)
                    {
                        var gearbox = matchingGearboxes[sortedResultingGearBoxIndexes[i]];
                        // A null check result is replaced by an Error status, which the condition
                        // below also accepts.
                        var dimSpecsAndCheck = gearboxDimSpecChecks.CheckGearboxAgainstDimSpecs(gearbox, gearboxDimSpecs.GearedSpecificDimSpecs) ?? new GearboxDimensioningStatusDimSpecs(ValidationResult.Error); ;

                        if (dimSpecsAndCheck.SumState is ValidationResult.Ok or ValidationResult.Error)
                        {
                            return gearbox;
                        }
                    }

                    // Reached only when no ranked gearbox has state Ok or Error, and yields the
                    // first filtered gearbox, or null if filtering removed them all.
                    return matchingGearboxes.FirstOrDefault();
            }
        }

        public static (GearBoxProductData, GearBoxAdapterProductData) FindGearBoxAndAdapter2Use(IList<GearBoxProductData> gearboxProducts, IList<string> inputShortOptions,
            Dictionary<string, List<GearBoxAdapterProductData>> adapters2Gearboxes, string motorOrderNumber, GearedDimensioningSpecifications gearboxDimSpecs, IGearboxDimSpecChecks gearboxDimSpecChecks)

        {
            if (gearboxProducts.Count == 0)
            {
                return (null, null);
            }

            if (gearboxDimSpecChecks == null || gearboxDimSpecs == null)
            {
                return (null, null);
            }

            // Unlike FindGearBox2Use, there is no order-number filter and no single-candidate
            // shortcut, so even one gearbox goes through the check and the adapter lookup.
            var sortedResultingGearBoxIndexes = MotorOrderNumberSearchHelper.GetListOfIndexSortedByHighestMatchOfShortOptions(gearboxProducts.ToList(), inputShortOptions.ToList());
            GearBoxProductData bestSuggestion = null;
            GearBoxAdapterProductData firstAdapter = null;
            var count = sortedResultingGearBoxIndexes.Count;
            for (var i = 0; i < count; i++)
            {
                var gearbox = gearboxProducts[sortedResultingGearBoxIndexes[i]];
                var dimSpecsAndCheck = gearboxDimSpecChecks.CheckGearboxAgainstDimSpecs(gearbox, gearboxDimSpecs.GearedSpecificDimSpecs) ?? new GearboxDimensioningStatusDimSpecs(ValidationResult.Error);
                var relevantAdapter = GetFittingAdapterProduct(gearbox, adapters2Gearboxes, motorOrderNumber);
                if (dimSpecsAndCheck.SumState is ValidationResult.Ok or ValidationResult.Error)
                {
                    //if the first matching gearbox fits with adapter, return it, otherwise keep it and iterate further
                    if (relevantAdapter != null)
                    {
                        return (gearbox, relevantAdapter);
                    }
                }
                // The top-ranked gearbox and its adapter, which may be null, are kept as the
                // fallback whatever its check state is.
                if (i == 0)
                {
                    bestSuggestion = gearbox;
                    firstAdapter = relevantAdapter;
                }

            }

            return (bestSuggestion, firstAdapter);
        }

        private static GearBoxAdapterProductData GetFittingAdapterProduct(GearBoxProductData gearBox, Dictionary<string, List<GearBoxAdapterProductData>> adapters2Gearboxes, string motorOrderNumber)
        {
            // Without a motor order number no adapter is ever found, so FindGearBoxAndAdapter2Use
            // never returns early and always falls back to its top-ranked gearbox.
            if (string.IsNullOrEmpty(motorOrderNumber))
            {
                return null;
            }

            GearBoxAdapterProductData relevantAdapter = null;
            // Adapters are keyed by the gearbox's GeneralData.Id, and the first adapter with a
            // default matching entry whose MatchArtnumMotor merges with the order number wins.
            if (adapters2Gearboxes.TryGetValue(gearBox.GeneralData.Id, out var possibleAdapters))
            {
                relevantAdapter = possibleAdapters.FirstOrDefault(ad =>
                    ad.MatchingData.Find(matchingData => matchingData.IsDefault && OrderNumberOperations.IsMergeable(motorOrderNumber, matchingData.MatchArtnumMotor)) != null);
            }
            return relevantAdapter;
        }
    }
}
