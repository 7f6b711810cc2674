// New3RM1ApiFeature: the feature flag that switches the 3RM1 configurator page to the new configurator route.
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Feature
{
    /// <summary>
    /// Off (DefaultMode) unless the feature service enables it; RouteModifier picks the route by its mode.
    /// </summary>
    public class New3RM1ApiFeature : Cyravex.Shared.FeatureFlag.Feature
    {
        private New3RM1ApiFeature()
        {
        }

        public override Guid Id { get; } = Guid.Parse("3f0e6b1c-5d0a-4c1e-9b8e-2a7d4c6f3e91");

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("8a2d5e47-1c3b-4f6a-a0d9-7e5b2c1f4d38"));
        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("c6b9e2f1-4a7d-4e3c-8f1b-9d0a5e7c2b64"));

        public static New3RM1ApiFeature Instance { get; } = new New3RM1ApiFeature();
    }
}
