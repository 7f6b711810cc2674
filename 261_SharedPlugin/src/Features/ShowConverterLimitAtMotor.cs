using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// The calculation of converter limit value is performed in len (maximal current of converter, V_converter_max) as well as in linefed_calculation (converter mains limit value) at different places in the drivecode. This may cause a deviation.
    /// </summary>
    internal class ShowConverterLimitAtMotor : Feature
    {
        /// <summary>
        /// The identity under which the feature service stores this switch's mode; changing it
        /// loses any stored choice.
        /// </summary>
        public override Guid Id { get; } = Guid.Parse("A5D3EC49-2210-4ad0-BEB7-F0475ADF1F13");

        private ShowConverterLimitAtMotor()
        {
        }

        /// <summary>
        /// Mode Guids must stay unique; FeatureToggleState treats the feature as on only when the
        /// service returns EnabledMode.
        /// </summary>
        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("EEA1DAAE-DA31-47ce-81EF-09799EA75AE2"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("9D3923E3-07B2-4a02-A807-1869194A2909"));

        /// <summary>
        /// Only access point, since the constructor is private.
        /// </summary>
        public static ShowConverterLimitAtMotor Instance { get; } = new ShowConverterLimitAtMotor();
    }
}
