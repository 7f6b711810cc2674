using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
	/// <summary>
	/// Represents a placeholder in Sketch-View (a space kept free for a device not yet chosen).
	/// </summary>
	[DebuggerDisplay("Id={" + nameof(Id) + "}, Name={" + nameof(Name) + "}, Type={" + nameof(Type) + "}")]
	[Serializable]
	public class SketchPlaceholder : SketchItem
	{
		public SketchPlaceholder(
			string name,
			Transform transform)
			: base(name, transform)
		{
			Type = nameof(SketchPlaceholder);

			// As for boxes, zero counts as unset.
			if (Height == 0)
			{
				Height = GraphProperties.SketchItem.SketchPlaceholderDefaultHeight;
			}

			if (Width == 0)
			{
				Width = GraphProperties.SketchItem.SketchPlaceholderDefaultWidth;
			}
		}

		protected SketchPlaceholder(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{ }
	}
}
