/*
 * Proposes neighbouring geared-motor combinations for a selected motor and gearbox: the same motor
 * with the next higher or lower gearbox ratio, the next bigger or smaller gearbox size, and a
 * bigger or smaller motor. There are two parallel entry points. GetAlternativeGearedMotors matches
 * motors to gearboxes through the gearbox's own MatchingData. GetAlternativeAdapterGearedMotors
 * matches them through adapters looked up by gearbox Id. Each entry point narrows both motor lists
 * with the injected optimizer's ApplyCommonCriteria, filters gearboxes to those compatible with
 * the selected motor's order number, runs six searches and packs the results, any of which may be
 * null, into one object. Every search ranks candidate gearboxes with LINQ ordering and passes them
 * to a builder that merges order numbers and fetches manufacturer info from the axis data service.
 */
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearedMotorOptimization
{
    /// <summary>
    /// Holds no state beyond the two injected services; every method works only on its arguments
    /// and reassigns parameters locally.
    /// </summary>
    public class AdvancedGearedMotorOptimizing
    {
        /// <summary>
        /// Only the optimizer is checked for null; the axis data service is stored as given and is
        /// used by the builder methods to look up manufacturer info.
        /// </summary>
        public AdvancedGearedMotorOptimizing(IGearedMotorOptimizer gearedMotorOptimizer, IAxisDataForMotors axisDataForMotors)
        {
            Precondition.IsNotNull(gearedMotorOptimizer, nameof(gearedMotorOptimizer));
            GearedMotorOptimizer = gearedMotorOptimizer;
            AxisDataForMotors = axisDataForMotors;
        }
        /// <summary>
        /// Supplies ApplyCommonCriteria and the GetBiggerMotor / GetSmallerMotor steps that every
        /// motor-changing search relies on.
        /// </summary>
        private IGearedMotorOptimizer GearedMotorOptimizer { get; }
        /// <summary>
        /// Source of the motor and gearbox series manufacturer info attached to each built
        /// alternative.
        /// </summary>
        private IAxisDataForMotors AxisDataForMotors { get; }
        /// <summary>
        /// Returns six alternatives, each null when its own search finds nothing; a null result
        /// from one search does not stop the others.
        /// </summary>
        public AlternativeGearedMotors GetAlternativeGearedMotors(MotorProductData selectedMotor, EfficiencyClass dimSpecEfficiencyClass, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProducts)
        {
            Precondition.IsNotNull(selectedMotor, nameof(selectedMotor));
            Precondition.IsNotNull(motorProductsForSelectedGearbox, nameof(motorProductsForSelectedGearbox));
            Precondition.IsNotNull(selectedGearBox, nameof(selectedGearBox));
            Precondition.IsNotNull(gearBoxProducts, nameof(gearBoxProducts));
            // Reduce motor products with considering common criteria
            List<MotorProductData> motorProducts = GearedMotorOptimizer.ApplyCommonCriteria(motorProductsForSelectedGearbox, selectedMotor, dimSpecEfficiencyClass);
            // Filtered against the same selected motor and efficiency class; this list serves as
            // the fallback pool when the first list has no bigger or smaller motor.
            List<MotorProductData> motorProductsForPossibleGearboxesApplied = GearedMotorOptimizer.ApplyCommonCriteria(motorProductsForPossibleGearboxes,
                selectedMotor, dimSpecEfficiencyClass);

            // Keeps gearboxes with at least one MatchingData entry whose MatchArtnum can merge
            // with the selected motor's order number. The ratio and size searches for the same
            // motor look only inside this subset, while the motor-changing searches refilter the
            // full gearBoxProducts list for each new motor.
            List<GearBoxProductWithReducedData> relevantGearBoxProductData = gearBoxProducts
                .FindAll(gb => gb.MatchingData.Any(m => OrderNumberOperations.IsMergeable(selectedMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)));

            // Search for alternative with same motor and higher ratio
            AlternativeGearedMotor alternativeHigherRatio = GetAlternativeForHigherRatio(selectedMotor, selectedGearBox, relevantGearBoxProductData);
            // Search for alternative with same motor and lower ratio
            AlternativeGearedMotor alternativeLowerRatio = GetAlternativeForLowerRatio(selectedMotor, selectedGearBox, relevantGearBoxProductData);
            // Search for alternatives with bigger size (other motor)
            AlternativeGearedMotor alternativeBiggerSize = GetAdvancedAlternativeForBiggerSize(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProducts, relevantGearBoxProductData);
            // Search for alternatives with smaller size (other motor)
            AlternativeGearedMotor alternativeSmallerSize = GetAdvancedAlternativeForSmallerSize(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProducts, relevantGearBoxProductData);

            // Search for alternatives with bigger / smaller motor (other size)
            AlternativeGearedMotor alternativeBiggerMotor = GetAlternativeForBiggerMotor(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProducts);
            // The bigger and smaller motor searches take the full gearbox list and apply their own
            // compatibility filter, because the candidate motor differs from the selected one.
            AlternativeGearedMotor alternativeSmallerMotor = GetAlternativeForSmallerMotor(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProducts);

            // Constructor argument order is smaller motor, bigger motor, lower ratio, higher
            // ratio, smaller size, bigger size; since all six share one type, swapped arguments
            // would silently swap result slots.
            AlternativeGearedMotors alternativeGearedMotors = new(alternativeSmallerMotor, alternativeBiggerMotor, alternativeLowerRatio, alternativeHigherRatio, alternativeSmallerSize, alternativeBiggerSize);

            return alternativeGearedMotors;
        }

        /// <summary>
        /// Keeps the gearbox size and looks for the nearest ratio above the current one, preferring
        /// the same number of stages. Example: selected size 5, 2 stages, ratio 10; candidates (2
        /// stages, 15), (3 stages, 11) and (2 stages, 12) give the same-stage sequence 12, 15, so
        /// ratio 12 is chosen even though 11 is closer.
        /// </summary>
        internal AlternativeGearedMotor GetAlternativeForHigherRatio(MotorProductData selectedMotor, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProductData)
        {
            // SizeIndex is nullable, and GetValueOrDefault makes a gearbox without a size compare
            // as the default value. Stages sort first, so in the fallback the gearbox with the
            // fewest stages wins before ratio is considered.
            IEnumerable<GearBoxProductWithReducedData> orderedAlternativeProductsbyIncreasingRatio =
                gearBoxProductData.FindAll(gb => Compare.Double.IsEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault()) &&
                    Compare.Double.IsGreater(gb.MechanicalData.Ratio, selectedGearBox.MechanicalData.Ratio)).
                OrderBy(gb => gb.MechanicalData.Stages).ThenBy(gb => gb.MechanicalData.Ratio);

            // This is a deferred LINQ query; it is evaluated once by Any and again by ElementAt in
            // the builder, while the source list stays unmodified in between.
            IEnumerable<GearBoxProductWithReducedData> orderedAlternativeProductsbyIncreasingRatioPreferingSameStages =
                orderedAlternativeProductsbyIncreasingRatio.Where(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages);

            // When no gearbox with the selected stage count has a higher ratio, any stage count is
            // accepted rather than returning nothing.
            if (!orderedAlternativeProductsbyIncreasingRatioPreferingSameStages.Any())
            {
                orderedAlternativeProductsbyIncreasingRatioPreferingSameStages = orderedAlternativeProductsbyIncreasingRatio;
            }

            // Only the top element of the sequence is turned into an alternative; null means there
            // was no candidate, no match or a failed order-number merge.
            return BuildAlternativeFromGearBoxData(selectedMotor, orderedAlternativeProductsbyIncreasingRatioPreferingSameStages);
        }

        /// <summary>
        /// Mirror of the higher-ratio search: same size, ratio strictly lower, descending order so
        /// the largest ratio below the current one comes first. Example: selected ratio 10 with 2
        /// stages; same-stage candidates with ratios 4 and 8 yield 8. In the fallback, descending
        /// stages put the gearbox with the most stages first.
        /// </summary>
        internal AlternativeGearedMotor GetAlternativeForLowerRatio(MotorProductData selectedMotor, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProductData)
        {
            IEnumerable<GearBoxProductWithReducedData> orderedAlternativeProductsbyDecreasingRatio =
                gearBoxProductData.FindAll(gb => Compare.Double.IsEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault()) &&
                    Compare.Double.IsLower(gb.MechanicalData.Ratio, selectedGearBox.MechanicalData.Ratio)).
                OrderByDescending(gb => gb.MechanicalData.Stages).ThenByDescending(gb => gb.MechanicalData.Ratio);

            IEnumerable<GearBoxProductWithReducedData> orderedAlternativeProductsbyDecreasingRatioPreferingSameStages =
                orderedAlternativeProductsbyDecreasingRatio.Where(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages);

            // Falls back to every stage count, as the higher-ratio search does.
            if (!orderedAlternativeProductsbyDecreasingRatioPreferingSameStages.Any())
            {
                orderedAlternativeProductsbyDecreasingRatioPreferingSameStages = orderedAlternativeProductsbyDecreasingRatio;
            }

            return BuildAlternativeFromGearBoxData(selectedMotor, orderedAlternativeProductsbyDecreasingRatioPreferingSameStages);
        }

        /// <summary>
        /// Looks for the next bigger gearbox size, first with the selected motor and then by
        /// stepping to ever bigger motors. Each step moves on from the motor just tried, while the
        /// size comparison stays anchored to the originally selected gearbox.
        /// </summary>
        internal AlternativeGearedMotor GetAdvancedAlternativeForBiggerSize(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> allGearBoxProducts, List<GearBoxProductWithReducedData> relevantGearBoxProducts)
        {
            // The first attempt uses the selected motor and the subset already matched to it; the
            // loop runs only if that attempt yields null.
            AlternativeGearedMotor? alternativeForBiggerSize = GetAlternativeForBiggerSize(selectedMotor, selectedGearBox, relevantGearBoxProducts);
            // The loop ends when a bigger-size alternative is built, or when neither motor list
            // offers a motor bigger than the current one; in the second case null is returned.
            while (alternativeForBiggerSize == null)
            {
                // The list filtered for the selected gearbox is consulted first; the list for
                // other possible gearboxes is only a fallback.
                MotorProductData? alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForSelectedGearbox, selectedMotor);

                if (alternativeMotor == null)
                {
                    alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForPossibleGearboxes, selectedMotor);

                    if (alternativeMotor == null)
                    {
                        break;
                    }
                }

                // The relevant subset passed in belongs to the original motor, so compatibility is
                // recomputed from the full gearbox list for each new motor.
                List<GearBoxProductWithReducedData> allGearBoxProductsForBiggerMotor = allGearBoxProducts.FindAll(gb => gb.MatchingData.Any(m =>
                    OrderNumberOperations.IsMergeable(alternativeMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)));

                alternativeForBiggerSize = GetAlternativeForBiggerSize(alternativeMotor, selectedGearBox, allGearBoxProductsForBiggerMotor);
                // Advancing selectedMotor makes the next GetBiggerMotor call start from this motor
                // instead of returning the same one again.
                selectedMotor = alternativeMotor;
            }

            return alternativeForBiggerSize;
        }

        /// <summary>
        /// Candidates need the same stage count and a strictly greater size; they sort by size
        /// ascending, then by how close the ratio is to the selected one. Example: selected size 3,
        /// ratio 20; candidates (size 4, ratio 25), (size 4, ratio 18) and (size 5, ratio 20) give
        /// distances 5 and 2 within size 4, so size 4 with ratio 18 wins even though size 5 matches
        /// the ratio exactly.
        /// </summary>
        internal AlternativeGearedMotor? GetAlternativeForBiggerSize(MotorProductData selectedMotor, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> relevantGearBoxProducts)
        {
            IOrderedEnumerable<GearBoxProductWithReducedData> alternativeGearBoxProducts =
                relevantGearBoxProducts.FindAll(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsGreater(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderBy(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio));

            // A null here tells the bigger-size loop to try the next bigger motor.
            return BuildAlternativeFromGearBoxData(selectedMotor, alternativeGearBoxProducts);
        }

        /// <summary>
        /// Same stepping loop as the bigger-size search, but it moves to smaller motors and looks
        /// for the next smaller gearbox size.
        /// </summary>
        internal AlternativeGearedMotor GetAdvancedAlternativeForSmallerSize(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> allGearBoxProducts, List<GearBoxProductWithReducedData> relevantGearBoxProducts)
        {
            // The first attempt uses the selected motor and its matched subset.
            AlternativeGearedMotor? alternativeForSmallerSize = GetAlternativeForSmallerSize(selectedMotor, selectedGearBox, relevantGearBoxProducts);
            // Ends on the first built alternative, or returns null when no smaller motor remains
            // in either list.
            while (alternativeForSmallerSize == null)
            {
                MotorProductData? alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForSelectedGearbox, selectedMotor);

                if (alternativeMotor == null)
                {
                    alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForPossibleGearboxes, selectedMotor);

                    if (alternativeMotor == null)
                    {
                        break;
                    }
                }

                // Recomputed for each smaller motor, because compatibility depends on that motor's
                // order number.
                List<GearBoxProductWithReducedData> allGearBoxProductsForSmallerMotor = allGearBoxProducts.FindAll(gb => gb.MatchingData.Any(m =>
                    OrderNumberOperations.IsMergeable(alternativeMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)));

                alternativeForSmallerSize = GetAlternativeForSmallerSize(alternativeMotor, selectedGearBox, allGearBoxProductsForSmallerMotor);
                // The next pass continues the search from this motor.
                selectedMotor = alternativeMotor;
            }

            return alternativeForSmallerSize;
        }

        /// <summary>
        /// Requires the same stage count and a strictly smaller size, sorted by size descending so
        /// the nearest smaller size comes first, then by ratio distance. Example: selected size 5,
        /// ratio 20; candidates at sizes 4 and 2 put size 4 first regardless of their ratios.
        /// </summary>
        internal AlternativeGearedMotor? GetAlternativeForSmallerSize(MotorProductData selectedMotor, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> relevantGearBoxProducts)
        {
            IOrderedEnumerable<GearBoxProductWithReducedData> alternativeGearBoxProducts = relevantGearBoxProducts.FindAll(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsLower(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderByDescending(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => (Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio)));

            // A null here tells the smaller-size loop to try the next smaller motor.
            return BuildAlternativeFromGearBoxData(selectedMotor, alternativeGearBoxProducts);
        }

        /// <summary>
        /// Builds a geared motor from the given motor and the top gearbox of an already ordered
        /// sequence; the motor keeps its base type and connection.
        /// </summary>
        internal AlternativeGearedMotor? BuildAlternativeFromGearBoxData(MotorProductData selectedMotor, IEnumerable<GearBoxProductWithReducedData> gearBoxData)
        {
            AlternativeGearedMotor? alternative = null;
            // An empty sequence returns null without calling any service.
            if (gearBoxData.Any())
            {
                // ElementAt(0) re-runs the deferred query and takes its top-ranked gearbox.
                GearBoxProductWithReducedData alternativeGearBox = gearBoxData.ElementAt(0);
                // The found entry serves only as a compatibility test; its contents are not read
                // further.
                GearBoxMatchingData? gearBoxMatchingData = alternativeGearBox.MatchingData.Find(m =>
                    OrderNumberOperations.IsMergeable(selectedMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum));
                if(gearBoxMatchingData == null)
                {
                    // Only the first element is checked, so a non-matching first gearbox gives
                    // null even if a later one would match.
                    return null;
                }

                // The gearbox order number combined with its split short options; this string
                // becomes the third part of the product data id.
                string orderNoAndShortOptionsGB = new OrderNumberOperations(alternativeGearBox.GeneralData.OrderNumber,
                    OrderNumberOperations.SplitShortOptions(alternativeGearBox.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
                // The fourth id part, which the adapter builder fills with the adapter's order
                // string, stays empty for a direct combination.
                MotorProductDataId altMotorProductDataId = new(selectedMotor.DataId.MotorBaseTypeId, selectedMotor.DataId.MotorConnection, orderNoAndShortOptionsGB, string.Empty);

                // Motor order and gearbox order are each wrapped together with their short options
                // split into separate entries before merging.
                OrderNumberOperations orderMotor = new(selectedMotor.OrderNumberAndShortOptionsMerged.OrderNumber,
                        OrderNumberOperations.SplitShortOptions(selectedMotor.OrderNumberAndShortOptionsMerged.ShortOptions));

                OrderNumberOperations gearBoxOrder = new(alternativeGearBox.GeneralData.OrderNumber,
                    OrderNumberOperations.SplitShortOptions(alternativeGearBox.GeneralData.ShortOptions));

                // Looked up before the merge, so the service is called even when the merge then
                // fails.
                ManufacturerInfo manufacturerInfo = AxisDataForMotors.GetMotorSeriesManufacturerInfo(selectedMotor.BasicData.SeriesId);
                // The merged designation is read from orderMotor after Merge reports success; when
                // Merge returns false, no alternative is produced and null is returned.
                if (orderMotor.Merge(gearBoxOrder))
                {
                    // Besides the merged designation, the motor and gearbox order numbers and
                    // short options are also passed separately in unmerged form.
                    alternative = new AlternativeGearedMotor(altMotorProductDataId, orderMotor.GetOrderNumberWithShortOptionsAsString(),
                        selectedMotor.OrderNumberAndShortOptionsMerged.OrderNumber, selectedMotor.OrderNumberAndShortOptionsMerged.ShortOptions,
                        selectedMotor.BasicData.SeriesName,
                        alternativeGearBox.GeneralData.OrderNumber, alternativeGearBox.GeneralData.ShortOptions, selectedMotor.OperationalData.Connection,
                        manufacturerInfo);
                }
            }

            return alternative;
        }

        /// <summary>
        /// Finds the next bigger motor and pairs it with a gearbox of the same stage count and at
        /// least the selected size, ranked by size ascending and then by ratio distance to the
        /// selected gearbox.
        /// </summary>
        internal AlternativeGearedMotor? GetAlternativeForBiggerMotor(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProducts)
        {
            // The ?? operator queries the second list only when the first list has no bigger
            // motor.
            MotorProductData? biggerMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForSelectedGearbox, selectedMotor) ?? GearedMotorOptimizer.GetBiggerMotor(motorProductsForPossibleGearboxes, selectedMotor);
            if (biggerMotor == null)
            {
                return null;
            }

            // GreaterOrEqual, unlike the strict size search, lets the current size qualify, so a
            // bigger motor can stay on the same gearbox size. Example: selected size 3; candidates
            // at sizes 3 and 4 put size 3 first.
            IOrderedEnumerable<GearBoxProductWithReducedData> relevantGearBoxProducts = gearBoxProducts.FindAll(gb => gb.MatchingData.Any(m =>
                    OrderNumberOperations.IsMergeable(biggerMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)) &&
                gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsGreaterOrEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderBy(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio));

            // The builder prefers the selected gearbox itself when it accepts the bigger motor and
            // only otherwise falls back to the first ordered candidate.
            return BuildAlternativeFromMotorData(selectedGearBox, relevantGearBoxProducts, biggerMotor);
        }

        /// <summary>
        /// Mirror for a smaller motor: size at most the selected one, with the nearest size first.
        /// </summary>
        internal AlternativeGearedMotor? GetAlternativeForSmallerMotor(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProducts)
        {
            MotorProductData? smallerMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForSelectedGearbox, selectedMotor) ?? GearedMotorOptimizer.GetSmallerMotor(motorProductsForPossibleGearboxes, selectedMotor);
            if (smallerMotor == null)
            {
                return null;
            }

            // LowerOrEqual allows the selected size itself; descending size puts that size, or
            // else the nearest smaller size, first.
            IOrderedEnumerable<GearBoxProductWithReducedData> relevantGearBoxProducts = gearBoxProducts.FindAll(gb => gb.MatchingData.Any(m =>
                    OrderNumberOperations.IsMergeable(smallerMotor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)) &&
                gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsLowerOrEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderByDescending(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio));

            return BuildAlternativeFromMotorData(selectedGearBox, relevantGearBoxProducts, smallerMotor);
        }

        /// <summary>
        /// Pairs a different motor with a gearbox, keeping the selected gearbox whenever its
        /// MatchingData accepts the motor's order number.
        /// </summary>
        internal AlternativeGearedMotor? BuildAlternativeFromMotorData(GearBoxProductWithReducedData selectedGearBox, IEnumerable<GearBoxProductWithReducedData> gearBoxProducts, MotorProductData motor)
        {
            AlternativeGearedMotor? alternative = null;
            // A missing motor returns null before any matching is attempted.
            if (motor == null)
            {
                return null;
            }

            // First checks whether the currently selected gearbox already accepts the new motor's
            // order number.
            GearBoxMatchingData? gearBoxMatchingData = selectedGearBox.MatchingData.Find(m => OrderNumberOperations.IsMergeable(motor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum));
            if(gearBoxMatchingData == null)
            {
                // Replaces the gearbox with the first ordered candidate that accepts the motor. If
                // none does, selectedGearBox becomes null, the null-conditional on the next line
                // keeps the match null, and the method returns null below.
                selectedGearBox = gearBoxProducts.FirstOrDefault(gb => gb.MatchingData.Any(m => OrderNumberOperations.IsMergeable(motor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum)));
                gearBoxMatchingData = selectedGearBox?.MatchingData.Find(m => OrderNumberOperations.IsMergeable(motor.OrderNumberAndShortOptionsMerged.OrderNumber, m.MatchArtnum));
            }
            if (gearBoxMatchingData == null)
            {
                return null;
            }
            // From here on, selectedGearBox is either the original gearbox or its replacement, and
            // it is the one whose order number is merged and reported.
            string orderNoAndShortOptionsGearBox = new OrderNumberOperations(selectedGearBox.GeneralData.OrderNumber,
                OrderNumberOperations.SplitShortOptions(selectedGearBox.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
            // The new motor's base type and connection identify the alternative; the fourth id
            // part stays empty because no adapter is involved.
            MotorProductDataId altMotorProductDataId = new(motor.DataId.MotorBaseTypeId, motor.DataId.MotorConnection, orderNoAndShortOptionsGearBox, string.Empty);

            OrderNumberOperations gearBoxOrder = new(selectedGearBox.GeneralData.OrderNumber,
                    OrderNumberOperations.SplitShortOptions(selectedGearBox.GeneralData.ShortOptions));

            OrderNumberOperations orderMotor = new(motor.OrderNumberAndShortOptionsMerged.OrderNumber,
                OrderNumberOperations.SplitShortOptions(motor.OrderNumberAndShortOptionsMerged.ShortOptions));

            // Manufacturer info belongs to the new motor's series.
            ManufacturerInfo manufacturerInfo = AxisDataForMotors.GetMotorSeriesManufacturerInfo(motor.BasicData.SeriesId);
            // A failed merge yields null, as in the gearbox-driven builder.
            if (orderMotor.Merge(gearBoxOrder))
            {
                alternative = new AlternativeGearedMotor(altMotorProductDataId, orderMotor.GetOrderNumberWithShortOptionsAsString(),
                    motor.OrderNumberAndShortOptionsMerged.OrderNumber, motor.OrderNumberAndShortOptionsMerged.ShortOptions,
                    motor.BasicData.SeriesName, selectedGearBox.GeneralData.OrderNumber, selectedGearBox.GeneralData.ShortOptions, motor.OperationalData.Connection,
                    manufacturerInfo);
            }

            return alternative;
        }

        #region AlternativeAdapterGearedMotors
        /// <summary>
        /// Adapter counterpart of GetAlternativeGearedMotors with the same six searches. Here a
        /// motor counts as compatible with a gearbox only through an adapter, listed under that
        /// gearbox's Id in gearboxes2Adapters, whose MatchArtnumMotor merges with the motor's order
        /// number.
        /// </summary>
        public AlternativeAdapterGearedMotors GetAlternativeAdapterGearedMotors(MotorProductData selectedMotor, 
            EfficiencyClass dimSpecEfficiencyClass, List<MotorProductData> motorProductsForSelectedGearbox, List<MotorProductData> motorProductsForPossibleGearboxes, 
            GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProductData, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            Precondition.IsNotNull(selectedMotor, nameof(selectedMotor));
            Precondition.IsNotNull(motorProductsForSelectedGearbox, nameof(motorProductsForSelectedGearbox));
            Precondition.IsNotNull(selectedGearBox, nameof(selectedGearBox));
            Precondition.IsNotNull(gearBoxProductData, nameof(gearBoxProductData));
            // The adapter dictionary is required because every adapter search and the adapter
            // builder look gearboxes up in it by Id.
            Precondition.IsNotNull(gearboxes2Adapters, nameof(gearboxes2Adapters));

            //reduce motor products with considering common criteria
            List<MotorProductData> motorProducts = GearedMotorOptimizer.ApplyCommonCriteria(motorProductsForSelectedGearbox, selectedMotor, dimSpecEfficiencyClass);
            List<MotorProductData> motorProductsForPossibleGearboxesApplied = GearedMotorOptimizer.ApplyCommonCriteria(motorProductsForPossibleGearboxes, selectedMotor, dimSpecEfficiencyClass);


            // ContainsKey guards the indexer, so gearboxes without an adapter entry are dropped
            // instead of causing a KeyNotFoundException.
            List<GearBoxProductWithReducedData> relevantGearBoxProductData = gearBoxProductData.FindAll(gb => gearboxes2Adapters.ContainsKey(gb.GeneralData.Id) &&
                gearboxes2Adapters[gb.GeneralData.Id].Any(ag => ag.MatchingData.Any(am => OrderNumberOperations.IsMergeable(selectedMotor.OrderNumberAndShortOptionsMerged.OrderNumber, am.MatchArtnumMotor))));

            // Search for alternative with same motor and higher ratio
            AlternativeAdapterGearedMotor alternativeHigherRatio = GetAlternativeWithAdapterForHigherRatio(selectedMotor, selectedGearBox, relevantGearBoxProductData, gearboxes2Adapters);

            // Search for alternative with same motor and lower ratio
            AlternativeAdapterGearedMotor alternativeLowerRatio = GetAlternativeWithAdapterForLowerRatio(selectedMotor, selectedGearBox, relevantGearBoxProductData, gearboxes2Adapters);

            // Search for alternatives with bigger size (other motor)
            AlternativeAdapterGearedMotor alternativeBiggerSize = GetAdvancedAlternativeWithAdapterForBiggerSize(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProductData, relevantGearBoxProductData, gearboxes2Adapters);

            // Search for alternatives with smaller size (other motor)
            AlternativeAdapterGearedMotor alternativeSmallerSize = GetAdvancedAlternativeWithAdapterForSmallerSize(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProductData, relevantGearBoxProductData, gearboxes2Adapters);

            // Search for alternatives with bigger / smaller motor (other size)
            AlternativeAdapterGearedMotor alternativeBiggerMotor = GetAlternativeWithAdapterForBiggerMotor(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProductData, gearboxes2Adapters);
            // As in the direct path, these two searches receive the full gearbox list rather than
            // the adapter-filtered subset.
            AlternativeAdapterGearedMotor alternativeSmallerMotor = GetAlternativeWithAdapterForSmallerMotor(selectedMotor, motorProducts, motorProductsForPossibleGearboxesApplied, selectedGearBox, gearBoxProductData, gearboxes2Adapters);

            // Same slot order as the direct result: smaller motor, bigger motor, lower ratio,
            // higher ratio, smaller size, bigger size.
            AlternativeAdapterGearedMotors alternativeGearedMotors = new(alternativeSmallerMotor, alternativeBiggerMotor, alternativeLowerRatio, alternativeHigherRatio, alternativeSmallerSize, alternativeBiggerSize);

            return alternativeGearedMotors;
        }

        /// <summary>
        /// Uses the same candidate filter and ordering as GetAlternativeForHigherRatio but picks
        /// one gearbox directly: the first with the selected stage count, else the first of any
        /// stage count, else null.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAlternativeWithAdapterForHigherRatio(MotorProductData selectedMotor, 
            GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProductData, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            var orderedAlternativeProductsbyIncreasingRatio =
                gearBoxProductData.FindAll(gb => Compare.Double.IsEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault()) &&
                                            Compare.Double.IsGreater(gb.MechanicalData.Ratio, selectedGearBox.MechanicalData.Ratio)).
                OrderBy(gb => gb.MechanicalData.Stages).ThenBy(gb => gb.MechanicalData.Ratio);

            // FirstOrDefault on the ordered sequence gives the same-stage gearbox with the
            // smallest ratio above the selected one.
            GearBoxProductWithReducedData?  gearboxWithAdapter = orderedAlternativeProductsbyIncreasingRatio.FirstOrDefault(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages);

            if (gearboxWithAdapter == null)
            {
                // Any stage count is accepted when no same-stage gearbox has a higher ratio; the
                // result is null if the filtered list is empty.
                gearboxWithAdapter = orderedAlternativeProductsbyIncreasingRatio.FirstOrDefault();
            }

            // A null gearbox is passed through, and the builder turns it into a null result.
            return BuildAlternativeAdapterGearedMotor(selectedMotor, gearboxWithAdapter, gearboxes2Adapters);
         }

        /// <summary>
        /// Lower-ratio counterpart: ratio strictly below the selected one, largest first; the
        /// fallback takes the gearbox with the most stages.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAlternativeWithAdapterForLowerRatio(MotorProductData selectedMotor, 
            GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearBoxProductData, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            var orderedAlternativeProductsbyDecreasingRatio =
                gearBoxProductData.FindAll(gb => Compare.Double.IsEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault()) &&
                                                 Compare.Double.IsLower(gb.MechanicalData.Ratio, selectedGearBox.MechanicalData.Ratio)).
                OrderByDescending(gb => gb.MechanicalData.Stages).ThenByDescending(gb => gb.MechanicalData.Ratio);

            // First same-stage gearbox with the largest ratio below the selected one.
            GearBoxProductWithReducedData?  gearboxWithAdapter = orderedAlternativeProductsbyDecreasingRatio.FirstOrDefault(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages);

            if (gearboxWithAdapter == null)
            {
                gearboxWithAdapter = orderedAlternativeProductsbyDecreasingRatio.FirstOrDefault();
            }

            return BuildAlternativeAdapterGearedMotor(selectedMotor, gearboxWithAdapter, gearboxes2Adapters);
        }

        /// <summary>
        /// Same stepping loop over bigger motors as GetAdvancedAlternativeForBiggerSize, with
        /// compatibility tested through adapters.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAdvancedAlternativeWithAdapterForBiggerSize(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
         List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> allGearBoxProducts, List<GearBoxProductWithReducedData> relevantGearBoxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            // The first attempt uses the selected motor and its adapter-compatible subset.
            AlternativeAdapterGearedMotor? alternativeForBiggerSize = GetAlternativeWithAdapterForBiggerSize(selectedMotor, selectedGearBox, relevantGearBoxProducts, gearboxes2Adapters);

            // Stops on a built alternative or when no bigger motor exists in either list.
            while (alternativeForBiggerSize == null)
            {
                MotorProductData? alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForSelectedGearbox, selectedMotor);

                if (alternativeMotor == null)
                {
                    alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForPossibleGearboxes, selectedMotor);

                    if (alternativeMotor == null)
                    {
                        break;
                    }
                }

                // Rebuilds the adapter-compatible gearbox subset for the new motor; ContainsKey
                // guards the dictionary indexer, as in the entry point.
                List<GearBoxProductWithReducedData> allGearBoxProductsForBiggerMotor = allGearBoxProducts.FindAll(gb => gearboxes2Adapters.ContainsKey(gb.GeneralData.Id) && gearboxes2Adapters[gb.GeneralData.Id].Any(ag => ag.MatchingData.Any(am => OrderNumberOperations.IsMergeable(alternativeMotor.OrderNumberAndShortOptionsMerged.OrderNumber, am.MatchArtnumMotor))));

                // Size is still compared against the originally selected gearbox.
                alternativeForBiggerSize = GetAlternativeWithAdapterForBiggerSize(alternativeMotor, selectedGearBox, allGearBoxProductsForBiggerMotor, gearboxes2Adapters);
                // The next pass steps up from this motor.
                selectedMotor = alternativeMotor;
            }

            return alternativeForBiggerSize;
        }

        /// <summary>
        /// Picks the first gearbox with the same stage count and a strictly greater size, nearest
        /// size first and then closest ratio; null when there is none.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAlternativeWithAdapterForBiggerSize(MotorProductData selectedMotor, 
            GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> relevantGearBoxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            var orderedAlternativeProductsbyIncreasingSize = relevantGearBoxProducts.FindAll(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsGreater(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderBy(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio));

            GearBoxProductWithReducedData? gearboxWithAdapter = orderedAlternativeProductsbyIncreasingSize.FirstOrDefault();

            return BuildAlternativeAdapterGearedMotor(selectedMotor, gearboxWithAdapter, gearboxes2Adapters);
        }

        /// <summary>
        /// Smaller-motor variant of the adapter size loop.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAdvancedAlternativeWithAdapterForSmallerSize(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> allGearBoxProducts, List<GearBoxProductWithReducedData> relevantGearBoxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            AlternativeAdapterGearedMotor? alternativeForSmallerSize = GetAlternativeWithAdapterForSmallerSize(selectedMotor, selectedGearBox, relevantGearBoxProducts, gearboxes2Adapters);
            // Stops on a built alternative or when neither list yields a smaller motor.
            while (alternativeForSmallerSize == null)
            {
                MotorProductData? alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForSelectedGearbox, selectedMotor);

                if (alternativeMotor == null)
                {
                    alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForPossibleGearboxes, selectedMotor);

                    if (alternativeMotor == null)
                    {
                        break;
                    }
                }

                // Adapter compatibility is recomputed for each smaller motor.
                List<GearBoxProductWithReducedData> allGearBoxProductsForSmallerMotor = allGearBoxProducts.FindAll(gb => gearboxes2Adapters.ContainsKey(gb.GeneralData.Id) && gearboxes2Adapters[gb.GeneralData.Id].Any(ag => ag.MatchingData.Any(am => OrderNumberOperations.IsMergeable(alternativeMotor.OrderNumberAndShortOptionsMerged.OrderNumber, am.MatchArtnumMotor))));

                alternativeForSmallerSize = GetAlternativeWithAdapterForSmallerSize(alternativeMotor, selectedGearBox, allGearBoxProductsForSmallerMotor, gearboxes2Adapters);
                selectedMotor = alternativeMotor;
            }

            return alternativeForSmallerSize;
        }

        /// <summary>
        /// Nearest strictly smaller size with the same stage count, then closest ratio.
        /// </summary>
        internal AlternativeAdapterGearedMotor GetAlternativeWithAdapterForSmallerSize(MotorProductData selectedMotor, 
            GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> relevantGearBoxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            var orderedAlternativeProductsbyDecreasingSize = relevantGearBoxProducts.FindAll(gb => gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsLower(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                    OrderByDescending(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => (Math.Abs(gb.MechanicalData.Ratio - selectedGearBox.MechanicalData.Ratio)));

            GearBoxProductWithReducedData? gearboxWithAdapter = orderedAlternativeProductsbyDecreasingSize.FirstOrDefault();

            return BuildAlternativeAdapterGearedMotor(selectedMotor, gearboxWithAdapter, gearboxes2Adapters);
        }

        /// <summary>
        /// Unlike the direct variant, a bigger motor found in the first list keeps the selected
        /// gearbox unchanged and leaves compatibility to the builder's adapter check; a new gearbox
        /// is searched only when the motor comes from the second list.
        /// </summary>
        internal AlternativeAdapterGearedMotor? GetAlternativeWithAdapterForBiggerMotor(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox,
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearboxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            // When this finds a motor, it is paired with the unchanged selectedGearBox.
            MotorProductData? alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForSelectedGearbox, selectedMotor);
            if(alternativeMotor == null)
            {
                alternativeMotor = GearedMotorOptimizer.GetBiggerMotor(motorProductsForPossibleGearboxes, selectedMotor);
                // The original ratio is kept in a local before the query below reassigns
                // selectedGearBox.
                double selRatio = selectedGearBox.MechanicalData.Ratio;
                // Candidates need an adapter that accepts the new motor, the same stage count and
                // at least the selected size; they sort by size ascending and then by ratio
                // distance. If none qualifies, selectedGearBox becomes null.
                selectedGearBox = gearboxProducts.FindAll(gb => gearboxes2Adapters.ContainsKey(gb.GeneralData.Id) &&
                    gearboxes2Adapters[gb.GeneralData.Id].Any(ag => ag.MatchingData.Any(am => OrderNumberOperations.IsMergeable(alternativeMotor?.OrderNumberAndShortOptionsMerged.OrderNumber, am.MatchArtnumMotor))) &&
                    gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsGreaterOrEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderBy(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selRatio)).FirstOrDefault();
            }
            // If neither list has a bigger motor, alternativeMotor is null and the builder returns
            // null.
            return BuildAlternativeAdapterGearedMotor(alternativeMotor, selectedGearBox, gearboxes2Adapters);
        }

        /// <summary>
        /// Smaller-motor mirror: a motor from the first list keeps the selected gearbox, while a
        /// motor from the second list triggers a search for a gearbox of at most the selected size,
        /// largest size first.
        /// </summary>
        internal AlternativeAdapterGearedMotor? GetAlternativeWithAdapterForSmallerMotor(MotorProductData selectedMotor, List<MotorProductData> motorProductsForSelectedGearbox, 
            List<MotorProductData> motorProductsForPossibleGearboxes, GearBoxProductWithReducedData selectedGearBox, List<GearBoxProductWithReducedData> gearboxProducts, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            MotorProductData? alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForSelectedGearbox, selectedMotor);
            if (alternativeMotor == null)
            {
                alternativeMotor = GearedMotorOptimizer.GetSmallerMotor(motorProductsForPossibleGearboxes, selectedMotor);
                // Saved before the reassignment below.
                double selRatio = selectedGearBox.MechanicalData.Ratio;
                // Adapter-compatible candidates with the same stages and a size at most the
                // selected one, largest size first, then closest ratio; null if none qualifies.
                selectedGearBox = gearboxProducts.FindAll(gb => gearboxes2Adapters.ContainsKey(gb.GeneralData.Id) && 
                    gearboxes2Adapters[gb.GeneralData.Id].Any(ag => ag.MatchingData.Any(am => OrderNumberOperations.IsMergeable(alternativeMotor?.OrderNumberAndShortOptionsMerged.OrderNumber, am.MatchArtnumMotor))) && 
                    gb.MechanicalData.Stages == selectedGearBox.MechanicalData.Stages &&
                Compare.Double.IsLowerOrEqual(gb.GeneralData.SizeIndex.GetValueOrDefault(), selectedGearBox.GeneralData.SizeIndex.GetValueOrDefault())).
                OrderByDescending(gb => gb.GeneralData.SizeIndex.GetValueOrDefault().Value).ThenBy(gb => Math.Abs(gb.MechanicalData.Ratio - selRatio)).FirstOrDefault();
            }
            return BuildAlternativeAdapterGearedMotor(alternativeMotor, selectedGearBox, gearboxes2Adapters);
        }

        /// <summary>
        /// Combines a motor, a gearbox and one adapter into an adapter geared motor. The adapter's
        /// order is merged into the gearbox order rather than the motor order, and the motor
        /// designation is reported unmerged.
        /// </summary>
        internal AlternativeAdapterGearedMotor? BuildAlternativeAdapterGearedMotor(MotorProductData motor, GearBoxProductWithReducedData gearBox, Dictionary<string, List<GearBoxAdapterProductData>> gearboxes2Adapters)
        {
            // Any null input yields null, which covers searches that found no motor or no gearbox.
            if(motor == null || gearBox == null || gearboxes2Adapters == null)
            {
                return null;
            }

            // A gearbox without an entry in the dictionary has no adapters and yields null.
            if (!gearboxes2Adapters.TryGetValue(gearBox.GeneralData.Id, out List<GearBoxAdapterProductData>? adapters))
            {
                return null;
            }

            // Only adapters with a MatchingData entry flagged IsDefault and mergeable with the
            // motor count; non-default matches are ignored even when their order numbers fit.
            List<GearBoxAdapterProductData>? relevantAdaptersWithSmallestPower = adapters.Where(ad => ad.MatchingData.Find(matchingData => matchingData.IsDefault && OrderNumberOperations.IsMergeable(motor.OrderNumberAndShortOptionsMerged.OrderNumber, matchingData.MatchArtnumMotor)) != null).ToList();
            // No default adapter for this motor means no alternative.
            if (!relevantAdaptersWithSmallestPower.Any())
            {
                return null;
            }

            // The first qualifying adapter in the dictionary list's order is used; this method
            // applies no sorting of its own.
            GearBoxAdapterProductData? gearboxAdapterData = relevantAdaptersWithSmallestPower[0];

            // Adapter, gearbox and motor orders are each wrapped together with their split short
            // options.
            OrderNumberOperations orderAdapter = new(gearboxAdapterData.GeneralData.OrderNumber,
                        OrderNumberOperations.SplitShortOptions(gearboxAdapterData.GeneralData.ShortOptions));

            OrderNumberOperations gearBoxOrder = new(gearBox.GeneralData.OrderNumber,
                OrderNumberOperations.SplitShortOptions(gearBox.GeneralData.ShortOptions));

            OrderNumberOperations orderMotor = new(motor.OrderNumberAndShortOptionsMerged.OrderNumber,
                OrderNumberOperations.SplitShortOptions(motor.OrderNumberAndShortOptionsMerged.ShortOptions));

            ManufacturerInfo manufacturerInfoMotor = AxisDataForMotors.GetMotorSeriesManufacturerInfo(motor.BasicData.SeriesId);
            // The gearbox SeriesId is cast to int for the lookup; both lookups run before the
            // merge, even if the merge then fails.
            ManufacturerInfo manufacturerInfoGearbox = AxisDataForMotors.GetGearboxSeriesManufacturerInfo((int)gearBox.GeneralData.SeriesId);

            // Whether the adapter merges into the gearbox order decides the result; the motor
            // order is never merged here.
            if (gearBoxOrder.Merge(orderAdapter))
            {
                // Despite its name, this string holds the adapter's order number with short
                // options and becomes the fourth id part.
                string gearBoxOrderAndShortOptionsAsString = new OrderNumberOperations(gearboxAdapterData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearboxAdapterData.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();
                
                // Built from a fresh wrapper of the gearbox data, independent of the gearBoxOrder
                // instance used for the merge.
                string gearBoxOrderNoAndShortOptionsAsString = new OrderNumberOperations(gearBox.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearBox.GeneralData.ShortOptions)).GetOrderNumberWithShortOptionsAsString();

                // Short options come from gearBoxOrder after the merge, while the gearbox and
                // adapter order numbers are passed as they are; rated power and speed are read
                // through .Value.
                AlternativeAdapterGearedMotor alternative = new AlternativeAdapterGearedMotor(
                    new MotorProductDataId(motor.DataId.MotorBaseTypeId, motor.DataId.MotorConnection, gearBoxOrderNoAndShortOptionsAsString, gearBoxOrderAndShortOptionsAsString),
                    orderMotor.GetOrderNumberWithShortOptionsAsString(), motor.OrderNumberAndShortOptionsMerged.OrderNumber, motor.OrderNumberAndShortOptionsMerged.ShortOptions, motor.BasicData.SeriesName,
                    gearBox.GeneralData.OrderNumber, gearboxAdapterData.GeneralData.OrderNumber, gearBoxOrder.GetShortOptionsAsString(), motor.OperationalData.Connection, motor.OperationalData.RatedPower.Value, motor.OperationalData.RatedSpeed.Value,
                    manufacturerInfoMotor, manufacturerInfoGearbox);

                return alternative;
            }
            // Reached when the adapter order cannot be merged into the gearbox order.
            return null;

        }
        #endregion
    }

}
