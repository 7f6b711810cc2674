/*
 * Immutable holder for the values a configuration engine reports for a converter: control mode,
 * protection level, reactor or filter choice, filter types, brake parts, output and pulse
 * frequency limits, and the selected control unit, power modules and option modules. The
 * constructor copies each argument unchanged into a get-only property, with one exception:
 * selectedPMs arrives as a single "|"-separated string and is split into the SelectedPMs sequence.
 * Instances are produced by ExtractConverterConfigurationConsequences.ExtractDimensioningData,
 * which reads every value from the consequence dictionary.
 */
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.ConfigurationConsequences;

public class ConverterConfigurationConsequences
{
    public int? ControlMode { get; }

    public int? IpProtectionLevel { get; }

    public string OutputReactorOrFilter { get; }

    public int? OutputReactorOrFilterType { get; }

    public string BrakeRelais { get; }

    public int? InternalFilterType { get; }

    public int? ExternalFilterType { get; }

    public string ControlUnit { get; }

    public SZDouble? MaxOutputFrequencyLimit { get; }

    public SZDouble? MaxPulseFrequency { get; }

    public SZDouble? MinPulseFrequency { get; }

    public string BrakeId { get; }

    public string BrakingResistorId { get; }

    public string BrakingModuleId { get; }

    public bool? SelectedVpm { get; }

    public string Vpm { get; }

    public string SelectedCU { get; }

    /// <summary>
    /// Never null after construction: it is an empty list when the source string was null or empty,
    /// otherwise the pieces of that string between "|" separators.
    /// </summary>
    public IEnumerable<string> SelectedPMs { get; }

    public string Vsm4Motor { get; }

    public string SelectedFirstTm31 { get; }

    public string SelectedSecondTm31 { get; }

    public string SelectedFirstTm150 { get; }

    public string SelectedSecondTm150 { get; }

    public string SelectedThirdTm150 { get; }

    public string SelectedFourthTm150 { get; }

    public string SelectedTm54F { get; }

    public string SelectedSmc10 { get; }

    public string SelectedSmc20 { get; }

    public string SelectedFirstSmc30 { get; }

    public string SelectedSecondSmc30 { get; }

    /// <summary>
    /// Most adjacent parameters share the type string or int?, so the compiler cannot catch two
    /// swapped arguments. The caller's argument order must match this list exactly, or values land
    /// in the wrong properties silently.
    /// </summary>
    public ConverterConfigurationConsequences(
        int? controlMode,
        int? ipProtectionLevel,
        string outputReactorOrFilter,
        int? outputReactorOrFilterType,
        string brakeRelais,
        int? internalFilterType,
        int? externalFilterType,
        string controlUnit,
        SZDouble? maxOutputFrequencyLimit,
        SZDouble? maxPulseFrequency,
        SZDouble? minPulseFrequency,
        string brakeId,
        string brakingResistorId,
        string brakingModuleId,
        bool? selectedVpm,
        string vpm,
        string selectedCU,
        string selectedPMs,
        string vsm4Motor,
        string selectedFirstTm31,
        string selectedSecondTm31,
        string selectedFirstTm150,
        string selectedSecondTm150,
        string selectedThirdTm150,
        string selectedFourthTm150,
        string selectedTm54F,
        string selectedSmc10,
        string selectedSmc20,
        string selectedFirstSmc30,
        string selectedSecondSmc30)
    {
        ControlMode = controlMode;
        IpProtectionLevel = ipProtectionLevel;
        OutputReactorOrFilter = outputReactorOrFilter;
        OutputReactorOrFilterType = outputReactorOrFilterType;
        BrakeRelais = brakeRelais;
        InternalFilterType = internalFilterType;
        ExternalFilterType = externalFilterType;
        ControlUnit = controlUnit;
        MaxOutputFrequencyLimit = maxOutputFrequencyLimit;
        MaxPulseFrequency = maxPulseFrequency;
        MinPulseFrequency = minPulseFrequency;
        BrakeId = brakeId;
        BrakingResistorId = brakingResistorId;
        BrakingModuleId = brakingModuleId;
        SelectedVpm = selectedVpm;
        Vpm = vpm;
        SelectedCU = selectedCU;

        // Starts as an empty list so consumers can enumerate SelectedPMs without a null check when
        // no power modules were reported.
        SelectedPMs = new List<string>();
        if (!string.IsNullOrEmpty(selectedPMs))
        {
            // Split without options keeps empty entries: "A|B" gives ["A","B"], "A||B" gives
            // ["A","","B"] and "A|" gives ["A",""]. The result is a string array, not the List
            // assigned above.
            SelectedPMs = selectedPMs.Split("|");
        }

        Vsm4Motor = vsm4Motor;
        SelectedFirstTm31 = selectedFirstTm31;
        SelectedSecondTm31 = selectedSecondTm31;
        SelectedFirstTm150 = selectedFirstTm150;
        SelectedSecondTm150 = selectedSecondTm150;
        SelectedThirdTm150 = selectedThirdTm150;
        SelectedFourthTm150 = selectedFourthTm150;
        SelectedTm54F = selectedTm54F;
        SelectedSmc10 = selectedSmc10;
        SelectedSmc20 = selectedSmc20;
        SelectedFirstSmc30 = selectedFirstSmc30;
        SelectedSecondSmc30 = selectedSecondSmc30;
    }
}
