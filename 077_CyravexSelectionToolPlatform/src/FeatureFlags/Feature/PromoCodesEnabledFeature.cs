/*
 * Singleton feature definition for promo codes, holding a fixed id plus a default and an enabled
 * mode, each built from a fixed GUID.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Feature
{
    public class PromoCodesEnabledFeature : Cyravex.Shared.FeatureFlag.Feature
    {
        /// <summary>
        /// The private constructor leaves Instance as the sole instance.
        /// </summary>
        private PromoCodesEnabledFeature()
        {
        }

        public override Guid Id { get; } = Guid.Parse("f47417e1-269b-43a7-8e63-3e6c0faacf11");

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("8a91cd39-b5ed-4d6b-b17e-a2dfc046fe9c"));
        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("c850c569-6592-42fc-a394-9b0a6e87b52d"));

        /// <summary>
        /// Created after both static modes, following textual initializer order.
        /// </summary>
        public static PromoCodesEnabledFeature Instance { get; } = new PromoCodesEnabledFeature();
    }
}
