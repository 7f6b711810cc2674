/*
 * Holds thermal and derating parameters for one power stack per order number and mode. These cover
 * reference current and time constant, reserve and overload factors, and warning and error limits.
 * They also cover derating factors with their limits for DC-link voltage, ambient temperature and
 * output frequency, plus three pulse-frequency derating steps. Mode is a string here, while
 * MotorModuleDb types Mode as the ModeDb enum.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class PowerStackDataDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public string Mode { get; set; } = null!;
        public int? SeriesId { get; set; }
        public MotorTechnologyDb? MotorTechnology { get; set; }
        public double? SupplyVoltageMin { get; set; }
        public double? SupplyVoltageMax { get; set; }
        public double ReferenceCurrent { get; set; }
        public double TimeConstant { get; set; }
        public double ReserveFactor { get; set; }
        public double OverloadFactor { get; set; }
        public double WarningLimit { get; set; }
        public double ErrorLimit { get; set; }
        public double DeratingFactorVDCLink { get; set; }
        public double MaxVDCLinkWithoutDerating { get; set; }
        public double MaxVDCLinkWithDerating { get; set; }
        public double DeratingFactorAmbientTemp { get; set; }
        public double MaxAmbientTempWithoutDerating { get; set; }
        public double MaxAmbientTempWithDerating { get; set; }
        public double? DeratingFactorOutputFrequency { get; set; }
        public double? MaxOutputFreqWithDerating { get; set; }
        public double NominalPulseFrequency { get; set; }
        /// <summary>
        /// Each F1 to F3 step pairs an int relative pulse frequency with its double factor; the
        /// steps are separate fields, so adding a step means adding fields.
        /// </summary>
        public int RelativeNominalPulseFreqForFactorF1 { get; set; }
        public double PulseFreqDeratingFactorF1 { get; set; }
        public int RelativeNominalPulseFreqForFactorF2 { get; set; }
        public double PulseFreqDeratingFactorF2 { get; set; }
        public int RelativeNominalPulseFreqForFactorF3 { get; set; }
        public double PulseFreqDeratingFactorF3 { get; set; }
        /// <summary>
        /// These are nullable, so a stack without this data keeps them null.
        /// </summary>
        public double? PowerAvg { get; set; }
        public double? TimeConstantPower { get; set; }
    }
}
