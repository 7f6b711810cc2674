/*
 * Keeps fourteen retired Guid identifiers as static readonly fields, parsed once on first use of
 * the class. No collection groups them, so each is reached by name only. None of these values
 * equals any id in Guids4Plugin, so an old id never matches a current device or group type by Guid
 * equality.
 */
using System;

namespace Shared.Base.GuidPool
{
    /// <summary>
    /// These GUIDs are for demoting purpose only, i.e. they must be removed as soon
    /// as the owning plug-in is demoted.
    /// </summary>
    public static class Guids_DEPRECATED
    {
        /// <summary>
        /// Several names match current ids in Guids4Plugin, such as the load cycle, motion profile
        /// and axis group types, but carry different values. Matching a stored old id against the
        /// current field therefore fails unless it is translated.
        /// </summary>
        public static readonly Guid CalendarDeviceTypeId_DEPRECATED = Guid.Parse("6C39FAA0-66F1-11E7-9598-0800200C9A66");
        public static readonly Guid AxisNetworkTypeId_DEPRECATED = Guid.Parse("6c39faa4-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LoadCycleDeviceTypeId_DEPRECATED = Guid.Parse("6c39faa2-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LoadCycleImportDeviceTypeId_DEPRECATED = Guid.Parse("6c3a21b9-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid RotaryMotorDeviceTypeId_DEPRECATED = Guid.Parse("6c39faa1-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid FrequencyConverterDeviceTypeId_DEPRECATED = Guid.Parse("6c39faa3-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid LoadSelectorDeviceTypeGuid_DEPRECATED = Guid.Parse("6c3a21b4-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MotionProfileDeviceTypeId_DEPRECATED = Guid.Parse("6c3a21b5-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid MechanicalSystemDeviceTypeId_DEPRECATED = Guid.Parse("6c3a21b6-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid AxisGroupTypeId_DEPRECATED = Guid.Parse("6c3a21b7-66f1-11e7-9598-0800200c9a66");
        /// <summary>
        /// This second load selector id differs in value from the one above, so a check against one
        /// does not catch the other.
        /// </summary>
        public static readonly Guid Second_Time_LoadSelectorDeviceTypeGuid_DEPRECATED = Guid.Parse("6c3a21be-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid VCreateDiscretizedLoad_DEPRECATED = Guid.Parse("6c39faa5-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid CalculateVoltage_DEPRECATED = Guid.Parse("6c3a21b0-66f1-11e7-9598-0800200c9a66");
        public static readonly Guid ValidateMechanicalData_DEPRECATED = Guid.Parse("6c3a48c3-66f1-11e7-9598-0800200c9a66");
    }
}
