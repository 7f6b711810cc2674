using System;
using JetBrains.Annotations;

namespace Siemens.Dalrilin.CPD.Common
{
	/// <summary>
	/// Indicates that the value of the marked parameter is checked in a custom validation function.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class ValidatedNotNullAttribute : Attribute
	{
	}
}
