/*
 * Bundles a MotorCurrentsForLoads, built from one load's currents and an optional
 * electrical-braking current, with a list of current values stored by reference; it defines no
 * equality or cloning of its own.
 */
using System.Collections.Generic;

namespace Shared.Motor.DomainModel
{
    public sealed class MotorCurrentsForLoadsWithCourse
    {
        public MotorCurrentsForLoads CurrentsForLoads { get; }

        public List<double> CurrentCourse { get; }

        public MotorCurrentsForLoadsWithCourse(MotorCurrentsForLoad currentsForLoad,
                                               double?              currentForElectricalBraking,
                                               List<double>         currentCourse)
        {
            this.CurrentsForLoads = new MotorCurrentsForLoads(currentsForLoad, currentForElectricalBraking);
            this.CurrentCourse    = currentCourse;
        }
    }
}
