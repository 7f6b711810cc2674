namespace Cyravex.SelectionTool.Business.Rules.Base.Facts
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule.Fact;

    /// <summary>
    /// This fact represents that there are not enough free slots in the device to plug a new module in.
    /// </summary>
    internal class NotEnoughFreeSlotsFact : IFact
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotEnoughFreeSlotsFact"/> class.
        /// </summary>
        /// <param name="device">The device the test was performed.</param>
        /// <param name="slot">The slot we tried to plug the new module in.</param>
        public NotEnoughFreeSlotsFact(Device device, Slot slot)
        {
            // No null checks are made, so the fact carries whatever device and slot it is given.
            Device = device;
            // Slot is the target that was attempted, not a free slot.
            Slot = slot;
        }

        /// <summary>
        /// Gets the device this fact applies to.
        /// </summary>
        public Device Device { get; }

        /// <summary>
        /// Gets the slot we tried to plug the new module in.
        /// </summary>
        public Slot Slot { get; }
    }
}
