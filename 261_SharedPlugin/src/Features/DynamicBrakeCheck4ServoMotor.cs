using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Der DBR-Widerstand wird zu den len-Anforderungen des Servomotors hinzugefügt.
    /// Die Bremsenergie hängt von der Spannung ab, sodass es nur einen Bremswiderstand für den Servomotor geben kann.
    /// </summary>
    internal class DynamicBrakeCheck4ServoMotor : Feature
    {
        /// <summary>
        /// The identity under which the feature service stores this switch's mode; changing it
        /// loses any stored choice.
        /// </summary>
        public override Guid Id { get; } = Guid.Parse("875EE99B-6872-4D80-88D2-DD3BC646E10C");

        private DynamicBrakeCheck4ServoMotor()
        {
        }

        /// <summary>
        /// Default mode for the DynamicBrakeCheck4ServoMotor feature.
        /// When this is active, the dynamic brake will not be added to servo motor RES.
        /// </summary>
        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("6FB1ADDA-F1AF-4AE8-990A-EF7F5533970E"));

        /// <summary>
        /// Enabled mode for the DynamicBrakeCheck4ServoMotor feature.
        /// When this is active, the dynamic brake will be added to servo motor RES.
        /// </summary>
        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("4C414284-6B64-45B7-8BA7-ABE102DC1C32"));

        /// <summary>
        /// Only access point, since the constructor is private; FeatureToggleState queries the mode
        /// through this instance.
        /// </summary>
        public static DynamicBrakeCheck4ServoMotor Instance { get; } = new DynamicBrakeCheck4ServoMotor();
    }
}
