/*
 * Declares the internal multi-axis redesign toggle. A private constructor and a static Instance
 * give one shared object, and the default and enabled modes are created from fixed GUIDs.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Feature to support MultiAxis redesigned cards.
    /// </summary>
    internal class MultiAxisRedesign : Feature
    {
        private MultiAxisRedesign()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("E32D1DCF-C34E-462B-8EB6-CD4C60EA2847"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("F4310250-F29D-492A-9E65-545386FBECEF"));

        public static MultiAxisRedesign Instance { get; } = new MultiAxisRedesign();

        public override Guid Id => Guid.Parse("B91A3246-D696-48E2-BAAB-6F04470C0EDB");
    }
}
