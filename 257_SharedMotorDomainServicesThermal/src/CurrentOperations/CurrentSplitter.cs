/*
 * Finds the q/d split of a given current that keeps the required voltage within 0.1 of the
 * inverter voltage. It resets the shared current handler, then alternates between rotating current
 * into the d axis and recomputing the voltage until the limit holds or the iteration count is used
 * up. It returns the handler's q and d currents and its capped current magnitude.
 */
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.CurrentOperations
{
    public class CurrentSplitter : ICurrentSplitter
    {
        private readonly ICurrentHandler _currentHandler;
        private readonly IVoltageCalculator _voltageCalculator;
        private const int MaxIteration = 300;        
        //private constants
        private const double AllowedVoltageDeviation = 0.1;

        public CurrentSplitter(ICurrentHandler currentHandler, IVoltageCalculator voltageCalculator)
        {
            _currentHandler = currentHandler;
            _voltageCalculator = voltageCalculator;
        }
        
        public (double iq, double id, double phi) SplitCurrents(double totalCurrent, double maxPossibleCurrent, double speed, double inverterVoltage, double tempWinding)
        {
            _currentHandler.SetInitialCurrents(totalCurrent, maxPossibleCurrent);

            DetermineFieldWeakeningContent(inverterVoltage, tempWinding, speed);

            // The third element is the handler's LastTotalCurrent.
            return (_currentHandler.Iq, _currentHandler.Id, _currentHandler.LastTotalCurrent);
        }

        /// <summary>
        /// Field weakening content is determined by incrementing Id (increase field weakening content) until
        /// required voltage is close enough to inverter supply voltage (AllowedVoltageDeviation)
        /// Also raises total current to max
        /// </summary>
        internal void DetermineFieldWeakeningContent(double inverterVoltage, double tempWinding, double speed)
        {
            var voltage = _voltageCalculator.CalculateVoltageForCurrents(_currentHandler.Lq, _currentHandler.Ld, _currentHandler.Iq, _currentHandler.Id, tempWinding, speed);

            // Starting at 1 makes the first pinned-Id reduction of Iq a factor of 0.999; later
            // passes use the last voltage excess.
            double deltaU = 1;

            var runIteration = 0;

            while (runIteration < MaxIteration )
            {
                if (CompareDouble.IsLowerOrEqual(voltage, inverterVoltage + AllowedVoltageDeviation))
                {
                    break;
                }

                _currentHandler.SwitchCurrentDistribution(runIteration, MaxIteration, deltaU);
                voltage = _voltageCalculator.CalculateVoltageForCurrents(_currentHandler.Lq, _currentHandler.Ld, _currentHandler.Iq, _currentHandler.Id, tempWinding, speed);
                deltaU = voltage - inverterVoltage;

                // The iteration counter sets the rotation angle and advances only when the total
                // current could not be raised, so a pass that raises the total repeats the same
                // angle with a larger current.
                if (!_currentHandler.CanRaiseTotalCurrent())
                {
                    runIteration++;
                }
            }
        }
    }
}
