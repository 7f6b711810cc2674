/*
 * Declares the internal toggle for geared 1FZ1 support as a singleton Feature. Its default and
 * enabled modes are built from fixed GUIDs, and FeatureToggleState reads it by comparing the
 * reported mode with EnabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Enables the functionality for supporting 1FZ1 gear motors from gear catalog.
    /// </summary>
    internal class EnableGeared1FZ1 : Feature
    {
        private EnableGeared1FZ1()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("A4A000E5-59C7-4F1E-863A-44D087A2AAF0"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("4F9BB9B7-3239-4E56-8FA2-F92007D31F24"));

        public static EnableGeared1FZ1 Instance { get; } = new EnableGeared1FZ1();

        public override Guid Id => Guid.Parse("4DB43EE7-96BA-4D3A-B641-B1C0D4A3D60F");
    }
}
