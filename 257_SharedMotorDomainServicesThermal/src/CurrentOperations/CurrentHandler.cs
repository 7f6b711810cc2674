/*
 * Holds the mutable current state that the current splitter steers: the total current, its split
 * into q and d components, and the inductances that follow from them. SetInitialCurrents must run
 * first to reset that state. Each SwitchCurrentDistribution call then rotates current from q into
 * d, and CanRaiseTotalCurrent may enlarge the total that the next rotation starts from. Every
 * change recomputes the capped current magnitude and the inductances.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.Interpolation;
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.CurrentOperations
{
    public class CurrentHandler : ICurrentHandler
    {
        private readonly double _shortCircuitCurrent;
        private readonly double _maxCurrentMotor;
        private readonly double _inductanceIk;
        private readonly LinearSpline _interpolator;
        /// <summary>
        /// _totalCurrent is the magnitude the rotation splits, _maxIq is the initial total and caps
        /// Iq, and _maxCurrentAllowed caps any growth of the total.
        /// </summary>
        private double _totalCurrent;
        private double _maxIq;
        private double _maxCurrentAllowed;

        public double Iq { get; set; }
        public double Id { get; set; }
        public double Lq { get; set; }
        public double Ld { get; set; }
        public double LastTotalCurrent { get; set; }

        public double TotalCurrent => _totalCurrent;

        public CurrentHandler(double shortCircuitCurrent, double stallCurrent, double maxCurrent, double inductance, double inductanceImax, double inductanceIk)
        {
            _shortCircuitCurrent = shortCircuitCurrent;
            _maxCurrentMotor = maxCurrent;
            _inductanceIk = inductanceIk;

            // Lq stays at the base inductance up to the stall current, then changes linearly to
            // the max-current inductance at maximum current.
            _interpolator = LinearSpline.Interpolate(new List<double> { 0, stallCurrent, maxCurrent }, new List<double> { inductance, inductance, inductanceImax });
        }

        public void SetInitialCurrents(double current, double maxCurrentAllowed)
        {
            _totalCurrent = current;
            _maxIq = _totalCurrent;
            _maxCurrentAllowed = maxCurrentAllowed;
            Iq = _totalCurrent;
            Id = 0.0;
            CalculateTotalCurrent();
            CalculateInductances();
        }

        /// <summary>
        /// SwitchCurrentDistribution function
        /// Increases the Id component of the current handler and decreases the Iq component = Field weakening content
        /// is increased
        /// </summary>
        public void SwitchCurrentDistribution(int iteration, int maxIteration, double deltaU)
        {
            // The angle runs from zero at iteration 0 to a quarter turn at maxIteration; with 300
            // iterations, iteration 150 gives Id = total × 0.707.
            Id = _totalCurrent * Math.Sin((Math.PI * iteration) / (2 * maxIteration));

            if (CompareDouble.IsLower(Id, _shortCircuitCurrent))
            {
                Iq = _totalCurrent * Math.Cos((Math.PI * iteration) / (2 * maxIteration));

                Iq = Math.Min(Iq, _maxIq);
            }
            else
            {
                // Once Id reaches the short-circuit current it is pinned there, and Iq shrinks by
                // 0.999 raised to the voltage excess, about 1 percent for an excess of 10. Iq is
                // then cut back so the magnitude stays within the motor maximum.
                Id = _shortCircuitCurrent;

                Iq *= Math.Pow(0.999, deltaU);

                if (CompareDouble.IsGreater(Math.Sqrt(Math.Pow(Iq, 2) + Math.Pow(Id, 2)), _maxCurrentMotor))
                {
                    Iq = Math.Sqrt(Math.Pow(_maxCurrentMotor, 2) - Math.Pow(Id, 2));
                }
            }

            CalculateTotalCurrent();
            CalculateInductances();
        }

        public bool CanRaiseTotalCurrent()
        {
            if (CompareDouble.IsLower(Iq, _maxIq) && CompareDouble.IsLower(_totalCurrent, _maxCurrentAllowed))
            {
                // Grows the total by 0.5 percent, so 100 becomes 100.5, never past the allowed
                // maximum; growth is allowed only while Iq is below the initial total and the
                // total is below the allowed maximum.
                _totalCurrent = Math.Min(_totalCurrent * 1.005, _maxCurrentAllowed);

                return true;
            }

            return false;
        }

        public void CalculateTotalCurrent()
        {
            LastTotalCurrent = Math.Sqrt(Math.Pow(Iq, 2) + Math.Pow(Id, 2));

            if (CompareDouble.IsGreater(LastTotalCurrent, _maxCurrentMotor))
            {
                LastTotalCurrent = _maxCurrentMotor;
            }
        }

        public void CalculateInductances()
        {
            Lq = _interpolator.Interpolate(Iq);
            Ld = _inductanceIk;
        }
    }
}
