using System;

namespace Shared.Common.DomainModel.Commons.Annotations;

/// <summary>
/// The RazorWriteMethodAttribute should be used to mark a method in the Razor code-behind as a write method which is used
/// in Razor code.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class RazorWriteMethodAttribute : Attribute
{
}
