/*
 * Narrows the motor list when frequency converters change. It then hands each motor it unticks to
 * a further updater, so a list that depends on motors can follow. Converters are the changed side
 * and motors the dependents, and the motor-to-converter table is read from its converter column. A
 * null gearboxUpdater is replaced by the base with a no-op, so the chain simply stops there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;


namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public sealed class UpdateMotorsBasedOnFreqencyConverterList : UpdaterBase
    {
        private readonly IReadOnlyList<PossibleOption> _motors;
        private readonly IReadOnlyList<PossibleOption> _frequencyConverters;
        private readonly IReadOnlyList<MotorFreqConvSeriesCombination> _combinations;

        protected override IReadOnlyList<PossibleOption> ChangedOptions => _frequencyConverters;
        protected override IReadOnlyList<PossibleOption> Dependents => _motors;

        public UpdateMotorsBasedOnFreqencyConverterList(
            IReadOnlyList<PossibleOption> motors,
            IReadOnlyList<PossibleOption> frequencyConverters,
            IReadOnlyList<MotorFreqConvSeriesCombination> combinations,
            IListUpdater gearboxUpdater) : base(gearboxUpdater)
        {
            _motors = motors;
            _frequencyConverters = frequencyConverters;
            _combinations = combinations;
        }

        protected override IEnumerable<string> AlreadySelected()
        {
            IEnumerable<string> alreadySelectedMotors = GetSelectedDependentNames();
            return _combinations.Where(c => alreadySelectedMotors.Contains(c.MotorSeriesName))
                .Select(c => c.FreqConvSeriesName).Distinct();
        }

        protected override string[] GetAllowedSeries()
        {
            // This is the reverse lookup: a motor series is allowed when it is paired with any
            // ticked converter.
            return _combinations.Where(c => _frequencyConverters.Any(fc => fc.IsChecked && fc.Name == c.FreqConvSeriesName))
                .Select(c => c.MotorSeriesName).Distinct().ToArray();
        }

        protected override string[] GetAllowedSeries(PossibleOption modifiedOption)
        {
            return _combinations.Where(c => c.FreqConvSeriesName == modifiedOption.Name).Select(c => c.MotorSeriesName)
                .Distinct().ToArray();
        }

        protected override bool IsCombinationListNull()
        {
            return _combinations == null;
        }
    }
}
