using System.Collections.Generic;
using System.Xml.Serialization;

namespace HydraCalc.DataModel
{
    public class Hydra_LoadDescriptorSafety
    {
        /// <summary>
        /// Has no initializer, so it stays null until it is assigned, while the four lists below
        /// start empty.
        /// </summary>
        public Hydra_LoadCycle Load { get; set; } //Lastzyklus Drehzahl (min^-1) und Moment (Nm 
        public double MotorPowerLoss { get; set; } //Verlustleistung in kW des gesamten Antriebes
        public double AmbientTemperature { get; set; } //Umgebungstemperatur in Grad Celzius
        /// <summary>
        /// Speed and torque lists are separate, so the code that fills them must keep matching
        /// entries at the same index.
        /// </summary>
        public List<double> BaseLoadSpeed { get; set; } = new List<double>();
        public List<double> BaseLoadTorque { get; set; } = new List<double>();
        public List<double> OverloadSpeed { get; set; } = new List<double>();
        public List<double> OverloadTorque { get; set; } = new List<double>();
        public double MaxRadialForce { get; set; } //kN
        public double AngleRadialForce { get; set; } // Grad
        public double LeverArmRadialForce { get; set; } // m
        /// <summary>
        /// True means the force rotates and false means it does not, in place of the 1 and 0 given
        /// in the note.
        /// </summary>
        public bool CircularRadialForce { get; set; } //0: nicht umlaufend 1: umlaufend
        public double RadialForce2 { get; set; } //kN
        public double AngleRadialForce2 { get; set; } // Grad
        public double LeverArmRadialForce2 { get; set; } // m
        public double AxialForce { get; set; } //kN
        public double AngleAxialForce { get; set; } // Grad
        public double DistanceAxialForce { get; set; } // m
        public double LeverArmAxialForce { get; set; } // m
        public double AxialForce2 { get; set; } //kN
        public double AngleAxialForce2 { get; set; } // Grad
        public double DistanceAxialForce2 { get; set; } // m
        public double LeverArmAxialForce2 { get; set; } // m

        public Hydra_LoadDescriptorSafety()
        {
            
        }


    }

}
