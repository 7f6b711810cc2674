/*
 * Describes one motor module: identity and series, mode, construction, load type, cooling and
 * dimensions, current and overload ratings, pulse-frequency limits, power, losses, DC-link and 24
 * V data, and IgbtType. It also carries four derating curves. Non-nullable numbers read 0 when
 * unset, while nullable ones keep absent data apart from zero.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class MotorModuleDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public int SeriesId { get; set; }
        public string SeriesName { get; set; } = null!;
        public string SeriesNameShort { get; set; } = null!;
        public SeriesTypeDb SeriesType { get; set; }
        /// <summary>
        /// Unlike SeriesType, Mode is nullable, so a module may carry no mode at all.
        /// </summary>
        public ModeDb? Mode { get; set; }
        public string ProductDescription { get; set; } = null!;
        public TypeOfConstructionDb TypeOfConstruction { get; set; }
        public LoadTypeDb LoadType { get; set; }
        public string FrameSize { get; set; } = null!;
        public FreqConvCoolingMethodDb CoolingMethod { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
        public double RatedCurrent { get; set; }
        public double? RatedCurrentWoOverload { get; set; }
        public double MaxCurrent { get; set; }
        public double? LowOverloadCurrent { get; set; }
        public double? HighOverloadCurrent { get; set; }
        public int MaxPulseFrequency { get; set; }
        public int MaxPulseFrequencyServo { get; set; }
        public double Efficiency { get; set; }
        public double RatedPower { get; set; }
        public double PowerLoss { get; set; }
        public double DcLinkCapacity { get; set; }
        public double MaxAltitude { get; set; }
        public double MaxAmbientTemperature { get; set; }
        public double? MaxDcLinkVoltage { get; set; }
        public double? DcLinkCurrent { get; set; }
        public int? DcLinkCurrentCarryingCapacity { get; set; }
        public int? CurrentCarryingCapacity24V { get; set; }
        public double ElectronicsCurrentConsumption24V { get; set; }
        /// <summary>
        /// These four curves start null despite the null! initializers, so check for null before
        /// reading points.
        /// </summary>
        public CurveDataDb<CurvePoint3DDb> AmbientConditionFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> PulseFrequencyFactorContinuousCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> OutputFrequencyFactorCurrent { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> OutputFrequencyFactorCurrent_2_5kHz { get; set; } = null!;
        /// <summary>
        /// SupportsVPM is an int? rather than a bool, so it can hold any integer, not just yes or
        /// no.
        /// </summary>
        public int? SupportsVPM { get; set; }
        /// <summary>
        /// IgbtType is an int, like the IgbtType in IgbtDeratingCurvesDb and
        /// LowOutputFrequencyDeratingDb; matching on it is left to callers.
        /// </summary>
        public int IgbtType { get; set; }
        public double? ThermalTimeConstant { get; set; }
    }
}
