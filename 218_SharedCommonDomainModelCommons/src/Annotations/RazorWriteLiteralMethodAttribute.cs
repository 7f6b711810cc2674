using System;

namespace Shared.Common.DomainModel.Commons.Annotations;

/// <summary>
/// The RazorWriteLiteralMethodAttribute should be used to mark a method in the Razor code-behind as a write-literal
/// method which is used in Razor code.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class RazorWriteLiteralMethodAttribute : Attribute
{
}
