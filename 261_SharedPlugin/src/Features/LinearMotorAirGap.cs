/*
 * Declares the internal linear motor air gap toggle as a singleton Feature. Its Id is an instance
 * initializer, so it is parsed once for the single Instance, and its two modes come from fixed
 * GUIDs.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// LFM-Luftabstandsberechung
    /// </summary>
    internal class LinearMotorAirGap : Feature
    {
        public override Guid Id { get; } = Guid.Parse("FEE8CB2D-ABFA-495B-82F7-13C50C8E7C08");

        private LinearMotorAirGap()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("7C852BFA-8489-4309-A81D-50DFB901D34A"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("DDB7A6F3-7DCD-4EE5-B198-03989600DE7E"));

        public static LinearMotorAirGap Instance { get; } = new LinearMotorAirGap();
    }
}
