using System.Text;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CableDimensioning.Calculation;

/// <summary>
/// Arguments for cable dimensioning calculation
/// </summary>
public class CableDimensioningArgs
{
    /// <param name="sectionsSpecificArgs">additional arguments for each Section (Inside, Outside)</param>
    /// <param name="maxShortCircuitCurrent">maximum short-circuit current [A]</param>
    /// <param name="frequency">network frequency [Hz]</param>
    /// <param name="feederRatedVoltage">rated voltage [V]</param>
    /// <param name="poleCountOfLoad">e.g. single/three phase</param>
    /// <param name="deltaU">maximum permissible voltage drop for power cable at nominal current [%]</param>
    public CableDimensioningArgs(IReadOnlyCollection<CableSectionSpecificArgsIec> sectionsSpecificArgs,
        double maxShortCircuitCurrent,
        int frequency,
        int feederRatedVoltage,
        PoleCount poleCountOfLoad,
        double deltaU,
        double shortCircuitTripCurrent,
        double i2tFactor,
        double? i2tFactor_Tripping)
    {
        // MinProspectiveShortCircuitCurrent is not set here and stays 0 unless assigned
        // afterwards.
        SectionsSpecificArgs = sectionsSpecificArgs;
        MaxProspectiveShortCircuitCurrent = maxShortCircuitCurrent;
        I2t_Factor = i2tFactor;
        // Null means the startup condition check is skipped and passes.
        I2t_Factor_StartupConditionStep = i2tFactor_Tripping;
        Frequency = frequency;
        FeederRatedVoltage = feederRatedVoltage;
        PoleCountOfLoad = poleCountOfLoad;
        DeltaU = deltaU;
        ShortCircuitTripCurrent = shortCircuitTripCurrent;
    }

    /// <summary>
    /// additional arguments for each Section (Inside, Outside)
    /// </summary>
    public IReadOnlyCollection<CableSectionSpecificArgsIec> SectionsSpecificArgs { get; }

    /// <summary>
    /// maximum short-circuit current [A]
    /// </summary>
    public double MaxProspectiveShortCircuitCurrent { get; set; }

    /// <summary>
    /// minimum short-circuit current [A]
    /// </summary>
    public double MinProspectiveShortCircuitCurrent { get; set; }

    /// <summary>
    /// current limiter factor for short circuit current
    /// </summary>
    public double I2t_Factor { get; set; }

    /// <summary>
    /// current limiter factor for reduced short circuit current I2t during short circuit tripping
    /// </summary>
    public double? I2t_Factor_StartupConditionStep { get; set; }

    /// <summary>
    /// network frequency [Hz]
    /// </summary>
    public int Frequency { get; set; }

    /// <summary>
    /// rated voltage [V]
    /// </summary>
    public int FeederRatedVoltage { get; set; }

    /// <summary>
    /// e.g. single/three phase
    /// </summary>
    public PoleCount PoleCountOfLoad { get; set; }

    /// <summary>
    /// maximum permissible voltage drop for power cable at nominal current [%]
    /// </summary>
    public double DeltaU { get; set; }

    /// <summary>
    /// Trip current of the short-circuit protection [A], as given by the caller.
    /// </summary>
    public double ShortCircuitTripCurrent { get; set; }

    /// <summary>
    /// Gets the debug string that dumps all arguments (which are relevant for the calculation) for a cable dimensioning calculation
    /// </summary>
    public string GetDebugString()
    {
        var sb = new StringBuilder();
        sb.Append("Args: ");
        sb.Append($"U: {FeederRatedVoltage}, ");
        sb.Append($"{nameof(Frequency)}: {Frequency}, ");
        sb.Append($"Poles: {PoleCountOfLoad}, ");
        sb.Append($"{nameof(MaxProspectiveShortCircuitCurrent)}: {MaxProspectiveShortCircuitCurrent}, ");
        sb.Append($"{nameof(MinProspectiveShortCircuitCurrent)}: {MinProspectiveShortCircuitCurrent}, ");
        sb.Append($"I2t: {I2t_Factor}, ");
        sb.Append($"I2t(Startup): {I2t_Factor_StartupConditionStep}, ");
        sb.Append($"{nameof(DeltaU)}: {DeltaU}, ");
        sb.Append($"{nameof(ShortCircuitTripCurrent)}: {ShortCircuitTripCurrent}, ");
        // Sections come one per line after the scalar arguments.
        if (SectionsSpecificArgs != null)
        {
            foreach (var section in SectionsSpecificArgs)
            {
                // Each section writes its own fields through AddToStringBuilder.
                sb.Append("\n");
                section.AddToStringBuilder(sb);
            }
        }
        return sb.ToString();
    }
}
