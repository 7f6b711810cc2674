/*
 * Builds the product choices for a portfolio selection: motor, frequency converter and, when
 * enabled, gearbox options, plus the motor/converter and motor/gearbox pairings between them.
 * Provide loads the series that fit the query values and the full pairing tables from the database
 * adapter. It then drops pairings that point at a series not in the loaded sets. When gearboxes
 * are enabled, it also reconciles the two pairing lists through the combination matcher. The
 * surviving id pairings are turned into pairings with descriptions, and the options are built only
 * from series that still take part in some pairing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation
{
    /// <summary>
    /// Provides product options for the options in the options view.
    /// </summary>
    public sealed class PortfolioProductsProvider : IPortfolioProductsProvider
    {
        /// <summary>
        /// Sole source of series data and pairing tables; every query in this class goes through
        /// it.
        /// </summary>
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolioSelection;

        /// <summary>
        /// Stores the adapter as given, with no null check, so a null adapter fails only when
        /// Provide first uses it.
        /// </summary>
        public PortfolioProductsProvider(IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection)
        {
            _dbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
        }

        /// <summary>
        /// Each option list depends on the pairings, so the steps must run in this order: load
        /// series, filter pairings, optionally match, add descriptions, then build options.
        /// </summary>
        public PortfolioProducts Provide(MotorQueryValues motorQueryValues, FrequencyConverterQueryValues freqConvQueryValues, CancellationToken cancelToken)
        {
            ArgumentNullException.ThrowIfNull(motorQueryValues);
            ArgumentNullException.ThrowIfNull(freqConvQueryValues);

            var motorSeries = _dbAdapterForPortfolioSelection.GetMotorSeriesForPortfolioSelection(motorQueryValues);

            var freqConvSeries = _dbAdapterForPortfolioSelection.GetFreqConvSeriesByCUPMCombination(freqConvQueryValues);

            // Full pairing table, not narrowed by the query; the next call reduces it to pairings
            // whose motor and converter series were both returned above.
            var availableMotorFreqConvCombinations = _dbAdapterForPortfolioSelection.GetMotorSeriesAndFreqConvSeriesCombination();
            // Cancellation is checked once after the three database reads, and again per item in
            // the loops below, but not during the later option-building steps.
            cancelToken.ThrowIfCancellationRequested();
            availableMotorFreqConvCombinations = DropMotorFreqConvCombinationsWithNotAvailableSeries(motorSeries, freqConvSeries, availableMotorFreqConvCombinations, cancelToken);

            // Empty defaults mean that with gearboxes disabled the gearbox options and
            // motor/gearbox pairings come out as empty lists, and the motor/converter pairings
            // skip the matcher.
            IList<IPortSelGearboxSeries> gbSeries = new List<IPortSelGearboxSeries>();
            IList<MotorGearboxSeriesIdCombination> availableMotorGbCombinations = new List<MotorGearboxSeriesIdCombination>();

            if (motorQueryValues.GearboxPortfolio.IsEnabled)
            {
                gbSeries = _dbAdapterForPortfolioSelection.GetGearboxSeries(motorQueryValues.GearboxPortfolio.GearboxCategory,
                   motorQueryValues.GearboxPortfolio.GearboxOutputDirection,
                   motorQueryValues.GearboxPortfolio.GearboxPlanetaryCategory,
                   motorQueryValues.ExplosionProtectionGasPortfolio,
                   motorQueryValues.ExplosionProtectionDustPortfolio);

                availableMotorGbCombinations = _dbAdapterForPortfolioSelection.GetMotorSeriesAndGearboxSeriesCombination();
                // Same filtering as for converters: a motor/gearbox pairing survives only if both
                // its motor and gearbox series are in the loaded sets.
                availableMotorGbCombinations = DropMotorGbCombinationsWithNotAvailableSeries(motorSeries, gbSeries, availableMotorGbCombinations, cancelToken);

                // Both filtered pairing lists go into the matcher together, and both are replaced
                // by its results, so motor/converter pairings can shrink here too.
                MotorFreqConvGearboxCombinationMatcher combinationMatcher = new MotorFreqConvGearboxCombinationMatcher(availableMotorFreqConvCombinations, availableMotorGbCombinations);
                availableMotorFreqConvCombinations = combinationMatcher.GetMatchedMotorFreqConvCombinations();
                availableMotorGbCombinations = combinationMatcher.GetMatchedMotorGearboxCombinations();
            }

            // Id pairings become pairings with names; any id not found in the loaded series is
            // skipped again here.
            var availableMotorFreqConvCombinationsInclDescr = CreateMotorFreqConvCombinationsInclDescr(availableMotorFreqConvCombinations, motorSeries, freqConvSeries, cancelToken);
            var availableMotorGearboxCombinationsInclDescr = CreateMotorGearboxCombinationsInclDescr(availableMotorGbCombinations, motorSeries, gbSeries, cancelToken);

            var allGbOptions = CreateGearboxOptions(gbSeries, availableMotorGearboxCombinationsInclDescr);
            // A motor series becomes an option only if it occurs in a surviving motor/converter
            // pairing. Series sharing a description are merged into one option.
            var allMotorOptions = motorSeries.Where(ms => availableMotorFreqConvCombinationsInclDescr.Any(combination => combination.MotorSeriesId == ms.SeriesID)).GroupBy(ms => ms.SeriesDescription).Select(CreateOptions).ToList();
            // Converter properties are fetched only for converter ids in surviving pairings, then
            // merged by SeriesName, not by description.
            var allFreqConvOptions = GetFreqConvProperties(freqConvQueryValues, availableMotorFreqConvCombinationsInclDescr).GroupBy(ms => ms.SeriesName).Select(CreateOptions).ToList();

            return new PortfolioProducts
            {
                GearboxOptions = allGbOptions,
                MotorOptions = allMotorOptions,
                FreqConvOptions = allFreqConvOptions,
                MotorFreqConvCombinations = availableMotorFreqConvCombinationsInclDescr,
                MotorGearboxCombinations = availableMotorGearboxCombinationsInclDescr
            };
        }

        /// <summary>
        /// Builds gearbox options from gearbox series that appear in at least one surviving
        /// motor/gearbox pairing.
        /// </summary>
        private static List<PossibleOption> CreateGearboxOptions(IList<IPortSelGearboxSeries> gearboxSeries, IEnumerable<MotorGearboxSeriesCombination> MotorGearboxCombinations)
        {
            IEnumerable<IPortSelGearboxSeries> availableGearboxSeriesDescriptions = gearboxSeries.Where(gb => MotorGearboxCombinations.Any(combination => combination.GearboxSeriesId == gb.SeriesId));

            //In case of planetary gearboxes the suitable gearboxes need to be selected with respect to the planetary product order
            //because there are planetary gearboxes of same type but with different specification (e.g. SIEMAT ...)"
            if (gearboxSeries.Any(item => string.Compare(item.Type, "Planetary") == 0))
            {
                // OrderBy is stable and GroupBy keeps element order, so CreateOptions'
                // group.First() then takes the series with the lowest PlanetaryProductOrder. Nulls
                // sort before any value.
                availableGearboxSeriesDescriptions = availableGearboxSeriesDescriptions.OrderBy(gb => gb.PlanetaryProductOrder);
            }

            // GroupBy is deferred, so the filter and ordering above run only here, when ToList
            // enumerates.
            return availableGearboxSeriesDescriptions.GroupBy(gb => gb.SeriesDescription).Select(CreateOptions).ToList();
        }

        /// <summary>
        /// Looks up display properties for the converter series that remain in the final
        /// motor/converter pairings.
        /// </summary>
        private IList<FrequencyConverterProperties> GetFreqConvProperties(FrequencyConverterQueryValues freqConvQueryValues, IEnumerable<MotorFreqConvSeriesCombination> availableMotorFreqConvCombinationsInclDescr)
        {
            // Distinct collapses the repeats that arise because one converter series may pair with
            // several motor series; for example, ids 7, 7, 9 become 7, 9.
            var matchedFreqConvSeriesIds = availableMotorFreqConvCombinationsInclDescr.Select(c => c.FreqConvSeriesId).Distinct().ToList();

            IList<FrequencyConverterProperties> allFreqConvProperties;
            // A single-axis drive queries by lowest supply voltage only; every other drive type
            // also passes the line module.
            if (freqConvQueryValues.AxisDriveType.IsSingleAxis())
            {
                allFreqConvProperties = _dbAdapterForPortfolioSelection.GetFreqConvSeriesInformations(matchedFreqConvSeriesIds, freqConvQueryValues.LowestSupplyVoltage);
            }
            else
            {
                allFreqConvProperties = _dbAdapterForPortfolioSelection.GetFreqConvSeriesInformations(matchedFreqConvSeriesIds, freqConvQueryValues.LineModule, freqConvQueryValues.LowestSupplyVoltage);
            }

            return allFreqConvProperties;
        }

        /// <summary>
        /// Pairs each id pairing with the motor and converter series it refers to, copying their
        /// descriptions and ids. A pairing with either series missing is dropped silently.
        /// </summary>
        private static List<MotorFreqConvSeriesCombination> CreateMotorFreqConvCombinationsInclDescr(ICollection<MotorFreqConvSeriesIdCombination> availableCombMotorFreqConv, IEnumerable<IPortSelMotorSeries> motorSeries, IEnumerable<IPortSelFreqConvSeries> freqConvSeries, CancellationToken cancelToken)
        {
            // Capacity is sized to the input count as an upper bound, since lookups can only
            // remove entries.
            var combinations = new List<MotorFreqConvSeriesCombination>(availableCombMotorFreqConv.Count);

            foreach (var idCombination in availableCombMotorFreqConv)
            {
                cancelToken.ThrowIfCancellationRequested();
                // FirstOrDefault scans the sequence for every pairing, so cost grows with pairings
                // times series. If ids repeat, the first match wins.
                var motor = motorSeries.FirstOrDefault(m => m.SeriesID == idCombination.MotorSeriesId);
                var freqConv = freqConvSeries.FirstOrDefault(fc => fc.SeriesID == idCombination.FreqConvSeriesId);
                if (motor != null && freqConv != null)
                {
                    combinations.Add(new MotorFreqConvSeriesCombination(
                       motorSeriesName: motor.SeriesDescription,
                       motorSeriesId: motor.SeriesID,
                       freqConvSeriesName: freqConv.SeriesDescription,
                       freqConvSeriesId: freqConv.SeriesID
                  ));
                }
            }

            return combinations;
        }

        /// <summary>
        /// Gearbox counterpart of the motor/converter method above. Note the gearbox id property is
        /// SeriesId while the motor one is SeriesID.
        /// </summary>
        private static List<MotorGearboxSeriesCombination> CreateMotorGearboxCombinationsInclDescr(ICollection<MotorGearboxSeriesIdCombination> availableCombMotorGearbox, IEnumerable<IPortSelMotorSeries> motorSeries, IEnumerable<IPortSelGearboxSeries> gbSeries, CancellationToken cancelToken)
        {
            var combinations = new List<MotorGearboxSeriesCombination>(availableCombMotorGearbox.Count);

            foreach (var idCombination in availableCombMotorGearbox)
            {
                cancelToken.ThrowIfCancellationRequested();
                var motor = motorSeries.FirstOrDefault(m => m.SeriesID == idCombination.MotorSeriesId);
                var gearbox = gbSeries.FirstOrDefault(gb => gb.SeriesId == idCombination.GearboxSeriesId);
                if (motor != null && gearbox != null)
                {
                    combinations.Add(new MotorGearboxSeriesCombination(
                        motorSeriesName: motor.SeriesDescription,
                        motorSeriesId: motor.SeriesID,
                        gbSeriesName: gearbox.SeriesDescription,
                        gbSeriesId: gearbox.SeriesId
                    ));
                }
            }


            return combinations;
        }

        /// <summary>
        /// Returns a new list holding only pairings whose motor and converter ids both occur in the
        /// given series. Order and duplicate pairings are kept.
        /// </summary>
        private static List<MotorFreqConvSeriesIdCombination> DropMotorFreqConvCombinationsWithNotAvailableSeries(IEnumerable<IPortSelMotorSeries> portSelMotorSeries, IEnumerable<IPortSelFreqConvSeries> portSelFreqConvSeries, IList<MotorFreqConvSeriesIdCombination> availableMotorFreqConvCombinations, CancellationToken cancelToken)
        {
            var validCombinations = new List<MotorFreqConvSeriesIdCombination>();

            foreach (var combination in availableMotorFreqConvCombinations)
            {
                cancelToken.ThrowIfCancellationRequested();
                var motor = portSelMotorSeries.FirstOrDefault(m => m.SeriesID == combination.MotorSeriesId);
                var freqConv = portSelFreqConvSeries.FirstOrDefault(fc => fc.SeriesID == combination.FreqConvSeriesId);
                if (motor != null && freqConv != null)
                {
                    // The new pairing is rebuilt from the found series' ids, which equal the
                    // pairing's own ids because the lookup matched on them.
                    validCombinations.Add(new MotorFreqConvSeriesIdCombination(
                        motorSeriesId: motor.SeriesID,
                        freqConvSeriesId: freqConv.SeriesID
                   ));
                }
            }

            return validCombinations;
        }

        /// <summary>
        /// Gearbox version of the filter above, with the same rules on order and duplicates.
        /// </summary>
        private static List<MotorGearboxSeriesIdCombination> DropMotorGbCombinationsWithNotAvailableSeries(IEnumerable<IPortSelMotorSeries> portSelMotorSeries, IEnumerable<IPortSelGearboxSeries> portSelGearboxSeries, IEnumerable<MotorGearboxSeriesIdCombination> availableMotorGearboxCombinations, CancellationToken cancelToken)
        {
            var validCombinations = new List<MotorGearboxSeriesIdCombination>();

            foreach (var combination in availableMotorGearboxCombinations)
            {
                cancelToken.ThrowIfCancellationRequested();
                var motor = portSelMotorSeries.FirstOrDefault(m => m.SeriesID == combination.MotorSeriesId);
                var gearbox = portSelGearboxSeries.FirstOrDefault(gb => gb.SeriesId == combination.GearboxSeriesId);
                if (motor != null && gearbox != null)
                {
                    validCombinations.Add(new MotorGearboxSeriesIdCombination(
                        motorSeriesId: motor.SeriesID,
                        gearboxSeriesId: gearbox.SeriesId
                    ));
                }
            }

            return validCombinations;
        }

        /// <summary>
        /// Merges motor series that share a description into one option. The power range spans the
        /// whole group: for minimums 1 and 3 and maximums 5 and 10, the range is 1 to 10.
        /// Certificates, supply system, manufacturer and the IsSiemens flag come from the group's
        /// first series, and the product order is the group's lowest.
        /// </summary>
        private static PossibleOption CreateOptions(IGrouping<string, IPortSelMotorSeries> group)
        {
            var seriesDescription = group.Key;
            var seriesIds = group.Select(psms => psms.SeriesID).ToArray();
            var maxRatedPower = group.Max(ms => ms.RatedPowerMax);
            return new PossibleOption(
                  name: seriesDescription,
                  seriesIds: seriesIds,
                  minRange: group.Min(ms => ms.RatedPowerMin),
                  maxRange: maxRatedPower,
                  certificates: group.First().Certificates,
                  standardSupplySystem: group.First().StandardSupplySystem,
                  isChecked: false,
                  productOrder: group.Min(x => x.ProductOrder),
                  isSiemens: group.First().IsSiemens,
                  manufacturerName: group.First().ManufacturerName
                  );
        }

        /// <summary>
        /// Gearbox option built from the group's output torque range. Product order comes from the
        /// first series' PlanetaryProductOrder, which after the ordering in CreateGearboxOptions is
        /// the lowest, and 0 when that value is null.
        /// </summary>
        private static PossibleOption CreateOptions(IGrouping<string, IPortSelGearboxSeries> group)
        {
            var seriesDescription = group.Key;
            var seriesIds = group.Select(gb => gb.SeriesId).ToArray();
            var maxOutputTorque = group.Max(ms => ms.OutputTorqueMax);
            return new PossibleOption(
                  name: seriesDescription,
                  seriesIds: seriesIds,
                  minRange: group.Min(ms => ms.OutputTorqueMin),
                  maxRange: maxOutputTorque,
                  certificates: string.Empty,
                  standardSupplySystem: string.Empty,
                  isChecked: false,
                  productOrder: group.First().PlanetaryProductOrder ?? 0,
                  isSiemens: group.First().IsSiemens,
                  manufacturerName: group.First().ManufacturerName
                  );
        }

        /// <summary>
        /// Converter option built from the group's rated power range and lowest product order.
        /// Certificates come from the first entry, while IsSiemens and the manufacturer name are
        /// fixed values rather than read from the data.
        /// </summary>
        private static PossibleOption CreateOptions(IGrouping<string, FrequencyConverterProperties> group)
        {
            var seriesDescription = group.Key;
            var seriesIds = group.Select(gb => gb.SeriesId).ToArray();
            var maxRatedPower = group.Max(ms => ms.RatedPowerMax);
            return new PossibleOption(
                  name: seriesDescription,
                  seriesIds: seriesIds,
                  minRange: group.Min(ms => ms.RatedPowerMin),
                  maxRange: maxRatedPower,
                  certificates: group.First().Certificates,
                  string.Empty,
                  isChecked: false,
                  productOrder: group.Min(ms => ms.ProductOrder),
                  isSiemens: true,
                  manufacturerName: string.Empty
                  );
        }
    }
}
