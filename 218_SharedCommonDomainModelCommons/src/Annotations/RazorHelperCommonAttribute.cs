using System;

namespace Shared.Common.DomainModel.Commons.Annotations;

/// <summary>
/// The RazorHelperCommonAttribute should be used to mark a method in the Razor code-behind as a helper which is used
/// in Razor code.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class RazorHelperCommonAttribute : Attribute
{
}
