/*
 * Holds three values set only by the constructor and exposed through get-only properties: an
 * optional efficiency class, a power class and a shaft height.
 */
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.MagicFuzzyDimensioningSpecifications;

public class MagicFuzzyDimensioningSpecificationData
{
    /// <summary>
    /// Arguments are stored as given without checks, so a null efficiency class or any double
    /// passes through unchanged.
    /// </summary>
    public MagicFuzzyDimensioningSpecificationData(EfficiencyClass? relevantEfficiencyClass, double powerClass, double shaftHeight)
    {
        RelevantEfficiencyClass = relevantEfficiencyClass;
        PowerClass = powerClass;
        ShaftHeight = shaftHeight;
    }

    public EfficiencyClass? RelevantEfficiencyClass { get; }
    public double PowerClass { get; }
    public double ShaftHeight { get; }
}
