using System;

namespace Siemens.Dalrilin.CPD.Common
{
	/// <summary>
	///Identify enum elements, that are only meant for programming use that should be ignored during bindings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EnumBindingIgnoreElementAttribute : Attribute { }
}
