/*
 * Stores a load cycle as an ordered list of segments, each with a duration and the torque and
 * speed reached at its end. Segments come in through AddLoad or the array constructor, and Data
 * reads them back as parallel arrays, with durations turned into running totals.
 */
using System.Collections.Generic;

namespace HydraCalc.DataModel
{

    public class Hydra_LoadCycle
    {
        public List<Hydra_LoadCycleElements> LoadCycle = new List<Hydra_LoadCycleElements>();
        public Hydra_LoadCycle()
        {

        }

        public Hydra_LoadCycle(double[] durations, double[] torques, double[] speeds)
        {
            // The shortest array sets the count, so surplus entries are ignored; lengths 3, 2 and
            // 4 give two segments.
            int numLoadCycles = System.Math.Min(System.Math.Min(durations.Length, torques.Length), speeds.Length);
            for (int j = 0; j < numLoadCycles; j++)
            {
                AddLoad(durations[j], torques[j], speeds[j]);
            }
        }

        public void AddLoad(double duration, double endTorque, double endSpeed)
        {
            LoadCycle.Add(new Hydra_LoadCycleElements() { Duration = duration, EndSpeed = endSpeed, EndTorque = endTorque });
        }

        /// <summary>
        /// The tuple lists speeds before torques, the reverse of the constructor's parameter order.
        /// </summary>
        public (double[] durations, double[] speeds, double[] torques) Data
        {
            get
            {
                double[] durations = new double[LoadCycle.Count];
                double[] speeds = new double[LoadCycle.Count];
                double[] torques = new double[LoadCycle.Count];
                int i = 0;
                double durationSum = 0;
                foreach (var load in LoadCycle)
                {
                    durationSum += load.Duration;
                    // Stores cumulative end times: segment durations 2, 3, 5 yield 2, 5, 10.
                    durations[i] = durationSum;
                    speeds[i] = load.EndSpeed;
                    torques[i] = load.EndTorque;
                    i++;
                }
                return (durations, speeds, torques);
            }
        }

    }
    public class Hydra_LoadCycleElements
    {
        public double Duration { get; set; }
        public double EndTorque { get; set; }
        public double EndSpeed { get; set; }
    }
}
