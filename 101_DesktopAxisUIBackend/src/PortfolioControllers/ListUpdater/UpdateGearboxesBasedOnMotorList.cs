/*
 * Keeps the gearbox list consistent with the motor list: motors are the changed side and gearboxes
 * the dependents. A motor-to-gearbox series table decides which gearbox series may stay ticked. It
 * follows the converter updater's pattern over a different table. It passes no next updater, so
 * the gearbox changes it makes go no further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater
{
    public sealed class UpdateGearboxesBasedOnMotorList : UpdaterBase
    {
        private readonly IReadOnlyList<PossibleOption> _motors;
        private readonly IReadOnlyList<PossibleOption> _gearboxes;
        private readonly IReadOnlyList<MotorGearboxSeriesCombination> _combinations;
        protected override IReadOnlyList<PossibleOption> ChangedOptions => _motors;
        protected override IReadOnlyList<PossibleOption> Dependents => _gearboxes;

        /// <summary>
        /// Gearboxes come first here, before motors; swapping the two lists would make the base
        /// treat the motors as dependents and untick them instead.
        /// </summary>
        public UpdateGearboxesBasedOnMotorList(
            IReadOnlyList<PossibleOption> gearboxes, 
            IReadOnlyList<PossibleOption> motors, 
            IReadOnlyList<MotorGearboxSeriesCombination> combinations)
        {
            _gearboxes = gearboxes;
            _motors = motors;
            _combinations = combinations;
        }

        protected override IEnumerable<string> AlreadySelected()
        {
            IEnumerable<string> alreadySelectedGearboxes = GetSelectedDependentNames();
            return _combinations.Where(c => alreadySelectedGearboxes.Contains(c.GearboxSeriesName))
                .Select(c => c.MotorSeriesName).Distinct();
        }

        protected override string[] GetAllowedSeries()
        {
            // A gearbox series is allowed when at least one of its table rows names a ticked
            // motor; Distinct collapses the repeats that come from several ticked motors.
            return _combinations.Where(c => _motors.Any(m => m.IsChecked && m.Name == c.MotorSeriesName))
                .Select(c => c.GearboxSeriesName).Distinct().ToArray();
        }

        protected override string[] GetAllowedSeries(PossibleOption modifiedOption)
        {
            return _combinations.Where(c => c.MotorSeriesName == modifiedOption.Name).Select(c => c.GearboxSeriesName)
                .Distinct().ToArray();
        }

        protected override bool IsCombinationListNull()
        {
            return _combinations == null;
        }
    }
}
