namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    /// <summary>
    /// Environmental limits; coolant temperatures apply to liquid cooled types only and are null
    /// otherwise.
    /// </summary>
    public class FreqConvEnvironmentalConstraintsDb
    {
        public double MaxAltitude { get; set; }
        public double MaxAmbientTemperature { get; set; }
        public double? MinCoolantTemperature { get; set; }
        public double? MaxCoolantTemperature { get; set; }
        /// <summary>
        /// Any line voltage used must lie within MinLineVoltage and MaxLineVoltage.
        /// </summary>
        public double MinLineVoltage { get; set; }
        public double MaxLineVoltage { get; set; }
        public int MainsPhases { get; set; }
        public double ThermalTimeConstant { get; set; }
    }
}
