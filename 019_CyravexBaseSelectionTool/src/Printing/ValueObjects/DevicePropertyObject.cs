/*
 * Printable device-property section with a title, an identifiable text, an optional header logo
 * and an ordered list of description/value rows.
 */
using System.Collections.Generic;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects;

public class DevicePropertiesObject
{
    public DevicePropertiesObject(string description, string value)
    {
        Description = description;
        Value = value;
    }

    public string Description { get; set; }

    public string Value { get; set; }
}

public class DevicePropertiesPrintObject
{
    public IList<DevicePropertiesObject> DevicePropertiesObjects { get; set; } = new List<DevicePropertiesObject>();
    public string IdentifiableText { get; set; }
    public string Title { get; set; }
    public byte[] HeaderLogoBytes { get; set;}

    public void AddPrintObject(string description, string value)
    {
        // Appends to whichever list is assigned at the time; if the list was set to null, this
        // throws.
        DevicePropertiesObjects.Add(new DevicePropertiesObject(description, value));
    }
}
