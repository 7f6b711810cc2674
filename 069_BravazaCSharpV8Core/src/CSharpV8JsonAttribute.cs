/*
 * Declares marker attributes, plain and generic, allowed once per parameter or return value and
 * carrying no data.
 */
using System;

namespace Bravaza.CSharpV8.Core;

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, Inherited = false, AllowMultiple = false)]
public sealed class CSharpV8JsonAttribute : Attribute;

[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, Inherited = false, AllowMultiple = false)]
public sealed class CSharpV8JsonAttribute<T> : Attribute;
