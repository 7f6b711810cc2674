/*
 * Converts three inputs into the values the configuration engine takes.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.CommonUIPrinting;
using Shared.Common.Infrastructure.Commons.ConfigContextMapper.Interfaces;

namespace Desktop.Common.Infrastructure.Commons.ConfigContextMapper;

/// <summary>
/// PulseFrequency accepts thirteen listed inputs and returns each divided by 1000, so 1250 gives
/// 1.25, and it throws NotSupportedException for anything else. ReluctanceMotorSupport is true only
/// for MotorSolution.Rm, and RegenerativeMode falls back to 0 when GetValue yields null.
/// </summary>
public class FreqConvConfigContexts : IFreqConvConfigContexts
{
    /// <inheritdoc />
    public double PulseFrequency(int pulseFrequency) => pulseFrequency switch
    {
        1000 => 1.0,
        1250 => 1.25,
        2000 => 2.0,
        2500 => 2.5,
        4000 => 4.0,
        5000 => 5.0,
        6000 => 6.0,
        7500 => 7.5,
        8000 => 8.0,
        10000 => 10.0,
        12000 => 12.0,
        14000 => 14.0,
        16000 => 16.0,
        _ => throw new NotSupportedException("The PulseFrequency input not supported by Configuration Engine")
    };
    /// <inheritdoc />
    public bool ReluctanceMotorSupport(MotorSolution motorSolution) => motorSolution == MotorSolution.Rm;
    /// <inheritdoc />
    public int RegenerativeMode(TechnologyRegenerativeBrake technologyRegenerativeBrake) => technologyRegenerativeBrake.GetValue() ?? 0;
}
