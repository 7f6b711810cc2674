/*
 * Describes one converter control unit. It holds safety data (integrated functions, maximum SIL
 * level, encoder setups), motion and numerical control, control methods, fieldbus and encoder
 * limits. FreqConvCombinationDb rows point to it through ControlUnitId.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.PortfolioSelection;

public class FreqConvControlUnitDb
{
    public int Id { get; set; }

    public string? Description { get; set; }

    /// <summary>
    /// Nullable, as are NumericalControlType and Fieldbus, so a unit may carry no value for them.
    /// </summary>
    public SafetyFunctionDb? IntegratedSafety { get; set; }

    public bool ShowAtSafetySelection { get; set; }

    public SafetyIntegratedLevelDb MaxSILLevel { get; set; }

    public bool SafetyEncoderless { get; set; }

    public bool SafetySingleEncoderSystem { get; set; }

    public bool SafetyDoubleEncoderSystem { get; set; }

    public TechnologyMotionControlDb MotionControl { get; set; }

    public TechnologyNumericalControlTypeDb? NumericalControlType { get; set; }

    public ControlMethodDb SupportedControlMethods { get; set; }

    public TechnologyFieldbusDb? Fieldbus { get; set; }

    public bool DirectMachineEncoderSupported { get; set; }

    /// <summary>
    /// A plain int, so a unit with no encoder limit set reads as 0.
    /// </summary>
    public int MaxEncoderCount { get; set; }

    public bool DQHubAllowed { get; set; }
}
