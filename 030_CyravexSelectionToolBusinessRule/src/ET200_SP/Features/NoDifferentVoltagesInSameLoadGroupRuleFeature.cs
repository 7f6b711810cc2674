/*
 * Feature flag singleton, identified by a fixed Guid, with default and enabled modes built through
 * Create; the private constructor makes Instance the only object.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Features;

public class NoDifferentVoltagesInSameLoadGroupRuleFeature : Feature
{
    private NoDifferentVoltagesInSameLoadGroupRuleFeature()
    {
        // Do nothing
    }

    public static FeatureMode DefaultMode { get; } =
        Create(new Guid("97ed15e2-e03d-4228-aff0-e39347310dcc"));

    public static FeatureMode EnabledMode { get; } =
        Create(new Guid("1156b06e-839e-43d5-b35a-958ca1316d95"));

    public override Guid Id { get; } = new Guid("7e4f3bf3-996e-4d21-98e4-c30ac5b76f42");

    public static NoDifferentVoltagesInSameLoadGroupRuleFeature Instance { get; } =
        new NoDifferentVoltagesInSameLoadGroupRuleFeature();
}
