/*
 * Describes one line module: identity and series, construction and cooling, dimensions, supply
 * voltage and frequency ranges, power and losses, DC-link capacities for several supply cases, 24
 * V data, and parallel limits. It also carries three derating curves and a parallel power factor
 * curve. Scalar limits are non-nullable and read 0 when unset; values that some modules lack are
 * nullable.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.FrequencyConverter
{
    public class LineModuleDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string OrderNumber { get; set; } = null!;
        public string? ShortOptions { get; set; }
        public int SeriesId { get; set; }
        public string? SeriesName { get; set; }
        public string? SeriesNameShort { get; set; }
        public int ProductId { get; set; }
        public LineModuleTypeDb ProductDescription { get; set; }
        public TypeOfConstructionDb TypeOfConstruction { get; set; }
        public string FrameSize { get; set; } = null!;
        public FreqConvCoolingMethodDb CoolingMethod { get; set; }
        public double? Width { get; set; }
        public double? Height { get; set; }
        public double? Depth { get; set; }
        public int MinSupplyVoltage { get; set; }
        public int MaxSupplyVoltage { get; set; }
        public int MinSupplyFrequency { get; set; }
        public int MaxSupplyFrequency { get; set; }
        public double RatedPower { get; set; }
        public double MaxPower { get; set; }
        public double PowerLoss { get; set; }
        public double Efficiency { get; set; }
        public LoadTypeDb LoadType { get; set; }
        public double DcLinkCapacity { get; set; }
        /// <summary>
        /// These capacities for named supply cases are nullable; the general DcLinkCapacity above
        /// is always present and reads 0 when unset.
        /// </summary>
        public double? DcLinkCapacity400V50Hz { get; set; }
        public double? DcLinkCapacity480V60Hz { get; set; }
        public double MaxCableLengthShielded { get; set; }
        public double MaxAltitude { get; set; }
        public double MaxAmbientTemperature { get; set; }
        public double? MaxDcLinkVoltage { get; set; }
        public int? CurrentCarryingCapacity24V { get; set; }
        public double ElectronicsCurrentConsumption24V { get; set; }
        public double RatedDCLinkCurrent { get; set; }
        public bool DriveCliqCompatible { get; set; }
        public bool IsMoveable { get; set; }
        public ConnectableSidesDb ConnectableSides { get; set; } = default!;
        /// <summary>
        /// These curves start null despite the null! initializers, so check for null before reading
        /// points.
        /// </summary>
        public CurveDataDb<CurvePoint2DDb> RatedPowerFactorVoltage { get; set; } = null!;
        public CurveDataDb<CurvePoint2DDb> MaxPowerFactorVoltage { get; set; } = null!;
        public CurveDataDb<CurvePoint3DDb> AmbientConditionFactorCurrent { get; set; } = null!;
        /// <summary>
        /// Six more nullable capacities follow, and their property names are the only thing that
        /// tells the cases apart.
        /// </summary>
        public double? DcLinkCapacity400V500V1Res8Percent { get; set; }
        public double? DcLinkCapacity480V690V1Res4Percent { get; set; }
        public double? DcLinkCapacity400V500V2Res8Percent { get; set; }
        public double? DcLinkCapacity480V690V2Res4Percent { get; set; }
        public double? DcLinkCapacity400V500V3Res8Percent { get; set; }
        public double? DcLinkCapacity400V690V3Res4Percent { get; set; }
        public int? DcLinkCurrentCarryingCapacity { get; set; }
        /// <summary>
        /// MaxParallel reads 0 when unset; ParallelLineModulesDb keeps its own MaxParallel per
        /// ProductId and SeriesId.
        /// </summary>
        public int MaxParallel { get; set; }
        public CurveDataDb<CurvePoint2DDb> PowerFactorPallelLineModule { get; set; } = null!;
        /// <summary>
        /// This is a nullable string that starts as null. ParallelLineModulesDb stores
        /// TransformerWindings as an int, so comparing the two needs a conversion.
        /// </summary>
        public string? TransformerWindings { get; set; } = default!;
    }
}
