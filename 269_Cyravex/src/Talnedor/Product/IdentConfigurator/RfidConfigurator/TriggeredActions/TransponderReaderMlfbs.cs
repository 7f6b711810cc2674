/*
 * Narrows the full list of transponder/reader pairs from ServiceWrapper to those that fit the
 * user's current selections, then offers the remaining reader and transponder MLFB values as the
 * choices of two options. Execute chains eight filters; each one reads its option from the model
 * when it is called, and it either returns its input unchanged or adds a Where predicate that
 * queries ServiceWrapper per pair. The result is the intersection of all active criteria, so the
 * filter order changes only how many property lookups run, not which pairs survive. Triggers
 * returns the eight option names this action is tied to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class TransponderReaderMlfbs : IdentTriggeredActionBase
    {
        /// <summary>
        /// Bounds of the size buckets, in the same unit as the "Depth" and "Width" properties:
        /// 0.020 separates the two smaller buckets and 0.050 separates the two larger ones.
        /// </summary>
        private const double TransponderMinSize = 0.020;

        private const double TransponderMaxSize = 0.050;

        public TransponderReaderMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReadDistance";
                yield return "TransponderMemory";
                yield return "TransponderSize";
                yield return "TransponderTemperature";
                yield return "MultitagMode";
                yield return "ExplosionZone";
                yield return "ReaderExplosionZone";
                yield return "System";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Each filter below only wraps a lazy Where around the previous sequence. No property
            // lookups run until the final ToList.
            var tuples = ServiceWrapper.GetTransponderReaderTuples();
            var tuplesFilteredByReadDistance = FilterByReadDistance(model, tuples);
            var tuplesFilteredByMemory = FilterByMemory(model, tuplesFilteredByReadDistance);
            var tuplesFilteredByTemperature = FilterByTemperature(model, tuplesFilteredByMemory);
            var tuplesFilteredBySize = FilterBySize(model, tuplesFilteredByTemperature);
            var tuplesFilteredByMultitag = FilterByMultitag(model, tuplesFilteredBySize);
            var tuplesFilteredByTranspoderExZone = FilterByTranspoderExZone(model, tuplesFilteredByMultitag);
            var tuplesFilteredByReaderExZone = FilterByReaderExZone(model, tuplesFilteredByTranspoderExZone);
            // ToList materialises the chain once. Without it, the two Select projections below
            // would each re-run every filter predicate and its service calls.
            var tuplesFilteredBySystem = FilterBySystem(model, tuplesFilteredByReaderExZone).ToList();

            // Reader and transponder values are de-duplicated independently. One reader paired
            // with several transponders appears once in the reader list.
            var readerMlfbs = tuplesFilteredBySystem.Select(t => t.ReaderMlfb).Distinct().OrderBy(mlfb => mlfb);
            var transponderMlfbs  = tuplesFilteredBySystem.Select(t => t.TransponderMlfb).Distinct().OrderBy(mlfb => mlfb);
            var readerAndTransponderPage = UserSelectionStructureHelper.GetPage(model, "TransponderAndReaderPage");
            // The page is shown only when at least one pair survived. Any() on each projection
            // also forces its Distinct/OrderBy pipeline.
            readerAndTransponderPage.Visible = readerMlfbs.Any() && transponderMlfbs.Any();
            var readerOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // OrderByCatalog reorders the alphabetically sorted values by the "RfidSystems"
            // catalog before they become the option's available values.
            this.SetAvailableValuesAndTrySelectValue(readerOption, ServiceWrapper.OrderByCatalog(readerMlfbs, "RfidSystems"));
            var transponderOption = RfidStructureHelper.GetTransponderMlfbOption(model);
            this.SetAvailableValuesAndTrySelectValue(transponderOption, ServiceWrapper.OrderByCatalog(transponderMlfbs, "RfidSystems"));
        }

        private IEnumerable<TransponderReaderTuple> FilterByTranspoderExZone(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var transponderExZone = RfidStructureHelper.GetTransponderExZoneOption(model);

            // Only an explicit true restricts the pairs. False or an unset option leaves all
            // transponders, whether Ex-rated or not.
            if (transponderExZone.ValueIsEqualTo(true))
            {
                return tuples.Where(t => ServiceWrapper.GetBoolPropertyValue(t.TransponderMlfb, "ExZone"));
            }

            return tuples;
        }

        private IEnumerable<TransponderReaderTuple> FilterByReaderExZone(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var readerExZone = RfidStructureHelper.GetReaderExZoneOption(model);

            if (readerExZone.ValueIsEqualTo(true))
            {
                return tuples.Where(t => ServiceWrapper.GetBoolPropertyValue(t.ReaderMlfb, "ExZone"));
            }

            return tuples;
        }

        /// <summary>
        /// A chosen memory value acts as a minimum: a selection of 64 keeps transponders reporting
        /// 64 or more in "TransponderMemory".
        /// </summary>
        private IEnumerable<TransponderReaderTuple> FilterByMemory(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var memoryOption = RfidStructureHelper.GetTransponderMemoryOption(model);

            if (!memoryOption.HasValue)
            {
                return tuples;
            }

            return tuples.Where(t => ServiceWrapper.GetIntPropertyValue(t.TransponderMlfb, "TransponderMemory") >= memoryOption.Value);
        }

        private IEnumerable<TransponderReaderTuple> FilterByMultitag(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var multitagModeOption = RfidStructureHelper.GetMultitagModeOption(model);
            // The group name is looked up on every call, even when the option is off and the name
            // goes unused.
            var groupName = DatabaseMappings.SystemToArticleGroupMapping["RfidConfigurator.PropertiesPage.System.RF600"];

            // Multitag only narrows when its option is both visible and true. A hidden option
            // still holding true is ignored, and the pairs are then limited to readers in the
            // RF600 article group.
            if (multitagModeOption.Visible && multitagModeOption.ValueIsEqualTo(true))
            {
                return tuples.Where(t => ServiceWrapper.IsMemberOfArticleGroup(t.ReaderMlfb, groupName));
            }

            return tuples;
        }

        private static IEnumerable<TransponderReaderTuple> FilterByReadDistance(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var readDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);

            if (!readDistanceOption.HasValue)
            {
                return tuples;
            }

            // Keeps pairs whose MaxReadDistance reaches at least the requested distance. An unset
            // option keeps every pair.
            return tuples.Where(t => t.MaxReadDistance >= readDistanceOption.Value);
        }

        private IEnumerable<TransponderReaderTuple> FilterBySize(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var sizeOption = RfidStructureHelper.GetTransponderSizeOption(model);

            // Each bucket maps to a bound pair: the smallest bucket has an upper bound only, the
            // middle one has both bounds, and the largest has a lower bound only. Any other value,
            // or no value, leaves the pairs unfiltered.
            if (sizeOption.ValueIsEqualTo("RfidConfigurator.PropertiesPage.TransponderSize.UpTo20X20"))
            {
                return tuples.Where(tuple => HasTransponderSize(tuple, null, TransponderMinSize));
            }

            if (sizeOption.ValueIsEqualTo("RfidConfigurator.PropertiesPage.TransponderSize.UpTo50X50"))
            {
                return tuples.Where(tuple => HasTransponderSize(tuple, TransponderMinSize, TransponderMaxSize));
            }

            if (sizeOption.ValueIsEqualTo("RfidConfigurator.PropertiesPage.TransponderSize.MoreThan50X50"))
            {
                return tuples.Where(tuple => HasTransponderSize(tuple, TransponderMaxSize, null));
            }

            return tuples;
        }

        private IEnumerable<TransponderReaderTuple> FilterBySystem(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var systemOption = RfidStructureHelper.GetSystemOption(model);

            if (!systemOption.HasValue)
            {
                return tuples;
            }

            // The selected system value is translated into the article group its reader must
            // belong to.
            var groupName = DatabaseMappings.SystemToArticleGroupMapping[systemOption.Value];

            return tuples.Where(t => ServiceWrapper.IsMemberOfArticleGroup(t.ReaderMlfb, groupName));
        }

        private IEnumerable<TransponderReaderTuple> FilterByTemperature(IGraph model, IEnumerable<TransponderReaderTuple> tuples)
        {
            var temperatureOption = RfidStructureHelper.GetTransponderTemperatureOption(model);

            // Only the "MoreThan100" choice narrows the pairs, and it requires a "TemperatureMax"
            // strictly above 100, so a value of exactly 100 is excluded.
            if (temperatureOption.ValueIsEqualTo("RfidConfigurator.PropertiesPage.TransponderTemperature.MoreThan100"))
            {
                return tuples.Where(t => ServiceWrapper.GetIntPropertyValue(t.TransponderMlfb, "TemperatureMax") > 100);
            }

            return tuples;
        }

        /// <summary>
        /// Checks the transponder's depth and width against optional bounds. The callers in
        /// FilterBySize always pass at least one bound, so the exception guards only against other
        /// uses.
        /// </summary>
        private bool HasTransponderSize(TransponderReaderTuple transponderReader, double? minSize, double? maxSize)
        {
            if (!minSize.HasValue && !maxSize.HasValue)
            {
                throw new ArgumentException("minSize and maxSize are not set.");
            }

            var depth = ServiceWrapper.GetDoublePropertyValue(transponderReader.TransponderMlfb, "Depth");
            var width = ServiceWrapper.GetDoublePropertyValue(transponderReader.TransponderMlfb, "Width");

            // A transponder whose depth and width are both zero, for example because no dimensions
            // are recorded, never matches any size bucket.
            if (Math.Abs(depth) < double.Epsilon && Math.Abs(width) < double.Epsilon)
            {
                return false;
            }

            // Trace for the middle bucket with bounds 0.020 and 0.050: depth 0.030 and width 0.040
            // pass both checks, while width 0.060 is rejected by the upper-bound check below.
            if (minSize.HasValue)
            {
                var minSizeValue = minSize.Value;

                if (depth < minSizeValue || width <= minSizeValue)
                {
                    return false;
                }
            }

            if (maxSize.HasValue)
            {
                var maxSizeValue = maxSize.Value;

                if (depth > maxSizeValue || width > maxSizeValue)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
