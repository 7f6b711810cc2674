/*
 * Keeps the frequency converter list consistent with the motor list. It gives UpdaterBase the
 * motors as the changed side, the converters as dependents, and a motor-to-converter series table.
 * A bulk update ticks exactly the converters paired with any ticked motor. A single-option update
 * only unticks converters that are no longer paired. No next updater is passed, so the base falls
 * back to its no-op and nothing cascades.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;


namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public sealed class UpdateFrequencyConvertersBasedOnMotorList : UpdaterBase
    {
        private readonly IReadOnlyList<PossibleOption> _frequencyConverters;
        private readonly IReadOnlyList<PossibleOption> _motors;
        private readonly IReadOnlyList<MotorFreqConvSeriesCombination> _combinations;

        protected override IReadOnlyList<PossibleOption> ChangedOptions => _motors;
        protected override IReadOnlyList<PossibleOption> Dependents => _frequencyConverters;

        /// <summary>
        /// Motors come first here, unlike the gearbox updater, which takes gearboxes first.
        /// </summary>
        public UpdateFrequencyConvertersBasedOnMotorList(
            IReadOnlyList<PossibleOption> motors,
            IReadOnlyList<PossibleOption> frequencyConverters,
            IReadOnlyList<MotorFreqConvSeriesCombination> combinations)
        {
            _motors = motors;
            _frequencyConverters = frequencyConverters;
            _combinations = combinations;
        }

        protected override bool IsCombinationListNull()
        {
            return _combinations == null;
        }

        protected override IEnumerable<string> AlreadySelected()
        {
            IEnumerable<string> alreadySelectedFreqConvs = GetSelectedDependentNames();
            return _combinations.Where(c => alreadySelectedFreqConvs.Contains(c.FreqConvSeriesName)).Select(c => c.MotorSeriesName).Distinct();
        }

        protected override string[] GetAllowedSeries()
        {
            // Example: with pairs (M1,F1), (M1,F2) and (M2,F3) and only M1 ticked, the result is
            // F1 and F2; names match by case-sensitive string equality.
            return _combinations.Where(c => _motors.Any(m => m.IsChecked && m.Name == c.MotorSeriesName)).Select(c => c.FreqConvSeriesName).Distinct().ToArray();
        }

        protected override string[] GetAllowedSeries(PossibleOption modifiedOption)
        {
            return _combinations.Where(c => c.MotorSeriesName == modifiedOption.Name).Select(c => c.FreqConvSeriesName).Distinct().ToArray();
        }
    }
}
