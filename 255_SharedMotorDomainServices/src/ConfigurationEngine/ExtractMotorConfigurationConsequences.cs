/*
 * Reads configuration-engine consequences out of a key/value dictionary and packs them into result
 * objects: MotorConfigurationConsequences for general motor and gearbox values, and
 * LinearMotorConfigConsequences for three linear-motor integers. The overloads taking
 * IConfigurationStatus only walk to the PrimaryConsequenceDictionary and hand it to the dictionary
 * overloads. If the status or its ConfigurationConsequence is null, they pass null along instead.
 * The dictionary overloads read each value under its own key through the typed helpers of
 * CommonConfigurationConsequenceFunctions and pass the results to a constructor by position. The
 * class is static and keeps no state between calls.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.ConfigurationEngine;

/// <summary>
/// Extracts motor configuration consequences from the configuration engine.
/// </summary>
public static class ExtractMotorConfigurationConsequences
{
    /// <summary>
    /// Extracts motor configuration consequences from the Configurator Engine.
    /// </summary>
    /// <param name="configurationStatus">where the Configurator Engine stores all PrimaryConsequences.</param>
    public static MotorConfigurationConsequences ExtractConsequences(IConfigurationStatus configurationStatus)
    {
        // The null-conditional chain turns a null status or a null ConfigurationConsequence into a
        // null dictionary argument rather than an exception, so null handling is left to the
        // dictionary overload.
        return ExtractConsequences((IDictionary<string, object>?)configurationStatus
            ?.ConfigurationConsequence?.PrimaryConsequenceDictionary);
    }

    /// <summary>
    /// Extracts linear-specific motor configuration consequences from the Configurator Engine.
    /// </summary>
    /// <param name="configurationStatus">where the Configurator Engine stores all PrimaryConsequences.</param>
    public static LinearMotorConfigConsequences? ExtractConsequencesLinear(IConfigurationStatus configurationStatus)
    {
        // The argument is typed as a dictionary, so this call binds to the dictionary overload
        // below rather than to this method again.
        return ExtractConsequencesLinear((IDictionary<string, object>?)configurationStatus
            ?.ConfigurationConsequence?.PrimaryConsequenceDictionary);
    }

    /// <summary>
    /// Extracts linear-specific motor configuration consequences from a consequence dictionary.
    /// </summary>
    /// <param name="consequences">The configuration consequences dictionary.</param>
    public static LinearMotorConfigConsequences ExtractConsequencesLinear(
        IDictionary<string, object?>? consequences)
    {
        // Each of the three keys is read independently, so the order of these reads does not
        // affect the result.
        int? coverType = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.CoverType);

        int? heatsinkCountPerRow = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.HeatsinkCountPerRow);

        int? secondaryCoolingType = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.SecondaryCoolingType);

        // All three constructor parameters are int?, so swapping two arguments here would still
        // compile but would store values under the wrong properties.
        return new LinearMotorConfigConsequences(coverType, heatsinkCountPerRow, secondaryCoolingType);
    }

    /// <summary>
    /// Extracts motor configuration consequences from a generic consequence dictionary.
    /// </summary>
    /// <param name="consequences">The configuration consequences dictionary.</param>
    public static MotorConfigurationConsequences ExtractConsequences(
        this IDictionary<string, object>? consequences)
    {
        #region From Shared.Motor.DomainServices.Consequences
        // Every value is read under its own key with a helper matched to the target type
        // (SZDouble, int, bool, string or a list of ints). This method is an extension method on
        // the dictionary, so a consequences dictionary can call it directly.
        SZDouble? speedLimit = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.MaxRotationSpeedLimit);
        SZDouble? additionalInertia = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.AdditionalInertia);
        SZDouble? minPulseFrequency = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.MinPulseFrequency);
        SZDouble? maxPulseFrequency = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.MaxPulseFrequency);
        int? ipProtectionLevelMotor = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.IpProtectionLevelMotor);
        int? gearboxOil = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.GearboxOil);
        // The control modes come back as a list; MotorConfigurationConsequences compares this list
        // without regard to element order.
        List<int>? allowedControlModes = CommonConfigurationConsequenceFunctions.GetListIntLimit(
            consequences, ConfigurationConsequenceList.AllowedControlModes);
        string? brakeId = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.BrakeID);
        string? selectedGearboxAdapterId = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.SelectedGearboxAdapterID);
        // The diameter is read from the gearbox output-shaft key, while the length below comes
        // from a key without the gearbox prefix.
        SZDouble? shaftDiameter = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.GearboxOutputShaftDiameter);
        SZDouble? shaftLength = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(
            consequences, ConfigurationConsequenceList.OutputShaftLength);
        string? shaftType = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.GearboxOutputShaftType);
        int? shaftSealing = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.OutputShaftSealing);
        string? mountingType = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.GearboxMountingType);
        int? gearboxReinforcedBearing = CommonConfigurationConsequenceFunctions.GetIntLimit(
            consequences, ConfigurationConsequenceList.GearboxReinforcedBearing);
        string? gearboxShortDescription = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.GearboxShortDescription);
        // The converter's order number is stored under the FrequencyConverter key.
        string? frequencyConverterOrderNumber = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.FrequencyConverter);
        bool? isDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(
            consequences, ConfigurationConsequenceList.IsDriveTrain);
        string? atexLabel = CommonConfigurationConsequenceFunctions.GetStringLimit(
            consequences, ConfigurationConsequenceList.ATEXlabel);
        #endregion

        // Arguments are positional and must follow the constructor's parameter order, not the
        // order of the reads above. For example, allowedControlModes is read after gearboxOil but
        // is passed fifth, before ipProtectionLevelMotor. Many neighbours share a type (string?,
        // int?, SZDouble?), so a swap compiles silently.
        return new MotorConfigurationConsequences(
            speedLimit, additionalInertia, minPulseFrequency, maxPulseFrequency, allowedControlModes,
            ipProtectionLevelMotor, gearboxOil, brakeId, selectedGearboxAdapterId, shaftDiameter, shaftLength,
            shaftType, shaftSealing, mountingType, gearboxReinforcedBearing, gearboxShortDescription,
            frequencyConverterOrderNumber, isDriveTrain, atexLabel);
    }
}

/// <summary>
/// Linear-specific configuration consequences extracted from the Configurator Engine.
/// </summary>
public class LinearMotorConfigConsequences
{
    /// <summary>
    /// Gets the cover type from the configuration consequences.
    /// </summary>
    public int? CoverType { get; }

    /// <summary>
    /// Gets the heat sink count per row from the configuration consequences.
    /// </summary>
    public int? HeatsinkCountPerRow { get; }

    /// <summary>
    /// Gets the secondary cooling type from the configuration consequences.
    /// </summary>
    public int? SecondaryCoolingType { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="LinearMotorConfigConsequences"/> class.
    /// </summary>
    public LinearMotorConfigConsequences(
        int? coverType, int? heatsinkCountPerRow, int? secondaryCoolingType)
    {
        // The values are stored unchanged with no range check, so a null from extraction stays
        // null on the property.
        CoverType = coverType;
        HeatsinkCountPerRow = heatsinkCountPerRow;
        SecondaryCoolingType = secondaryCoolingType;
    }
}
