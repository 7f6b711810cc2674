/*
 * Declares a feature flag with a fixed Guid identity and two modes, exposed through a single
 * shared instance.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Calculation.IoSystems.Features;

internal class LoadVoltageInLimitsForSpFeature : Feature
{
    public override Guid Id { get; } = new("22265dae-1623-4883-8e46-16bd8676c47b");

    /// <summary>
    /// The private constructor keeps Instance the only object of this type.
    /// </summary>
    private LoadVoltageInLimitsForSpFeature() { }

    public static FeatureMode DefaultMode { get; } = Create(new Guid("5a917391-2cd2-4afa-97fc-a714887001a2"));
    public static FeatureMode EnabledMode { get; } = Create(new Guid("da77a4b7-9d39-4c40-b6b5-2513b70f8d6e"));
    public static LoadVoltageInLimitsForSpFeature Instance { get; } = new();
}
