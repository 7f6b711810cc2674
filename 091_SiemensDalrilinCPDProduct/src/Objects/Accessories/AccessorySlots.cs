namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Attribute name and values that mark swappable accessory slots. The busbar adapter and the
    /// terminal block share the slot value "6", so that value alone does not tell them apart.
    /// </summary>
    public static class AccessorySlots
    {
        /// <summary>
        /// Attribute name to identify a swappable slot of any type.
        /// </summary>
        public static readonly string Slot = "Slot";

        /// <summary>
        /// Attribute value to identify a swappable slot for a busbar adapter.
        /// </summary>
        public static readonly string BusBarAdapterSlot = "6";

        /// <summary>
        /// Attribute value to identify a swappable slot for a terminal block.
        /// </summary>
        public static readonly string TerminalBlockSlot = "6";

        /// <summary>
        /// Attribute value to identify a swappable slot for a standalone support.
        /// </summary>
        public static readonly string StandaloneSupportSlot = "1";
    }
}
