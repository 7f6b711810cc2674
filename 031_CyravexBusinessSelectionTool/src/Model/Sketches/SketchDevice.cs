/*
 * Defines a sketch item with no state of its own that hands construction to the base item and
 * records its type name.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Attributes;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
	/// <summary>
	/// Represents a Device in Sketch-View
	/// </summary>
	[DebuggerDisplay("Id={" + nameof(Id) + "}, Name={" + nameof(Name) + "}, Type={" + nameof(Type) + "}")]
	[Serializable]
	public class SketchDevice : SketchItem
	{
		public SketchDevice(
			string name,
			Transform transform)
			: base(name, transform)
		{
			// Type holds the class name as a plain string, here "SketchDevice".
			Type = nameof(SketchDevice);
		}

		protected SketchDevice(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{ }
	}
}
