using System;

namespace Desktop.Common.UI.Backend.Attributes;

/// <summary>
/// Marks a partial UI backend controller (load: mechanical-system configuration, motion-profile editor).
/// The controller holds all its members itself; the mark adds none.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class GenerateControllerAttribute : Attribute
{
}
