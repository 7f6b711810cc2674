using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Schaltet die Funktionallität für die Unterstützung von der CU3203-Artikeln ab oder an.
    /// </summary>
    public class EnableCU3203 : Feature
    {
        private EnableCU3203()
        {
        }

        /// <summary>
        /// Mode Guids must stay unique; FeatureToggleState treats the feature as on only when the
        /// service returns EnabledMode.
        /// </summary>
        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("8845E672-9F8E-4078-8F6F-49DD57ECAC01"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("17F7F37F-2917-4026-945D-8545CF8D6EEC"));

        public static EnableCU3203 Instance { get; } = new EnableCU3203();

        /// <summary>
        /// Feature identity, rebuilt from the string on every read but always equal.
        /// </summary>
        public override Guid Id => Guid.Parse("260EC351-F825-478C-A9B1-ED40E36D8F4D");
    }
}
