/*
 * Declares the potential-distribution feature flag as a singleton with a fixed Id and two fixed
 * modes. PotentialDistributionModuleFilter reads the feature's current mode and hides the
 * PotentialDistribution module only when it equals DisabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter.Features
{
    public class PotentialDistributionModuleFeature : Feature
    {
        private PotentialDistributionModuleFeature() { }

        public override Guid Id { get; } = Guid.Parse("56fc1b09-6763-49a3-be66-58847a811c7c");
        public static PotentialDistributionModuleFeature Instance { get; } = new PotentialDistributionModuleFeature();
        public static FeatureMode DefaultMode { get; } = Create(new Guid("e40b4ec7-b50e-4cbc-8c90-866f1b73d83d"));
        public static FeatureMode DisabledMode { get; } = Create(new Guid("1247d4c7-9528-4d8c-9ed2-872ab17020bc"));
    }
}
