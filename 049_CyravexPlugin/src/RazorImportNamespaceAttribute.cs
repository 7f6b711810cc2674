/*
 * Assembly-level attribute that stores one namespace name, given at construction, in a property
 * only the class can set.
 */
using System;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// AllowMultiple lets one assembly carry several instances, one per name.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
internal sealed class RazorImportNamespaceAttribute : Attribute
{
    public RazorImportNamespaceAttribute([NotNull] string name) => Name = name;
    
    [NotNull]
    public string Name { get; private set; }
}
