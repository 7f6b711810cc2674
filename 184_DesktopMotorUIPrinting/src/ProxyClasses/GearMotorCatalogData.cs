/*
 * Extends the motor catalog record with gearbox values: a type string plus nullable ratio, service
 * factor, output torque and rated output torque.
 */
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    //Note: this is a proxy class
    public class GearMotorCatalogData : MotorCatalogData
    {
        public string GearboxType { get; set; }

        public SZDouble? GearboxRatio { get; set; }

        public SZDouble? GearboxServiceFactor { get; set; }

        public SZDouble? OutputTorque { get; set; }

        public SZDouble? RatedOutputTorque { get; set; }
    }
}
