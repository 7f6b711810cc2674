namespace Cyravex.Business.SelectionTool.Model
{
	using System;
	using System.Diagnostics;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents an <see cref="Accessory" /> for a drive system.
	/// </summary>
	[DebuggerDisplay("Id={Id}, Name={Name}, Mlfb={Mlfb}, Type={Type}")]
	[Serializable]
	public class Accessory : Article
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Accessory" /> class.
		/// </summary>
		/// <param name="mlfb">The mlfb.</param>
		public Accessory(string mlfb) :
			base(mlfb)
		{
			// Every accessory built through this constructor reports the type Accessory.
			Type = "Accessory";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Accessory" /> class.
		/// Constructor for deserialization.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected Accessory(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		/// <inheritdoc />
		public override object Clone()
		{
			var clone = new Accessory(Mlfb);
			// The Mlfb is passed to the new instance's constructor, and every other property comes
			// from the copy step.
			CopyPropertiesTo(clone);

			return clone;
		}

		/// <inheritdoc />
		public void Update(object obj)
		{
			// A null argument and an argument of another type both fail here, before the base
			// update runs.
			if (null == (obj as Accessory))
			{
				throw new ArgumentException("obj is not of type Accessory");
			}

			base.Update(obj);
		}
	}
}
