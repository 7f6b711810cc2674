/*
 * Constant names for a global-settings structure. Each value equals its field name with an Iec
 * suffix, except Name, whose value is GlobalSettingsIec.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.MainCircuit;

public struct StructureNames
{
    /// <summary>
    /// As public const strings, these values are compiled into calling assemblies, so changing a
    /// value needs those callers rebuilt.
    /// </summary>
    public struct GlobalSettings
    {
        public const string Name = "GlobalSettingsIec";

        public const string Starter = "StarterIec";

        public const string Fusing = "FusingIec";

        public const string OverloadRelay = "OverloadRelayIec";

        public const string ClassificationType = "ClassificationTypeIec";

        public const string ControlSupplyVoltageType = "ControlSupplyVoltageTypeIec";

        public const string ControlSupplyVoltage = "ControlSupplyVoltageIec";

        public const string Class = "ClassIec";

        public const string ConnectionType = "ConnectionTypeIec";

        public const string AmbientAirTemperatureInside = "AmbientAirTemperatureInsideIec";

        public const string NoOfLoadsInDuct = "NoOfLoadsInDuctIec";

        public const string CableInstallationMethod = "CableInstallationMethodIec";

        public const string CableType = "CableTypeIec";
    }
}
