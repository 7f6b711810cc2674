/*
 * Pairs a gearbox description with a load description as one request; both start as empty objects,
 * never null.
 */
using System.Xml.Serialization;

namespace HydraCalc.DataModel
{
    public class Hydra_CalcRequestCalcUtilization
    {
        public Hydra_GearboxDescriptor Gearbox { get; set; } = new Hydra_GearboxDescriptor();
        public Hydra_LoadDescriptor Load { get; set; } = new Hydra_LoadDescriptor();

    }
}
