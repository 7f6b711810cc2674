using System;

namespace Shared.Common.DomainModel.Commons.Annotations;

/// <summary>
/// The RazorWriteMethodParameterAttribute should be used to mark a methods parameter in the Razor code-behind as output
/// parameter which is used in Razor code. The method needs to be Razor specific as well (RazorWriteMethodAttribute or
/// RazorWriteLiteralMethodAttribute).
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class RazorWriteMethodParameterAttribute : Attribute
{
}
