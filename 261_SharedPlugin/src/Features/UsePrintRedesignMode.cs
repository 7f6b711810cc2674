/*
 * Declares the print redesign mode toggle as a singleton Feature with fixed-GUID modes.
 * FeatureToggleState reports it as true only when the service returns EnabledMode for Instance.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Macht den Print-Redesign-Modus auswählbar.
    /// </summary>
    public class UsePrintRedesignMode : Feature
    {
        public override Guid Id { get; } = Guid.Parse("88CF347F-1A56-43C4-9F19-1476D9C6EFBF");

        private UsePrintRedesignMode()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("6E499888-D038-4458-9B2E-A8888171DFA9"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("3D74BCFF-2032-4E38-9628-53A9DF40277F"));

        public static UsePrintRedesignMode Instance { get; } = new UsePrintRedesignMode();
    }
}
