using System;
using System.Diagnostics;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	/// Folder object.
	/// </summary>
	[Serializable, DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
	public class Folder : global::Cyravex.Business.SelectionTool.Model.Identifiable
	{
		private DateTime _creationTime;
		private DateTime _lastWriteTime;

		public Folder(string name)
			: this( name, "Folder" )
		{
		}

		protected Folder( string name, string type )
		{
			this.Name = name;
			this.Type = type;
		}

		/// <summary>
		/// Deserialization constructor: the base restores the identity, then the two timestamps are
		/// read back under the same keys that GetObjectData writes.
		/// </summary>
		protected Folder(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base( info, context )
		{
			if( info == null )
				throw new ArgumentNullException( "info" );

			// Goes through the property setters, so change notifications are raised during
			// deserialization as well.
			CreationTime = info.GetDateTime("CreationTime");
			LastWriteTime = info.GetDateTime("LastWriteTime");

		}

		/// <summary>
		/// The date and time when this <see cref="Folder"/> was created. 
		/// </summary>
		[Cyravex.PersistentAttribute]
		public DateTime CreationTime
		{
			get
			{
				return _creationTime;
			}
			set
			{
				// The previous value is captured before assignment so the change notification can
				// carry both old and new values.
				var oldValue = _creationTime;
				_creationTime = value;
				NotifyPropertyChanged(() => CreationTime, oldValue);
			}
		}
		
		/// <summary>
		/// The date and time when this <see cref="Folder"/> was last written to. 
		/// </summary>
		[Cyravex.PersistentAttribute]
		public DateTime LastWriteTime
		{
			get
			{
				return _lastWriteTime;
			}
			set
			{
				var oldValue = _lastWriteTime;
				_lastWriteTime = value;
				NotifyPropertyChanged(() => LastWriteTime, oldValue);
			}
		}
		

		/// <summary>
		/// Clones this <see cref="Folder"/>.
		/// </summary>
		/// <returns>Clone of this folder.</returns>
		public override object Clone()
		{
			// The clone is always built with the type "Folder", even when called on a subclass
			// that does not override Clone.
			var clone = new Folder( Name );
			CopyPropertiesTo(clone);
			return clone;
		}

		//http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iserializable.aspx
		protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if( info == null )
				throw new ArgumentNullException( "info" );

			// Base data is written first; the keys written here must match the ones read in the
			// deserialization constructor.
			base.GetObjectData( info, context );
			info.AddValue( "CreationTime", this.CreationTime );
			info.AddValue( "LastWriteTime", this.LastWriteTime );
		}
		
		/// <summary>
		/// This method is used to copy the values from the object in the parameter into this instance.
		/// The different objects are only copyied in depth 1, meaning the collections are only copied by reference e.g.
		/// </summary>
		/// <param name="obj">Object with new values.</param>
		public new void Update(object obj)
		{
			// Only a Folder or a subclass is accepted; anything else, including null, throws
			// before any value is copied.
			if( !(obj is Folder) )
				throw new ArgumentException( "obj is not of type Project" );

			base.Update( obj );
		}

	}
}
