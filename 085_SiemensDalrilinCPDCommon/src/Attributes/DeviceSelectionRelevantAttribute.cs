using System;

namespace Siemens.Dalrilin.CPD.Common.Attributes
{
    /// <summary>
    ///   This attribute is for marking ExtensionProperties which are DalrilinAttributes within the group, devices or arrangements.
    ///   It is uised to indicated that the attribute influences the calculation and device selection
    /// </summary>
    /// <seealso cref="System.Attribute" />
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DeviceSelectionRelevantAttribute : Attribute
    {
    }
}
