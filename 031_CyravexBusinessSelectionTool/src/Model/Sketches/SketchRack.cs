/*
 * Represents a rack placed in a sketch with a form name, an orientation, and its own collision
 * box, which starts as the placement transform. Setting the orientation also sets the rotation.
 * Form and orientation raise change notifications, while the collision box changes only through
 * UpdateCollisionBox and raises none. Clone goes through the factory with the name, type,
 * transform and form.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Business.SelectionTool.Model.Sketches
{
	[Serializable]
	[DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
	public class SketchRack : SketchItem
	{
		#region Ctors

		public SketchRack(string name, Transform transform, string rackForm) :
			base(name, transform)
		{
			Type = nameof(SketchRack);
			_orientation = "Horizontal";
			_collisionBox = transform;
			RackForm = rackForm;
		}

		protected SketchRack(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
		}

		#endregion

		#region Fields

		private Transform _collisionBox;
		private string _orientation;
		private string _rackForm;

		#endregion

		#region Properties

		public override Transform CollisionBox
		{
			get { return _collisionBox; }
			protected set
			{
				// Assigning the same non-null instance again returns early and changes nothing.
				if (_collisionBox != null && ReferenceEquals(value, _collisionBox))
					return;

				_collisionBox = value;
			}
		}

		[Persistent]
		public string Orientation
		{
			get { return _orientation; }
			set
			{
				var _oldValue = _orientation;
				_orientation = value;

				// Only these two strings change Rotation, to 0 or 90; any other value is stored
				// but leaves the current rotation as it was.
				if (value == "Horizontal")
					Rotation = 0;
				else if (value == "Vertical")
					Rotation = 90;

				NotifyPropertyChanged(() => Orientation, _oldValue);
			}
		}

		[Persistent]
		public string RackForm
		{
			get { return _rackForm; }
			set
			{
				var _oldValue = _rackForm;
				_rackForm = value;

				NotifyPropertyChanged(() => RackForm, _oldValue);
			}
		}

		#endregion

		#region ICloneable implementation

		public override object Clone()
		{
			var clone = SolutionFactory.CreateSketchItem(Name, Type, Transform, RackForm);
			CopyPropertiesTo(clone);

			return clone;
		}

		#endregion

		#region methods

		public void UpdateCollisionBox(Transform newCollisionBox)
		{
			CollisionBox = newCollisionBox;
		}

		#endregion
	}
}
