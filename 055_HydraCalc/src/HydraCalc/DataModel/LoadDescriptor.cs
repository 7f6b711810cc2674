/*
 * Describes the operating load of a request: effective speeds and torques for thermal and shaft
 * use, maxima, ambient temperature, duration and optional radial forces, all as plain serializable
 * properties.
 */
using System;
using System.Collections.Generic;

namespace HydraCalc.DataModel
{
    [Serializable]
    public class Hydra_LoadDescriptor
    {
        public double GearboxEffektiveInputSpeedThermal { get; set; }

        public double GearboxEffektiveOutputSpeedShaft { get; set; }

        public double GearboxMaxInputSpeed { get; set; }
        
        public double GearboxEffektiveOutputTorqueThermal { get; set; }

        public double GearboxEffektiveOutputTorqueShaftCalculation { get; set; }

        public double GearboxMaxOutputTorque { get; set; }

        public double AmbientTemperature { get; set; }

        public double Duration { get; set; }

        /// <summary>
        /// Not initialized, so the list stays null unless a caller assigns it.
        /// </summary>
        public List<Hydra_RadialForceDescriptor>? RadialForces { get; set; }

    }


    [Serializable]
    public class Hydra_RadialForceDescriptor
    {
        public int CircularRadialForce1 { get; set; }
        public double MaxRadialForce1 { get; set; }
        public double AngleMaxRadialForce1 { get; set; }
        public double LeverArmMaxRadialForce1 { get; set; }
        public int RotationDirection { get; set; }
        public int BackwardsDriven { get; set; }

    }

}
