// Marks a controller property with the event that signals its change (181's DimSpecsController); missing from the first commit.
using System;

namespace Desktop.Common.UI.Backend.Attributes;

/// <summary>
/// Names the controller event that a view bound to this property listens to.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public sealed class BindingAttribute : Attribute
{
    public BindingAttribute(string changedEventName)
    {
        ChangedEventName = changedEventName;
    }

    public string ChangedEventName { get; }
}
