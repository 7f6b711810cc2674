/*
 * Singleton feature definition for release mode, with a fixed id and a default and an enabled
 * mode, each built from a fixed GUID.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Feature
{
    public class ReleaseModeFeature : Cyravex.Shared.FeatureFlag.Feature
    {
        /// <summary>
        /// Private, so only the static Instance exists.
        /// </summary>
        private ReleaseModeFeature()
        {
        }

        public override Guid Id { get; } = Guid.Parse("a19b584c-4f34-4e61-9033-237844befb52");

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("19335c43-e51e-4e44-b127-ed0a89df83c5"));
        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("a6bcdc4c-8959-4c09-99d0-f678055c2320"));

        /// <summary>
        /// Initialized last, after both modes, in textual order.
        /// </summary>
        public static ReleaseModeFeature Instance { get; } = new ReleaseModeFeature();
    }
}
