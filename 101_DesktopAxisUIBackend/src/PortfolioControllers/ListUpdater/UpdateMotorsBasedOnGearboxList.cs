/*
 * Narrows the motor list when gearboxes change and passes each motor it unticks on to a further
 * updater, so a list that depends on motors can drop entries in turn. Gearboxes are the changed
 * side and motors the dependents, and the motor-to-gearbox table is read from its gearbox column.
 * When no further updater is given, the base substitutes a no-op.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public sealed class UpdateMotorsBasedOnGearboxList : UpdaterBase
    {
        private readonly IReadOnlyList<PossibleOption> _gearboxes;
        private readonly IReadOnlyList<PossibleOption> _motors;
        private readonly IReadOnlyList<MotorGearboxSeriesCombination> _combinations;

        protected override IReadOnlyList<PossibleOption> ChangedOptions => _gearboxes;
        protected override IReadOnlyList<PossibleOption> Dependents => _motors;

        public UpdateMotorsBasedOnGearboxList(
            IReadOnlyList<PossibleOption> gearboxes,
            IReadOnlyList<PossibleOption> motors,
            IReadOnlyList<MotorGearboxSeriesCombination> combinations,
            IListUpdater frequencyConverterUpdater) : base(frequencyConverterUpdater)
        {
            _gearboxes = gearboxes;
            _motors = motors;
            _combinations = combinations;
        }

        protected override IEnumerable<string> AlreadySelected()
        {
            IEnumerable<string> alreadySelectedMotors = GetSelectedDependentNames();
            // Returns the gearbox series paired with any currently ticked motor, the reverse of
            // the allowed lookup below.
            return _combinations.Where(c => alreadySelectedMotors.Contains(c.MotorSeriesName))
                .Select(c => c.GearboxSeriesName).Distinct();
        }

        protected override string[] GetAllowedSeries()
        {
            return _combinations.Where(c => _gearboxes.Any(gb => gb.IsChecked && gb.Name == c.GearboxSeriesName))
                .Select(c => c.MotorSeriesName).Distinct().ToArray();
        }

        protected override string[] GetAllowedSeries(PossibleOption modifiedOption)
        {
            // Lists only the motor series paired with the one given gearbox and ignores which
            // other gearboxes are ticked; a gearbox with no table row gives an empty result.
            return _combinations.Where(c => c.GearboxSeriesName == modifiedOption.Name).Select(c => c.MotorSeriesName)
                .Distinct().ToArray();
        }

        protected override bool IsCombinationListNull()
        {
            return _combinations == null;
        }
    }
}
