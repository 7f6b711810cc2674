/*
 * Turns a configuration engine result into a ConverterConfigurationConsequences object. Three
 * ExtractDimensioningData overloads form a chain: the status overload takes its
 * ConfigurationConsequence, and the consequence overload takes its PrimaryConsequenceDictionary.
 * Both use null-conditional access, so a null at any step reaches the dictionary overload as a
 * null dictionary. The dictionary overload reads thirty keys from ConfigurationConsequenceList
 * through the typed getters of CommonConfigurationConsequenceFunctions. It passes the values
 * positionally to the ConverterConfigurationConsequences constructor. What a getter returns for a
 * null dictionary or a missing key is decided by CommonConfigurationConsequenceFunctions.
 */
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.ConfigurationConsequences;

public class ExtractConverterConfigurationConsequences
{
    /// <summary>
    /// Entry point for a complete configuration status; a null status is not rejected here but
    /// forwarded as a null consequence.
    /// </summary>
    public static ConverterConfigurationConsequences ExtractDimensioningData(IConfigurationStatus configurationStatus)
    {
        return ExtractDimensioningData(configurationStatus?.ConfigurationConsequence);
    }

    /// <summary>
    /// Only the primary consequence dictionary is read; any other content of the consequence object
    /// is ignored by this extraction.
    /// </summary>
    public static ConverterConfigurationConsequences ExtractDimensioningData(IConfigurationConsequence configurationConsequence)
    {
        return ExtractDimensioningData(configurationConsequence?.PrimaryConsequenceDictionary);
    }

    /// <summary>
    /// Each value is read independently by key. A missing entry affects only its own property, and
    /// the constructor receives whatever the typed getter returned for it.
    /// </summary>
    public static ConverterConfigurationConsequences ExtractDimensioningData(IDictionary<string, object> configurationConsequence)
    {
        var controlMode = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.ControlMode);
        // The IpProtectionLevelFrequencyConverter key supplies the IpProtectionLevel property.
        var ipProtectionLevelFrequencyConverter = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.IpProtectionLevelFrequencyConverter);
        var selectedOutputReactorOrFilter = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.OutputReactorOrFilter);
        var outputReactorOrFilterType = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.OutputReactorOrFilterType);
        // The key is BrakeRelays while the resulting property is BrakeRelais; both spellings must
        // be kept as they are.
        var selectedBrakeRelais = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BrakeRelays);
        // The InputFilterType key supplies the InternalFilterType property.
        var selectedInternalFilterType = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.InputFilterType);
        var selectedExternalFilterType = CommonConfigurationConsequenceFunctions.GetIntLimit(configurationConsequence, ConfigurationConsequenceList.ExternalFilterType);
        var selectedControlUnit = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.ControlUnit);
        // The three frequency values come back as nullable SZDouble, so they keep the significance
        // type instead of being reduced to plain doubles.
        var maxOutputFrequencyLimit = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(configurationConsequence, ConfigurationConsequenceList.MaxOutputFrequencyLimit);
        var maxPulseFrequency = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(configurationConsequence, ConfigurationConsequenceList.MaxPulseFrequency);
        var minPulseFrequency = CommonConfigurationConsequenceFunctions.GetSzDoubleLimit(configurationConsequence, ConfigurationConsequenceList.MinPulseFrequency);
        var brakeId = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BrakeID);
        var brakingResistorId = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BrakingResistorID);
        var brakingModuleId = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.BrakingModuleID);
        var selectedVpm = CommonConfigurationConsequenceFunctions.GetBoolLimit(configurationConsequence, ConfigurationConsequenceList.Selected_VPM);
        var vpm = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.VPM);
        var selectedCU = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_CU);
        // Read as one raw string; the ConverterConfigurationConsequences constructor splits it on
        // "|" into the SelectedPMs list.
        string selectedPMs = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_PMs);
        string vsm4Motor = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.VSM4Motor);
        string selectedFirstTm31 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM31_1);
        string selectedSecondTm31 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM31_2);
        string selectedFirstTm150 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM150_1);
        string selectedSecondTm150 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM150_2);
        string selectedThirdTm150 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM150_3);
        string selectedFourthTm150 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM150_4);
        // The local names carry DriveMmcModule, but these values feed the SelectedTm54F,
        // SelectedSmc10, SelectedSmc20, SelectedFirstSmc30 and SelectedSecondSmc30 properties.
        string selectedDriveMmcModuleTm54F = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_TM54F);
        string selectedDriveMmcModuleSmc10 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_SMC10);
        string selectedDriveMmcModuleSmc20 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_SMC20);
        string selectedDriveMmcModuleSmc301 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_SMC30_1);
        string selectedDriveMmcModuleSmc302 = CommonConfigurationConsequenceFunctions.GetStringLimit(configurationConsequence, ConfigurationConsequenceList.Selected_SMC30_2);

        // The thirty values are passed by position. Their order must follow the constructor's
        // parameter list, since swapping two string locals would still compile.
        return new ConverterConfigurationConsequences(
            controlMode,
            ipProtectionLevelFrequencyConverter,
            selectedOutputReactorOrFilter,
            outputReactorOrFilterType,
            selectedBrakeRelais,
            selectedInternalFilterType,
            selectedExternalFilterType,
            selectedControlUnit,
            maxOutputFrequencyLimit,
            maxPulseFrequency,
            minPulseFrequency,
            brakeId,
            brakingResistorId,
            brakingModuleId,
            selectedVpm,
            vpm,
            selectedCU,
            selectedPMs,
            vsm4Motor,
            selectedFirstTm31,
            selectedSecondTm31,
            selectedFirstTm150,
            selectedSecondTm150,
            selectedThirdTm150,
            selectedFourthTm150,
            selectedDriveMmcModuleTm54F,
            selectedDriveMmcModuleSmc10,
            selectedDriveMmcModuleSmc20,
            selectedDriveMmcModuleSmc301,
            selectedDriveMmcModuleSmc302);
    }
}
