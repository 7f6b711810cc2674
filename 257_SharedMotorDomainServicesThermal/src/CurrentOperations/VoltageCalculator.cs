/*
 * Computes the terminal voltage a motor needs for given q and d currents, inductances, winding
 * temperature and speed. It combines back-EMF, resistive drops at the temperature-corrected
 * resistance and inductive drops into the magnitude of a two-component vector. The voltage
 * constant is fixed once in the constructor.
 */
using System;
using Shared.Motor.DomainServices.ThermalModel.Common;

namespace Shared.Motor.DomainServices.ThermalModel.CurrentOperations
{
    public class VoltageCalculator : IVoltageCalculator
    {
        private readonly double _strandResistanceCold;
        private readonly double _polePairs;
        private readonly double _kE;

        public VoltageCalculator(double strandResistanceCold, double polePairs, double kT0, double kE, bool isRotorCold, bool isForS1)
        {
            _strandResistanceCold = strandResistanceCold;
            _polePairs = polePairs;

            _kE = CalculatekE(kT0, kE, isRotorCold, isForS1);
        }

        private static double CalculatekE(double kT0, double kE, bool isRotorCold, bool isForS1)
        {
            // For a cold rotor outside S1 the given kE is scaled by 60/1000, so 100 becomes 6;
            // otherwise the constant is derived as kT0 × 2π / √3, so 1 gives about 3.63.
            if (isRotorCold && !isForS1)
            {
                return kE * 60 / 1000;
            }
      
            return kT0 * 2 * Math.PI / Math.Sqrt(3);
            
        }

        public double CalculateVoltageForCurrents(double inductanceq, double inductanced, double iq, double id, double tempWinding ,
            double speed)
        {
            var voltageForSpeed = CalculateVoltageForSpeed(speed);
            var voltageForStrandResistanceIq = CalculateVoltageForStrandResistance(tempWinding, iq);
            var voltageForStrandResistanceId = CalculateVoltageForStrandResistance(tempWinding, id);
            var voltageForCyclingFieldIq = CalculateVoltageForCyclingField(speed, inductanceq, iq);
            var voltageForCyclingFieldId = CalculateVoltageForCyclingField(speed, inductanced, id);

            // The first component adds back-EMF and the q resistive drop and subtracts the d
            // inductive drop; the second adds the d resistive drop and the q inductive drop.
            return Math.Sqrt(Math.Pow(voltageForSpeed + voltageForStrandResistanceIq - voltageForCyclingFieldId, 2) + Math.Pow(voltageForStrandResistanceId + voltageForCyclingFieldIq, 2));
        }

        public double CalculateVoltageForSpeed(double speed)
        {
            return speed * _kE / Math.Sqrt(3);
        }

        public double CalculateVoltageForStrandResistance(double tempWinding , double current)
        {
            return StrandResistanceCalculator.CalculateStrandResistanceWarm(_strandResistanceCold, tempWinding) * current; 
        }

        public double CalculateVoltageForCyclingField(double speed, double inductance, double current)
        {
            // The angular frequency here is 2π × pole pairs × speed.
            return 2 * Math.PI * _polePairs * speed * inductance * current;
        }        
    }
}
