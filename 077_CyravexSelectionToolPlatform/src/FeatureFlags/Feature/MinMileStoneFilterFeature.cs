/*
 * Singleton feature definition with a fixed id and two modes, default and enabled, each made from
 * a fixed GUID by the inherited Create.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Feature
{
    public class MinMileStoneFilterFeature : Cyravex.Shared.FeatureFlag.Feature
    {

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private MinMileStoneFilterFeature()
        {
        }

        public override Guid Id { get; } = Guid.Parse("66724ac2-7acc-4c8b-b45c-1a37bda373c9");

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("f3c53615-2fcb-432d-b70b-7e0bf0df2cd0"));
        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("b5f6fd53-a7b3-48a9-8980-7d6fa33805e1"));

        /// <summary>
        /// Static initializers run in textual order, so both modes exist before Instance is built.
        /// </summary>
        public static MinMileStoneFilterFeature Instance { get; } = new MinMileStoneFilterFeature();
    }
}
