/*
 * Declares a feature flag with a fixed id as a singleton, since the constructor is private, and
 * two feature modes built from fixed ids through Create.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.data.AI.Nectar;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Prism.SelectionTool.data.AI;

public class SmartAssistantImplementationFeature : Feature
{
    private SmartAssistantImplementationFeature() { }

    public override Guid Id { get; } = Guid.Parse("6358CCEF-F6E4-46E4-B95C-33A0B192E00E");
    public static SmartAssistantImplementationFeature Instance { get; } = new();
    public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("59F3A371-A4CF-4CDD-87FE-F1B32A6CDBB8"));
    public static FeatureMode NectarMode { get; } = Create(Guid.Parse("2FB8726B-F2AA-4E18-87EB-C271E919C9D5"));
}
