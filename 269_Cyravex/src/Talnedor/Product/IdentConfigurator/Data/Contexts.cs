/*
 * Collects the context names the configurator uses as string constants and gathers all of them in
 * one set for membership checks. The values are mostly dotted paths built from a cable family,
 * then Preassembled or Unassembled, then Cable, Plug or Accessory. A few single-word entries stand
 * for device groups or settings rather than cable parts. The type holds only static members, so no
 * instance ever carries data.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Data
{
    /// <summary>
    /// Used only for its static members; a default instance of this struct holds nothing.
    /// </summary>
    internal struct Contexts
    {
        /// <summary>
        /// Lists all 37 constants below, each once. The constants are compile-time values, so
        /// filling this set in a static initializer does not depend on the order of the
        /// declarations. HashSet uses its default comparer here, so checks are exact and
        /// case-sensitive. The property hands out the same mutable set to every caller, so anything
        /// added to it or removed from it is seen everywhere.
        /// </summary>
        public static HashSet<string> All { get; } = new HashSet<string>
        {
            Contexts.CommunicationModule,
            Contexts.ConnectionCableUnassembledCable,
            Contexts.ConnectionCableUnassembledPlug,
            Contexts.NonModuleConnectionCableUnassembledAccessory,
            Contexts.PowerCableUnassembledCable,
            Contexts.PowerCableUnassembledPlug,
            Contexts.PowerCableUnassembledAccessory,
            Contexts.ConnectionCablePreassembledCable,
            Contexts.ConnectionCablePreassembledPlug,
            Contexts.NonModuleConnectionCablePreassembledCable,
            Contexts.NonModuleConnectionCablePreassembledAccessory,
            Contexts.OpticalReader,
            Contexts.PowerCablePreassembledAccessory,
            Contexts.PowerCablePreassembledCable,
            Contexts.NetworkCablePreassembledCable,
            Contexts.NetworkCablePreassembledPlug,
            Contexts.NetworkCableUnassembledCable,
            Contexts.NetworkCableUnassembledPlug,
            Contexts.NetworkCableAccessory,
            Contexts.NonModuleCommunication,
            Contexts.SensorCablePreassembledCable,
            Contexts.SensorCableUnassembledCable,
            Contexts.SensorCableUnassembledPlug,
            Contexts.SensorCableAccessory,
            Contexts.RfidReader,
            Contexts.ProfibusCablePreassembledCable,
            Contexts.ProfibusCableUnassembledCable,
            Contexts.ProfibusCableUnassembledPlug,
            Contexts.ProfibusCableAccessory,
            Contexts.ExtensionUnit,
            Contexts.HandheldHeadModule,
            Contexts.HandheldAccessory,
            Contexts.HandheldAntenna,
            Contexts.HandheldAntennaCable,
            Contexts.MaxReadersPerCommunicationModule,
            Contexts.CommunicationModuleSelection,
            Contexts.MiscellaneousReaderAccessory
        };
        /// <summary>
        /// Every constant below must also be added to All, or membership checks against All will
        /// reject it.
        /// </summary>
        public const string CommunicationModule = "CommunicationModule";
        /// <summary>
        /// Family, assembly state and part are joined with dots; other code compares against the
        /// full string, so a new value must follow this pattern exactly.
        /// </summary>
        public const string ConnectionCableUnassembledCable = "ConnectionCable.Unassembled.Cable";
        public const string ConnectionCableUnassembledPlug = "ConnectionCable.Unassembled.Plug";
        public const string NonModuleConnectionCableUnassembledAccessory =
            "NonModuleConnectionCable.Unassembled.Accessory";
        public const string PowerCableUnassembledCable = "PowerCable.Unassembled.Cable";
        public const string PowerCableUnassembledPlug = "PowerCable.Unassembled.Plug";
        public const string PowerCableUnassembledAccessory = "PowerCable.Unassembled.Accessory";
        public const string ConnectionCablePreassembledCable = "ConnectionCable.Preassembled.Cable";
        public const string ConnectionCablePreassembledPlug = "ConnectionCable.Preassembled.Plug";
        public const string NonModuleConnectionCablePreassembledCable = "NonModuleConnectionCable.Preassembled.Cable";

        public const string NonModuleConnectionCablePreassembledAccessory =
            "NonModuleConnectionCable.Preassembled.Accessory";
        public const string PowerCablePreassembledAccessory = "PowerCable.Preassembled.Accessory";
        public const string PowerCablePreassembledCable = "PowerCable.Preassembled.Cable";
        public const string NetworkCablePreassembledCable = "NetworkCable.Preassembled.Cable";
        public const string NetworkCableUnassembledCable = "NetworkCable.Unassembled.Cable";
        public const string NetworkCablePreassembledPlug = "NetworkCable.Preassembled.Plug";
        public const string NetworkCableUnassembledPlug = "NetworkCable.Unassembled.Plug";
        /// <summary>
        /// The accessory entries for Network, Sensor and Profibus cables have no Preassembled or
        /// Unassembled segment, unlike the Power and NonModuleConnection accessories.
        /// </summary>
        public const string NetworkCableAccessory = "NetworkCable.Accessory";
        /// <summary>
        /// The string value is what the set holds and what is compared, not the constant's name.
        /// </summary>
        public const string NonModuleCommunication = "NonModuleConnection";
        public const string SensorCablePreassembledCable = "SensorCable.Preassembled.Cable";
        public const string SensorCableUnassembledCable = "SensorCable.Unassembled.Cable";
        public const string SensorCableUnassembledPlug = "SensorCable.Unassembled.Plug";
        public const string SensorCableAccessory = "SensorCable.Accessory";
        public const string ProfibusCablePreassembledCable = "ProfibusCable.Preassembled.Cable";
        public const string ProfibusCableUnassembledCable = "ProfibusCable.Unassembled.Cable";
        public const string ProfibusCableUnassembledPlug = "ProfibusCable.Unassembled.Plug";
        public const string ProfibusCableAccessory = "ProfibusCable.Accessory";
        public const string OpticalReader = "OpticalReader";
        public const string RfidReader = "RfidReader";
        public const string ExtensionUnit = "ExtensionUnit";
        /// <summary>
        /// The handheld values nest one level deeper for the antenna cable, so Handheld.Antenna and
        /// Handheld.Antenna.Cable are separate entries that must not be matched by prefix.
        /// </summary>
        public const string HandheldHeadModule = "Handheld.HeadModule";
        public const string HandheldAccessory = "Handheld.Accessory";
        public const string HandheldAntenna = "Handheld.Antenna";
        public const string HandheldAntennaCable = "Handheld.Antenna.Cable";

        /// <summary>
        /// This entry and CommunicationModuleSelection name settings rather than product parts, yet
        /// they sit in All beside the part contexts.
        /// </summary>
        public const string MaxReadersPerCommunicationModule = "MaxReadersPerCommunicationModule";

        public const string CommunicationModuleSelection = "CommunicationModuleSelection";

        public const string MiscellaneousReaderAccessory = "MiscellaneousReaderAccessory";
    }
}
