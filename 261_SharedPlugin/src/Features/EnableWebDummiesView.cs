/*
 * Declares the web dummies view toggle as a singleton Feature with fixed-GUID default and enabled
 * modes. FeatureToggleState turns it into a boolean that is true only for EnabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Dummy view feature.
    /// </summary>
    public class EnableWebDummiesView : Feature
    {
        private EnableWebDummiesView()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("30FD8551-4ED6-4A95-A939-8B1B75A3E059"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("C788A3F4-94B8-4C3E-8284-C7EE13576C55"));

        public static EnableWebDummiesView Instance { get; } = new EnableWebDummiesView();

        public override Guid Id => Guid.Parse("7D1BC0A4-2557-4C0F-B43A-5CEA7A6A3A9C");
    }
}
