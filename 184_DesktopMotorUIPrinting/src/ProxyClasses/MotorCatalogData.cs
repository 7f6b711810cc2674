/*
 * Holds one motor's catalog values as settable properties and has no logic of its own. It carries
 * a product data ID, nullable SZDouble ratings and limits for power, speed, torque, current, shaft
 * height, frequency and voltages, version and connection strings, enum classifications and an
 * adjusted-data object. A null nullable value means nothing was assigned, and nothing here fills
 * or checks the fields.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Printing.ProxyClasses
{
    //Note: this is a proxy class
    public class MotorCatalogData
    {
        public IProductDataID DataID { get; set; }

        public SZDouble? RatedPower { get; set; }

        public SZDouble? RatedPowerCatalog { get; set; }

        public SZDouble? RatedSpeed { get; set; }

        public SZDouble? RatedTorque { get; set; }

        public SZDouble? DeratedTorque { get; set; }

        public SZDouble? RatedCurrent { get; set; }

        public SZDouble? MaxRotationSpeed { get; set; }

        public SZDouble? MaxTorque { get; set; }

        public SZDouble? MaxCurrent { get; set; }

        public SZDouble? StandStillTorque { get; set; }

        public SZDouble? StallCurrent { get; set; }

        public SZDouble? ShaftHeight { get; set; }

        public string Version { get; set; }

        public string Connection { get; set; }

        public SZDouble? OperatingFrequency { get; set; }

        public SZDouble? ReferenceVoltage { get; set; }

        public SZDouble? WindingVoltage { get; set; }

        /// <summary>
        /// Nullable, unlike MotorTechnology and Type, which hold their enum's zero value when left
        /// unset.
        /// </summary>
        public OptimizedFor? OptimizedFor { get; set; }

        public MotorTechnology MotorTechnology { get; set; }

        public Type Type { get; set; }

        public MotorDataAdjusted AdjustedData { get; set; }
    }
}
