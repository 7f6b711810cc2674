/*
 * Tags a property with the name of a user-selection list and carries only that name.
 */
using System;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class UserSelectionListAttribute : Attribute
{
    public UserSelectionListAttribute(string listName)
    {
        ListName = listName;
    }

    public string ListName { get; set; }
}
