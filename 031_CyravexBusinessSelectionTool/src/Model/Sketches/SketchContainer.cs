using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Attributes;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
	[DebuggerDisplay("Id={" + nameof(Id) + "}, Type={" + nameof(Type) + "}")]
	[Serializable]
	public class SketchContainer : Identifiable
	{
		public SketchContainer()
		{
			Type = nameof(SketchContainer);
		}

		protected SketchContainer(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{ }

		/// <summary>
		/// Create Clone of this sketch (including also its children).
		/// The IDs of all children are also taken from this sketch (such as the ID of this sketch also).
		/// The ID of the newly created clone is provided once it gets attached to a solution.
		/// </summary>
		public override object Clone()
		{
			// The copy is created by the factory rather than by this constructor.
			var containerCopy = SolutionFactory.CreateSketchContainer();

			CopyPropertiesTo((IGraphElement)containerCopy);

			return containerCopy;
		}

		/// <summary>
		/// Updates this container by occupying the values of the given container object.
		/// </summary>
		/// <param name="obj">An object of type <see cref="SketchContainer"/>.</param>
		/// <exception cref="ArgumentException">If <paramref name="obj"/> is not of type <see cref="SketchContainer"/>.</exception>
		public void Update(object obj)
		{
			// A null argument also fails this check, so null throws ArgumentException as well.
			if (!(obj is SketchContainer))
			{
				throw new ArgumentException($"{nameof(obj)} is not of type '{nameof(SketchContainer)}'");
			}

			// This runs only after the type check, so the base update only ever receives a
			// SketchContainer.
			base.Update(obj);
		}
	}
}
