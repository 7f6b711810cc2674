using System;
using System.Runtime.CompilerServices;
using Desktop.Common.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Axis.PlugIn.Types.PortfolioDefaults;

/// <summary>
/// Defines to be implemented validations for commands and queries.
/// </summary>
internal static class Guards
{
	/// <summary>
	/// Ensure that the given <paramref name="extensibleGroup"/> is an axis.
	/// </summary>
	/// <param name="extensibleGroup">Is the axis that is to be checked for being an axis.</param>
	/// <param name="paramName">Is the name of the origin parameter; usually passed by the compiler.</param>
	public static void EnsureThatItsAxis(IReadOnlyExtensibleGroup extensibleGroup,
		[CallerArgumentExpression(nameof(extensibleGroup))] string paramName = null)
	{
		// only handle axes
		if (extensibleGroup.Type is not ISizerGroup sizerGroup
			|| sizerGroup.TypeId != Guids4Plugin.AxisGroupTypeId)
		{
			// Thrown both for groups whose type is not an ISizerGroup and for sizer groups with
			// another type id; paramName carries the caller's argument expression, e.g. "source".
			throw new InvalidOperationException($"{paramName} is not an Axis");
		}
	}
}
