using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Calculation.Failsafe.Features;

/// <summary>
/// This feature can be enabled for rolling out the new calculations for failsafe devices.
/// This feature breaks previous calculation results.
/// </summary>
public class NewFailsafeCalculationsFeature : Feature
{
    /// <summary>
    /// A private constructor keeps Instance as the only object of this feature.
    /// </summary>
    private NewFailsafeCalculationsFeature()
    {
    }

    /// <summary>
    /// Instance of the <see cref="NewFailsafeCalculationsFeature" />.
    /// </summary>
    public static NewFailsafeCalculationsFeature Instance { get; } = new();

    /// <inheritdoc/>
    public override Guid Id { get; } = Guid.Parse("06D2878C-01DE-4E1C-BDBF-5DB0F5FF3081");

    /// <summary>
    /// Contains the mode of disabled new failsafe calculations.
    /// This is the development mode to ensure an easier understanding of enabled or disabled.
    /// <br />
    /// <b>The id represents the search token. The same token here and in the settings will result in being enabled.</b>
    /// </summary>
    public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("6030E8F7-CACA-42F1-AF1B-5E0DCDAA39F9"));

    /// <summary>
    /// Contains the mode of enabled new failsafe calculations.
    /// This will activate the new rules.
    /// <br />
    /// <b>The id represents the search token. The same token here and in the settings will result in being enabled.</b>
    /// </summary>
    public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("4158F4C2-0FF8-4220-8F5E-58DDE3DA26DE"));
}
