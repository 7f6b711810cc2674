using System;

namespace Siemens.Dalrilin.CPD.Common.Attributes
{
    /// <summary>
    ///   This attribute is for marking ExtensionProperties which are DalrilinAttributes within the group, devices or arrangements.
    ///   It is used to indicated that the user expects a change to be saved.
    /// </summary>
    /// <seealso cref="System.Attribute" />
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ShouldTriggerSaveAttribute : Attribute
    {
    }
}
