/*
 * String constants for converter property names: base-type identifiers, 24 V extra currents,
 * required pulse frequency, currents and powers, dimensioning specifications, and DRIVE-CLiQ
 * participant data. Several values are shorter than their names.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class ConverterGraphPropertyNames
{
    /// <summary>
    /// The value "MotorModule" equals ConverterGraphContainerNames.ContainerType_MotorModule.
    /// </summary>
    public const string ContainerTypeMotorModule = "MotorModule";

    /// <summary>
    /// The base-type keys end in "_Basetype", and their front parts are shortened. For example,
    /// OrderNumberBasetype is "OrdNmb_Basetype".
    /// </summary>
    public const string DataIdBasetype = "DataId_Basetype";
    public const string OrderNumberBasetype = "OrdNmb_Basetype";
    public const string ProductFamilyBasetype = "ProdFam_Basetype";
    public const string ExtraRatedCurrentFor24V = "ExtraRatedCurrentFor24V";
    public const string ExtraPeakCurrentFor24V = "ExtraPeakCurrentFor24V";
    public const string PropertyNamePrefixDc24Volt = "Dc24Volt";
    public const string RequiredPulseFrequency = "RequiredPulseFrequency";
    public const string RequiredCheckAgainstStallCurrent = "RequiredCheckAgainstStallCurrent";
    public const string MaxDCLinkVoltage = "MaxDCLinkVoltage";
    public const string BrakingResistorCustomSolution = "BrakingResistorCustomSolution";
    public const string SeriesIdBasetype = "Series_Basetype";
    public const string IpProtectionBasetype = "IpProtection_Basetype";
    public const string IsOverloadValuesChecked = "IsOverloadValuesChecked";
    public const string RequiredRMSCurrent = "RequiredRMSCurrent";
    public const string RequiredMeanPower = "RequiredMeanPower";
    public const string RequiredMaxCurrent = "RequiredMaxCurrent";
    public const string RequiredMaxPower = "RequiredMaxPower";

    /// <summary>
    /// The DimSpecs keys add a "DimSpecs" prefix. They are separate keys from the
    /// DimensioningSpecifications key itself.
    /// </summary>
    public const string DimensioningSpecifications = "DimensioningSpecifications";
    public const string DimSpecsConsiderIGBTServiceLife = "DimSpecsConsiderIGBTServiceLife";
    public const string DimSpecsConsiderIGBTLowOutputFrequency = "DimSpecsConsiderIGBTLowOutputFrequency";
    public const string HasConfiguredCuaAdapter = "HasConfiguredCuaAdapter";
    /// <summary>
    /// The DqParticipant type and ID come as a pair, next to the "DqParticipant" container type in
    /// ConverterGraphContainerNames.
    /// </summary>
    public const string DqParticipantType = "DqParticipantType";
    public const string DqParticipantId = "DqParticipantId";
}
