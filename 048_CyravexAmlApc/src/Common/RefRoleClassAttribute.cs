/*
 * A .NET attribute that tags code with a role class path string.
 */
using System;

namespace Cyravex.Aml.Apc.Common;

public class RefRoleClassAttribute : System.Attribute
{
    public RefRoleClassAttribute(string refRoleClassPath)
    {
        RefRoleClassPath = refRoleClassPath;
    }

    public string RefRoleClassPath { get; set; }
}
