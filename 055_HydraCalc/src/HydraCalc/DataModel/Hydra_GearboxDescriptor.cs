/*
 * Holds the gearbox and motor settings of a request as plain settable properties, with no logic of
 * its own. Text-valued choices are nullable strings, while most numeric codes are non-nullable
 * ints that read as zero when never set.
 */
using System;

namespace HydraCalc.DataModel
{
    [Serializable]
    public class Hydra_GearboxDescriptor
    {
        public string? GearboxType { get; set; }
        public string? GearboxStage { get; set; }
        public int GearboxSize { get; set; }
        public long GearboxTeethNoZ1 { get; set; }
        public long GearboxTeethNoZ2 { get; set; }
        public string? MotorArticleNo { get; set; }
        public int? MotorFrameSize { get; set; }
        /// <summary>
        /// Nullable so an unset rated power stays apart from a real zero; the explicit null only
        /// restates the default.
        /// </summary>
        public double? MotorRatedPower { get; set; } = null;
        public int MotorVentilation { get; set; }
        public string? GearboxOutputShaftType { get; set; }
        public double GearboxOutputShaftDiameter { get; set; }
        public double? i2Length { get; set; } = null;
        public string? GearboxMountingType { get; set; }
        public int GearboxReinforcedBearing { get; set; }
        public string? GearboxOutputSide { get; set; }
        public int MountingPosition { get; set; }
        public string? GearboxOil { get; set; }
        public int GearboxAdapterType { get; set; }
        public int AdapterLagerVerst { get; set; }
        public int GearboxOilType { get; set; }
        public double GearboxOutputShaftLength { get; set; }
        public int MotorType { get; set; }


    }
}
