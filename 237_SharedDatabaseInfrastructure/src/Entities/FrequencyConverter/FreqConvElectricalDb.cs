/*
 * Holds the electrical ratings of one frequency converter: currents, voltages, DC-link values,
 * power, efficiency, losses and braking data. Non-nullable doubles read 0 when unset, while the
 * nullable ones keep missing data apart from zero.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class FreqConvElectricalDb
    {
        public double RatedCurrent { get; set; }
        public double? RatedCurrent4ReluctanceSystem { get; set; }
        public double MaxCurrent { get; set; }
        public double? MaxRegenerativeCurrent { get; set; }
        public double? RatedCurrentWoOverload { get; set; }
        public double? LowOverloadCurrent { get; set; }
        public double? HighOverloadCurrent { get; set; }
        public double ReferenceVoltage { get; set; }
        public double OutputVoltageWithoutPulseEdgeModulation { get; set; }
        public double? OutputVoltageWithPulseEdgeModulation { get; set; }
        public double DcLinkVoltage { get; set; }
        public double MaxDcLinkVoltage { get; set; }
        /// <summary>
        /// Three-state: null stays distinct from false.
        /// </summary>
        public bool? DcLinkControlled { get; set; }   
        public double RatedPower { get; set; }
        public double Efficiency { get; set; }
        public double PowerLoss { get; set; }
        public double DcLinkCapacity { get; set; }
        /// <summary>
        /// This field is an int?, unlike the doubles around it, so it cannot store a fractional
        /// frequency.
        /// </summary>
        public int? MainsFrequency { get; set; }
        public double? BrakingPowerMax {get;set; }
        public double? BrakingPowerRated {get;set; }
        public double? BrakingChopperCycleTime { get;set; }
    }
}
