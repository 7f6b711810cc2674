/*
 * Builds and keeps one axis's gearbox, motor and frequency-converter series option lists, together
 * with its motor/frequency-converter and motor/gearbox combination lists, and saves the user's
 * checked selections back to the axis. Initialize registers with the change observer and runs
 * UpdateSeriesLists. That rebuild either reuses the stored option lists when they still match the
 * graph base lists, or takes the combinations service result, merged with those base lists unless
 * they are all defaults. Notify reruns the rebuild for notification 20111 and forwards 20102 as
 * GearPortfolioChanged. User edits go through SaveUserSelectedPossibleSolutions, which updates
 * checked flags, runs the list updaters and writes all five lists into the axis selection data.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using System;
using System.Collections.Generic;
using System.Linq;
using static Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools.Extensions;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class PossibleSolutionsController : IPossibleSolutionsController, IChangeNotifiable
    {
        private readonly IAxis _axis;
        private readonly IPortfolioSettings _portfolioSettings;
        private readonly ICombinationsServiceCaller _combinationsServiceCaller;
        private readonly IListUpdaterFactory _possibleOptionsUpdaterFactory;
        private readonly IChangeObserver _changeObserver;

        /// <summary>
        /// Notification ids this controller registers for on its axis; Notify checks each of them
        /// separately.
        /// </summary>
        private readonly HashSet<int> _portfolioNotifications = new HashSet<int>
        {
            20102, 20111
        };

        /// <summary>
        /// Portfolio settings are fetched once here and reused by the rebuild and by
        /// GearboxForPortfolio; all list properties stay unset until Initialize runs.
        /// </summary>
        public PossibleSolutionsController(IAxis axis, ICombinationsServiceCaller combinationsServiceCaller,
            IListUpdaterFactory possibleOptionsUpdaterFactory, IChangeObserver changeObserver)
        {
            _axis = axis;
            _portfolioSettings = axis.GetPortfolioSettings();
            _combinationsServiceCaller = combinationsServiceCaller;
            _possibleOptionsUpdaterFactory = possibleOptionsUpdaterFactory;
            _changeObserver = changeObserver;
        }

        public event EventHandler PossibleSolutionsChanged;
        public event EventHandler? GearPortfolioChanged;

        public IReadOnlyList<MotorFreqConvSeriesCombination> CombinationsMotorFreqConv { get; private set; }
        public IReadOnlyList<MotorGearboxSeriesCombination> CombinationsMotorGearbox { get; private set; }

        public IReadOnlyList<PossibleOption> GearboxSeriesInformations { get; private set; }
        public IReadOnlyList<PossibleOption> MotorSeriesInformations { get; private set; }
        public IReadOnlyList<PossibleOption> FreqConverterSeriesInformations { get; private set; }

        public bool IsMultiAxis { get; private set; }

        public bool IsMotionControlSeriesVisible { get; private set; }

        /// <summary>
        /// Reads through to the portfolio settings on every access, so it returns the current value
        /// without waiting for a notification.
        /// </summary>
        public GearboxPortfolio GearboxForPortfolio
        {
            get => _portfolioSettings.GetGearBoxForPortfolio();
        }

        /// <summary>
        /// Registers before the first rebuild, so the lists are filled and PossibleSolutionsChanged
        /// has been raised when this returns; the Save and SetAll methods depend on these lists
        /// being set.
        /// </summary>
        public void Initialize()
        {
            _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
            UpdateSeriesLists(null, null);
        }

        public void Deinitialize()
        {
            _changeObserver.UnRegister(this, _axis.Id);
        }

        /// <summary>
        /// Both checks run against the same batch, so when both ids arrive together the lists are
        /// rebuilt before GearPortfolioChanged is raised; any other ids are ignored.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            if (notifications.Any(x => x.GetNotificationIds().Contains(20111)))
            {
                UpdateSeriesLists(this, EventArgs.Empty);
            }

            if (notifications.Any(x =>
                    x.GetNotificationIds().Contains(20102)))
            {
                GearPortfolioChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Order matters: the checked flag of modifiedItem is copied into the controller's own list
        /// first, so the updaters created next see the new state; then all five lists are written
        /// into the axis selection data and stored. A null modifiedItem, as passed by the SetAll
        /// methods, skips the copy and reaches each updater as null.
        /// </summary>
        public void SaveUserSelectedPossibleSolutions(SeriesFilterType seriesFilterType,
            PossibleOption? modifiedItem = null)
        {
            UpdateSelectedOption(seriesFilterType, modifiedItem);

            _possibleOptionsUpdaterFactory.Create(
                    seriesFilterType,
                    GearboxSeriesInformations,
                    MotorSeriesInformations,
                    FreqConverterSeriesInformations,
                    CombinationsMotorFreqConv,
                    CombinationsMotorGearbox)
                .ForEach(updater => updater.UpdateList(modifiedItem));

            var portfolioSelectionData = _axis.GetPortfolioSelectionData();
            portfolioSelectionData.GearboxSeries = GearboxSeriesInformations;
            portfolioSelectionData.MotorSeries = MotorSeriesInformations;
            portfolioSelectionData.FrequencyConverterSeries = FreqConverterSeriesInformations;
            portfolioSelectionData.MotorFreqConverterCombinations = CombinationsMotorFreqConv;
            portfolioSelectionData.MotorGearboxCombinations = CombinationsMotorGearbox;

            // The stored selection data carries the current list instances; the remaining
            // arguments are passed as null and two empty collections.
            _axis.GetPortfolioSettings().SetSelectionData(portfolioSelectionData, null, [], []);
        }

        /// <summary>
        /// Returns before checking the filter type when modifiedItem is null, so only a non-null
        /// item with a type other than the three series filters throws.
        /// </summary>
        private void UpdateSelectedOption(SeriesFilterType seriesFilterType, PossibleOption? modifiedItem)
        {
            if (modifiedItem == null) return;

            if (seriesFilterType == SeriesFilterType.FilterByGearboxSeries)
            {
                UpdateIsChecked(GearboxSeriesInformations, modifiedItem);
            }
            else if (seriesFilterType == SeriesFilterType.FilterByMotorSeries)
            {
                UpdateIsChecked(MotorSeriesInformations, modifiedItem);
            }
            else if (seriesFilterType == SeriesFilterType.FilterByFreqConvSeries)
            {
                UpdateIsChecked(FreqConverterSeriesInformations, modifiedItem);
            }
            else
            {
                throw new InvalidOperationException($"{seriesFilterType} is invalid.");
            }
        }

        /// <summary>
        /// Sets every gearbox option's flag in place, then saves with no modified item so no
        /// single-name copy is made; the motor and frequency-converter variants below follow the
        /// same pattern.
        /// </summary>
        public void SetAllGearboxSeriesInformation(bool isSelected)
        {
            GearboxSeriesInformations.ForEach(option => option.IsChecked = isSelected);
            SaveUserSelectedPossibleSolutions(SeriesFilterType.FilterByGearboxSeries);
        }

        public void SetAllMotorSeriesInformation(bool isSelected)
        {
            MotorSeriesInformations.ForEach(option => option.IsChecked = isSelected);
            SaveUserSelectedPossibleSolutions(SeriesFilterType.FilterByMotorSeries);
        }

        public void SetAllFreqConverterSeriesInformation(bool isSelected)
        {
            FreqConverterSeriesInformations.ForEach(option => option.IsChecked = isSelected);
            SaveUserSelectedPossibleSolutions(SeriesFilterType.FilterByFreqConvSeries);
        }

        /// <summary>
        /// Copies MinRange and MaxRange from the service's frequency-converter options onto the
        /// stored ones, matched by Name; the first match wins, and stored entries with no match
        /// keep their ranges. For example, stored A and B checked against a service list holding
        /// only A updates A alone.
        /// </summary>
        private void UpdateFrequencyConvertPowerRages(
            IList<PossibleOption> mergedResultFreqConv,
            IReadOnlyList<PossibleOption> frequencyConverterSeries)
        {
            foreach (var mergedResult in mergedResultFreqConv)
            {
                var matchedPossibleOption = frequencyConverterSeries.FirstOrDefault(x => x.Name == mergedResult.Name);

                if (matchedPossibleOption is not null)
                {
                    mergedResult.UpdateRange(
                        matchedPossibleOption.MinRange,
                        matchedPossibleOption.MaxRange);
                }
            }
        }

        /// <summary>
        /// The service is called on every rebuild, even when the stored lists are reused, because
        /// its frequency-converter ranges refresh the stored entries. Stored lists are used only
        /// when all four Try calls return true and each stored option list equals its graph base
        /// list element by element; every other case takes the service result. IsMultiAxis and
        /// IsMotionControlSeriesVisible are set after the lists and before
        /// PossibleSolutionsChanged, so handlers see all of them updated.
        /// </summary>
        private void UpdateSeriesLists(object? sender, EventArgs? e)
        {
            var wasGeneratedBefore = _portfolioSettings.TryGetAllPossibleOptionsBaseFromGraph(
                out var gearboxesGR,
                out var motorsGR,
                out var freqConvsGR);

            var sucessfullyLoaded = _portfolioSettings.TryGetAllPossibleOptionsFromStorage(
                out var gearboxes,
                out var motors,
                out var freqConvs);

            var soNotLoaded = _portfolioSettings.TryGetMotorFreqConvCombinations(out var soCombinationMotors);
            var sogNotLoaded =
                _portfolioSettings.TryGetMotorGearboxCombinations(out var soCombinationGearboxes);

            var portfolioSelectionData = _axis.GetPortfolioSelectionData();
            var updatedPossibleSolutions = _combinationsServiceCaller.CallCombinationsService(portfolioSelectionData);

            if (soNotLoaded && sogNotLoaded && sucessfullyLoaded && wasGeneratedBefore)
            {
                // SequenceEqual compares count, order and each element's Equals, so a reordered or
                // longer base list counts as not matching.
                bool isCachedTheLatest = Enumerable.SequenceEqual(freqConvsGR, freqConvs) &&
                                         Enumerable.SequenceEqual(gearboxesGR, gearboxes) &&
                                         Enumerable.SequenceEqual(motorsGR, motors);

                if (isCachedTheLatest)
                {
                    UpdateFrequencyConvertPowerRages(freqConvs, updatedPossibleSolutions.FreqConvOptions);
                    // ToList makes new List instances holding the same option objects, so the
                    // range updates made just above carry over into the properties.
                    SetPossibleOptionData(
                        gearboxes.ToList(),
                        motors.ToList(),
                        freqConvs.ToList(),
                        soCombinationMotors,
                        soCombinationGearboxes);
                }
                else
                {
                    SetMergedResultForPossibleOptionsData(
                        gearboxesGR,
                        motorsGR,
                        freqConvsGR,
                        updatedPossibleSolutions);
                }
            }
            else
            {
                SetMergedResultForPossibleOptionsData(
                    gearboxesGR,
                    motorsGR,
                    freqConvsGR,
                    updatedPossibleSolutions);
            }

            IsMultiAxis = _portfolioSettings.GetAxisDriveType() == AxisDriveType.MultiAxis;
            IsMotionControlSeriesVisible =
                _portfolioSettings.GetPortfolioMotionControl() == TechnologyMotionControl.PlcBased;

            PossibleSolutionsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the graph base lists are anything other than a single default option each, the
        /// service's option lists are combined with them through GetExtendedListByName; when all
        /// three are defaults, the service option lists are used unchanged. The combination lists
        /// come straight from the service result on both paths.
        /// </summary>
        private void SetMergedResultForPossibleOptionsData(
            IList<PossibleOptionBase> gearboxesGR,
            IList<PossibleOptionBase> motorsGR,
            IList<PossibleOptionBase> freqConvsGR,
            GetPossibleProductSeriesAndCombinationsResult result)
        {
            if (!AreDefaultOptionsBase(gearboxesGR, motorsGR, freqConvsGR))
            {
                var gearboxesMergedResult = result.GearboxOptions
                    .GetExtendedListByName(gearboxesGR)
                    .ToList();

                var motorsMergedResult = result.MotorOptions
                    .GetExtendedListByName(motorsGR)
                    .ToList();

                var freqConvsMergedResult = result.FreqConvOptions
                    .GetExtendedListByName(freqConvsGR)
                    .ToList();

                SetPossibleOptionData(
                    gearboxesMergedResult,
                    motorsMergedResult,
                    freqConvsMergedResult,
                    result.MotorFreqConvCombinations,
                    result.MotorGearboxCombinations);
            }
            else
            {
                SetPossibleOptionData(
                    result.GearboxOptions,
                    result.MotorOptions,
                    result.FreqConvOptions,
                    result.MotorFreqConvCombinations,
                    result.MotorGearboxCombinations);
            }
        }

        /// <summary>
        /// The only place the five list properties are assigned; the save and updater paths read
        /// them back from here.
        /// </summary>
        private void SetPossibleOptionData(
            IReadOnlyList<PossibleOption> gearBoxSeries,
            IReadOnlyList<PossibleOption> motorSeries,
            IReadOnlyList<PossibleOption> freqConvSeries,
            IReadOnlyList<MotorFreqConvSeriesCombination> combinationsMotorFreqConv,
            IReadOnlyList<MotorGearboxSeriesCombination> combinationsMotorGearbox)
        {
            GearboxSeriesInformations = gearBoxSeries;
            MotorSeriesInformations = motorSeries;
            FreqConverterSeriesInformations = freqConvSeries;
            CombinationsMotorFreqConv = combinationsMotorFreqConv;
            CombinationsMotorGearbox = combinationsMotorGearbox;
        }

        /// <summary>
        /// Copies the flag to every item with the same name, so duplicate names all follow the
        /// change; with no match nothing changes.
        /// </summary>
        private static void UpdateIsChecked(IEnumerable<PossibleOption> possibleOptions,
            PossibleOption option)
        {
            foreach (var item in possibleOptions.Where(item => item.Name == option.Name))
            {
                item.IsChecked = option.IsChecked;
            }
        }

        /// <summary>
        /// True only if each list has exactly one element equal to the default base option; for
        /// example an empty list, or a gearbox list with two entries, yields false and leads to
        /// merging.
        /// </summary>
        private static bool AreDefaultOptionsBase(IList<PossibleOptionBase> gearboxes,
            IList<PossibleOptionBase> motors,
            IList<PossibleOptionBase> freqConvs)
        {
            return gearboxes.Count == 1 && gearboxes[0].Equals(PossibleOptionBase.GetDefaultOptionBase()) &&
                   motors.Count == 1 && motors[0].Equals(PossibleOptionBase.GetDefaultOptionBase()) &&
                   freqConvs.Count == 1 && freqConvs[0].Equals(PossibleOptionBase.GetDefaultOptionBase());
        }
    }
}
