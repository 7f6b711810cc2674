/*
 * Defines a sketch item whose constructor records its type name and fills in a default size when
 * height or width is still zero.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Attributes;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
	/// <summary>
	/// Represents 3D boxes (in future).
	/// </summary>
	[DebuggerDisplay("Id={" + nameof(Id) + "}, Name={" + nameof(Name) + "}, Type={" + nameof(Type) + "}")]
	[Serializable]
	public class SketchBox : SketchItem
	{
		public SketchBox(
			string name,
			Transform transform)
			: base(name, transform)
		{
			Type = nameof(SketchBox);

			// Defaults apply only to an exact zero, so a nonzero Height is kept as it is.
			if (Height == 0)
			{
				// set default height
				Height = 2000;
			}

			if (Width == 0)
			{
				// set default width
				Width = 600;
			}
		}

		/// <summary>
		/// Rebuilds the item only through the base deserialization path, so no default size is
		/// applied here.
		/// </summary>
		protected SketchBox(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{ }
	}
}
