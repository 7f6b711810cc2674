/*
 * Creates simple-selection load data providers for rotary motors from an axis's load factors and
 * its number of motors. It returns null when the project or the axis cannot be found.
 */
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class SimpleSelectionLoadDataProviderForRotaryMotorsFactory : ISimpleSelectionLoadDataProviderForRotaryMotorsFactory
    {
        private readonly IReadOnlyProject _project;

        public SimpleSelectionLoadDataProviderForRotaryMotorsFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public ISimpleSelectionLoadDataProviderForRotaryMotors Create(string axisId)
        {
            var axis = _project?.GetAxis(axisId);

            if (axis == null)
            {
                return null;
            }

            // Unlike the linear factory there is no fallback here: an axis without a motor passes
            // null factors to the provider.
            var loadFactorsForSimpleSelection = axis.GetMotor()?.GetLoadFactorsForSimpleSelection();
            int numberOfMotors = axis.GetLoadDistributionSettings().GetNumberOfMotors();

            return new SimpleSelectionLoadDataProviderForRotaryMotors(loadFactorsForSimpleSelection, numberOfMotors);
        }

        /// <summary>
        /// The caller's factors replace the motor's. The axis is still needed for the motor count,
        /// so an unknown axis id still yields null.
        /// </summary>
        public ISimpleSelectionLoadDataProviderForRotaryMotors Create(string axisId, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
        {
            var axis = _project?.GetAxis(axisId);

            if (axis == null)
            {
                return null;
            }

            int numberOfMotors = axis.GetLoadDistributionSettings().GetNumberOfMotors();

            return new SimpleSelectionLoadDataProviderForRotaryMotors(loadFactorsForSimpleSelection, numberOfMotors);
        }
    }
}
