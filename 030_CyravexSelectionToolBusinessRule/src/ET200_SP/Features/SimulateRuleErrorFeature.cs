/*
 * Feature flag singleton identified by a fixed Guid. DefaultMode and EnabledMode are created
 * through Create from their own fixed Guids, and Instance is the single object the private
 * constructor allows.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Features;

public class SimulateRuleErrorFeature : Feature
{
    private SimulateRuleErrorFeature()
    {
    }

    public static FeatureMode DefaultMode { get; } =
        Create(new Guid("{27DC545C-01A6-4EBA-B50B-05EB447F1E9D}"));

    public static FeatureMode EnabledMode { get; } =
        Create(new Guid("{CA798B69-0CA8-43E2-96C0-5889E695D866}"));

    public override Guid Id { get; } = new Guid("{EE56F683-5905-4631-B2E7-A98A7D6B7048}");

    public static SimulateRuleErrorFeature Instance { get; } =
        new SimulateRuleErrorFeature();
}
