/*
 * Declares an internal control supply module toggle. It is a single Instance with its own Id, plus
 * default and enabled modes that the base Create builds from fixed GUIDs.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    internal class ControlSupplyModule : Feature
    {
        private ControlSupplyModule() { }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("440B342B-9F77-4917-B1D3-2FA5CF9B46DF"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("40120F9C-59E5-4CAB-BEB1-D3000683D97C"));

        public static ControlSupplyModule Instance { get; } = new();

        public override Guid Id => Guid.Parse("19581F0F-1266-421C-BF30-867D69FB2D13");
    }
}
