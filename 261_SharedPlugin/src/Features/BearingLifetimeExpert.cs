/*
 * Declares the bearing lifetime expert toggle as one shared Feature object with a default mode and
 * an enabled mode, each built by the base Create from a fixed GUID. FeatureToggleState compares
 * the mode reported for Instance with EnabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// BSSIM 4057 REQ: BRJfuerVWarg - stellt die Funktionallität der Bessellagerberechnungsexperten sicher oder nicht.
    /// </summary>
    public class BearingLifetimeExpert : Feature
    {
        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("6c3a96eb-66f1-11e7-9598-0800200c9a66"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("6c3a96ec-66f1-11e7-9598-0800200c9a66"));

        public static BearingLifetimeExpert Instance { get; } = new BearingLifetimeExpert();

        public override Guid Id { get; } = Guid.Parse("6c3a96ed-66f1-11e7-9598-0800200c9a66");

        private BearingLifetimeExpert()
        {
        }
    }
}
