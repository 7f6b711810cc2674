using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    ///  The Extension Points to add functionality to existing screens.
    /// </summary>
    [PublicAPI]
    public static class ExtensionPoints
    {
        /// <summary>
        /// Identifies the 24 V DC power supply properties screen. The value is fixed and must never
        /// change, because plugins compare against it.
        /// </summary>
        public static readonly Guid Dc24VPowerSupplyProperties = Guid.Parse("1a0c9ef2-80f3-4170-9bbb-5abde64cb793");
        public static readonly Guid PowerSupplyConfigure = Guid.Parse("8fc70380-d162-4784-822f-a2b3209b03de");
    }
}
