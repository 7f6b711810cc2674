using System;

namespace Shared.Common.DomainModel.Commons.Annotations;

/// <summary>
/// The RazorLayoutAttribute should be used to mark properties in the Razor code-behind as global layout properties (e.g.
/// page, extendedPage with a content placeholder).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RazorLayoutAttribute : Attribute
{
}
