/*
 * Builds the ordered set of list updaters that keep the gearbox, motor and frequency converter
 * series lists consistent with one another, depending on which series the user filters by. Because
 * the method is an iterator, no updater is constructed and no exception is thrown until the caller
 * enumerates the result. Some updaters receive another updater as their last constructor argument,
 * so one returned updater can drive a second one. An unknown filter type ends enumeration with an
 * InvalidOperationException.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public class ListUpdaterFactory : IListUpdaterFactory
    {
        public IEnumerable<IListUpdater> Create(SeriesFilterType seriesFilterType,
            IReadOnlyList<PossibleOption> gearboxSeriesInformations,
            IReadOnlyList<PossibleOption> motorSeriesInformations,
            IReadOnlyList<PossibleOption> freqConverterSeriesInformations,
            IReadOnlyList<MotorFreqConvSeriesCombination> combinationsMotorFreqConv,
            IReadOnlyList<MotorGearboxSeriesCombination> combinationsMotorGearbox)
        {
            if (seriesFilterType == SeriesFilterType.FilterByGearboxSeries)
            {
                // This updater is handed to the motor updater instead of being yielded, so the
                // caller receives exactly one updater in this case.
                var freqConvListUpdater =
                    new UpdateFrequencyConvertersBasedOnMotorList(
                        motorSeriesInformations, freqConverterSeriesInformations, combinationsMotorFreqConv);

                yield return new UpdateMotorsBasedOnGearboxList(
                    gearboxSeriesInformations, motorSeriesInformations, combinationsMotorGearbox, freqConvListUpdater);
            }
            else if (seriesFilterType == SeriesFilterType.FilterByMotorSeries)
            {
                var freqConvListUpdater = new UpdateFrequencyConvertersBasedOnMotorList(
                    motorSeriesInformations, freqConverterSeriesInformations, combinationsMotorFreqConv);

                // The two updaters here are independent and are yielded in order: the gearbox list
                // first, then the frequency converter list.
                yield return new UpdateGearboxesBasedOnMotorList(
                    gearboxSeriesInformations, motorSeriesInformations, combinationsMotorGearbox);

                yield return freqConvListUpdater;
            }
            else if (seriesFilterType == SeriesFilterType.FilterByFreqConvSeries)
            {
                // Chained into the motor updater, so again exactly one updater is returned for
                // this filter type.
                UpdateGearboxesBasedOnMotorList updateGearboxesBasedOnMotor = new UpdateGearboxesBasedOnMotorList(gearboxSeriesInformations, motorSeriesInformations, combinationsMotorGearbox);

                yield return new UpdateMotorsBasedOnFreqencyConverterList(motorSeriesInformations, freqConverterSeriesInformations, combinationsMotorFreqConv, updateGearboxesBasedOnMotor);
            }
            else
            {
                throw new System.InvalidOperationException($"{seriesFilterType} has extra field.");
            }
        }
    }
}
