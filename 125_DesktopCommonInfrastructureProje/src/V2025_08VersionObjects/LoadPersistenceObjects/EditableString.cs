/*
 * Pairs a string with an editable flag and round-trips both through ISerializable under the keys
 * "IsEditable" and "Value". The parameterless constructor leaves Value null and IsEditable false.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class EditableString : ISerializable
{
    public bool IsEditable { get; set; }

    public string Value { get; set; }

    public EditableString()
    {
    }

    public EditableString(SerializationInfo info, StreamingContext context)
    {
        IsEditable = (bool)info.GetValue("IsEditable", typeof(bool));
        Value = (string)info.GetValue("Value", typeof(string));
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        // Value is written before IsEditable, the reverse of the read order. This does no harm
        // because SerializationInfo looks entries up by name.
        info.AddValue("Value", Value, typeof(string));
        info.AddValue("IsEditable", IsEditable, typeof(bool));
    }
}
