/*
 * Holds four immutable temperatures, for copper winding, stator iron, rotor and gearbox, set one
 * by one, all to zero, or from a four-element vector.
 */
using System;
using MathNet.Numerics.LinearAlgebra;

namespace Shared.Motor.DomainServices.ThermalModel.Common
{
    public class Temperatures
    {
        public double TemperatureCuWinding { get; }
        public double TemperatureFeStator { get; }
        public double TemperatureRotor { get; }
        public double TemperatureGearbox { get; }

        /// <summary>
        /// All four values are zero; the stall current calculator starts from this state before its
        /// first iteration replaces it.
        /// </summary>
        public Temperatures()
        {
            TemperatureCuWinding = 0.0;
            TemperatureFeStator = 0.0;
            TemperatureRotor = 0.0;
            TemperatureGearbox = 0.0;
        }

        public Temperatures(double tempCuWinding, double tempFeStator, double tempRotor, double tempGearbox)
        {
            TemperatureCuWinding = tempCuWinding;
            TemperatureFeStator = tempFeStator;
            TemperatureRotor = tempRotor;
            TemperatureGearbox = tempGearbox;
        }

        /// <summary>
        /// The vector order is fixed as winding, stator, rotor, gearbox; any other length throws,
        /// so a mismatched result fails instead of being partly read.
        /// </summary>
        public Temperatures(Vector<double> temperatures)
        {
            if (temperatures.Count != 4)
            {
                throw new ArgumentException("Invalid length of Vector temperatures");
            }

            TemperatureCuWinding = temperatures[0];
            TemperatureFeStator = temperatures[1];
            TemperatureRotor = temperatures[2];
            TemperatureGearbox = temperatures[3];
        }
    }
}
