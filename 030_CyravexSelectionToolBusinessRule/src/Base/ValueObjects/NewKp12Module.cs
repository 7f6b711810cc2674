namespace Cyravex.SelectionTool.Business.Rules.Base.ValueObjects
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;

    /// <summary>
    /// Wire for void warning for an new installed KP12 module. KP12 need under some conditions a bit per channel
    /// for device supply to connect the infeed of the KP12. Otherwise, the module has no electrical power.
    /// </summary>
    internal class NewKp12Module
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewKp12Module"/> class.
        /// </summary>
        /// <param name="extensionUnit">The rack with new installed KP12.</param>
        /// <param name="targetSlots">The slots with which KP12 have an electrical connection.</param>
        public NewKp12Module(Rack extensionUnit, IEnumerable<Slot> targetSlots)
        {
            // Device and DeviceGraph are not set here, so they stay null until a caller assigns
            // them.
            ExtensionUnit = extensionUnit;
            // The sequence is stored as given, so a deferred query is evaluated each time
            // TargetSlots is read.
            TargetSlots = targetSlots;
        }

        /// <summary>
        /// Gets the selection tool model device.
        /// </summary>
        public Device Device { get; set; }

        /// <summary>
        /// Gets the actual device graph.
        /// </summary>
        public ISolutionGraph DeviceGraph { get; set; }

        /// <summary>
        /// Gets the rack with the new installed KP12.
        /// </summary>
        public Rack ExtensionUnit { get; }

        /// <summary>
        /// Gets the slots with which the KP12 has an electrical connection.
        /// </summary>
        public IEnumerable<Slot> TargetSlots { get; }
    }
}
