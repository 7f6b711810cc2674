/*
 * Holds a snapshot of an object's geometric and mass data used during project migration: a name, a
 * geometry type and ten NullablePinnableDouble quantities such as angle, radii, mass, inertias,
 * length and width. It is written and read through ISerializable, with GetObjectData and the
 * private constructor both keyed on nameof of each property. Clone copies Name and Geometry and
 * clones every quantity. Equals and GetHashCode both cover all twelve properties, so they stay
 * consistent only while the two lists match.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_10VersionObjects;

/// <summary>
/// The class is sealed, and its serialization constructor is private. The formatter still reaches
/// that constructor through reflection, so it needs no wider access.
/// </summary>
[Serializable]
public sealed class ObjectDataWithoutSumInertia : ICloneable<ObjectDataWithoutSumInertia>, ISerializable, IEquatable<ObjectDataWithoutSumInertia>
{
	public string                     Name            { get; set; }
	public NullablePinnableDouble     Angle           { get; set; }
	public NullablePinnableDouble     Radius          { get; set; }
	public NullablePinnableDouble     Mass            { get; set; }
	public NullablePinnableDouble     OwnInertia      { get; set; }
	public NullablePinnableDouble     ParalellInertia { get; set; }
	public ObjectType                 Geometry        { get; set; }
	public NullablePinnableDouble     OuterRadius     { get; set; }
	public NullablePinnableDouble     InnerRadius     { get; set; }
	public NullablePinnableDouble     Length          { get; set; }
	public NullablePinnableDouble     Width           { get; set; }
	public NullablePinnableDouble     MassOfMissing   { get; set; }

	/// <summary>
	/// The entries are read back by the same names GetObjectData writes. A name missing from the
	/// stream makes GetValue throw a SerializationException.
	/// </summary>
	private ObjectDataWithoutSumInertia(SerializationInfo info,
	                                    StreamingContext context)
	{
		Name = (string)info.GetValue(nameof(Name),
		                             typeof(string));


		Angle = (NullablePinnableDouble)info.GetValue(nameof(Angle),
		                                              typeof(NullablePinnableDouble));

		Radius = (NullablePinnableDouble)info.GetValue(nameof(Radius),
		                                               typeof(NullablePinnableDouble));

		Mass = (NullablePinnableDouble)info.GetValue(nameof(Mass),
		                                             typeof(NullablePinnableDouble));

		OwnInertia = (NullablePinnableDouble)info.GetValue(nameof(OwnInertia),
		                                                   typeof(NullablePinnableDouble));

		ParalellInertia = (NullablePinnableDouble)info.GetValue(nameof(ParalellInertia),
		                                                        typeof(NullablePinnableDouble));

		Geometry = (ObjectType)info.GetValue(nameof(Geometry),
		                                     typeof(ObjectType));

		OuterRadius = (NullablePinnableDouble)info.GetValue(nameof(OuterRadius),
		                                                    typeof(NullablePinnableDouble));

		InnerRadius = (NullablePinnableDouble)info.GetValue(nameof(InnerRadius),
		                                                    typeof(NullablePinnableDouble));

		Length = (NullablePinnableDouble)info.GetValue(nameof(Length),
		                                               typeof(NullablePinnableDouble));

		Width = (NullablePinnableDouble)info.GetValue(nameof(Width),
		                                              typeof(NullablePinnableDouble));

		MassOfMissing = (NullablePinnableDouble)info.GetValue(nameof(MassOfMissing),
		                                                      typeof(NullablePinnableDouble));
	}

	/// <summary>
	/// Each quantity starts as a NullablePinnableDouble built from null rather than as a null
	/// reference. Name starts empty. This lets Clone, Equals and GetObjectData dereference every
	/// property without checks.
	/// </summary>
	public ObjectDataWithoutSumInertia()
	{
		Name            = string.Empty;
		Angle           = new NullablePinnableDouble(null);
		Radius          = new NullablePinnableDouble(null);
		Mass            = new NullablePinnableDouble(null);
		OwnInertia      = new NullablePinnableDouble(null);
		ParalellInertia = new NullablePinnableDouble(null);
		Geometry        = default;
		OuterRadius     = new NullablePinnableDouble(null);
		InnerRadius     = new NullablePinnableDouble(null);
		Length          = new NullablePinnableDouble(null);
		Width           = new NullablePinnableDouble(null);
		MassOfMissing   = new NullablePinnableDouble(null);
	}

	/// <summary>
	/// Name is assigned directly, since strings are immutable. Each quantity goes through its own
	/// Clone, so the copy's quantities are the objects that those Clone calls return.
	/// </summary>
	public ObjectDataWithoutSumInertia Clone()
	{
	   return new ObjectDataWithoutSumInertia
		      {
			      Name            = Name,
			      Angle           = Angle.Clone(),
			      Radius          = Radius.Clone(),
			      Mass            = Mass.Clone(),
			      OwnInertia      = OwnInertia.Clone(),
			      ParalellInertia = ParalellInertia.Clone(),
			      Geometry        = Geometry,
			      OuterRadius     = OuterRadius.Clone(),
			      InnerRadius     = InnerRadius.Clone(),
			      Length          = Length.Clone(),
			      Width           = Width.Clone(),
			      MassOfMissing   = MassOfMissing.Clone()
		      };
	}

	/// <summary>
	/// The type recorded for each entry is the value's runtime GetType(), unlike the fixed typeof
	/// in MotionProfile. Every property therefore has to be non-null when serializing, because
	/// calling GetType() on a null value throws before the entry is written.
	/// </summary>
	public void GetObjectData(SerializationInfo info,
	                          StreamingContext  context)
	{
		if (info == null)
		{
			throw new ArgumentNullException(nameof(info));
		}

		info.AddValue(nameof(Name),
		              Name,
		              Name.GetType());

		info.AddValue(nameof(Angle),
		              Angle,
		              Angle.GetType());

		info.AddValue(nameof(Radius),
		              Radius,
		              Radius.GetType());

		info.AddValue(nameof(Mass),
		              Mass,
		              Mass.GetType());

		info.AddValue(nameof(OwnInertia),
		              OwnInertia,
		              OwnInertia.GetType());

		info.AddValue(nameof(ParalellInertia),
		              ParalellInertia,
		              ParalellInertia.GetType());

		info.AddValue(nameof(Geometry),
		              Geometry,
		              Geometry.GetType());

		info.AddValue(nameof(OuterRadius),
		              OuterRadius,
		              OuterRadius.GetType());

		info.AddValue(nameof(InnerRadius),
		              InnerRadius,
		              InnerRadius.GetType());

		info.AddValue(nameof(Length),
		              Length,
		              Length.GetType());

		info.AddValue(nameof(Width),
		              Width,
		              Width.GetType());
		info.AddValue(nameof(MassOfMissing),
		              MassOfMissing,
		              MassOfMissing.GetType());
	}
	
	public override bool Equals(
		object? obj)
	{
		return Equals(obj as ObjectDataWithoutSumInertia);
	}

	/// <summary>
	/// Name is compared with string ==, which is ordinal and case-sensitive. Each quantity is
	/// compared through its own Equals, and a null other gives false.
	/// </summary>
	public bool Equals(ObjectDataWithoutSumInertia? other)
		=> other != null
		   && Name == other.Name
		   && Angle.Equals(other.Angle)
		   && Radius.Equals(other.Radius)
		   && Mass.Equals(other.Mass)
		   && OwnInertia.Equals(other.OwnInertia)
		   && ParalellInertia.Equals(other.ParalellInertia)
		   && Geometry == other.Geometry
		   && OuterRadius.Equals(other.OuterRadius)
		   && InnerRadius.Equals(other.InnerRadius)
		   && Length.Equals(other.Length)
		   && Width.Equals(other.Width)
		   && MassOfMissing.Equals(other.MassOfMissing);

	/// <summary>
	/// Adds the same twelve properties, in declaration order, that Equals compares. A property
	/// added to Equals has to be added here too, or equal objects could hash differently.
	/// </summary>
	public override int GetHashCode()
	{
		var hash = new HashCode();
		
		hash.Add(Name);
		hash.Add(Angle);
		hash.Add(Radius);
		hash.Add(Mass);
		hash.Add(OwnInertia);
		hash.Add(ParalellInertia);
		hash.Add(Geometry);
		hash.Add(OuterRadius);
		hash.Add(InnerRadius);
		hash.Add(Length);
		hash.Add(Width);
		hash.Add(MassOfMissing);

		// System.HashCode uses a seed that changes from one process to the next. This value is
		// therefore only good within a single run and should not be stored or compared across
		// runs.
		return hash.ToHashCode();
	}
}
