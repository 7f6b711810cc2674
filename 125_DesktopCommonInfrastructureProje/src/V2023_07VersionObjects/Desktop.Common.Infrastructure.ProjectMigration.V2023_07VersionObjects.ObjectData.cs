/*
 * Holds a name, a geometry kind and eleven optional pinnable numbers: angle, radii, mass, inertias
 * and sizes. It supports deep copies, ISerializable round trips and value equality. The public
 * constructor starts every number empty, and Clone builds on it by replacing each value with a
 * copy of the source's. GetObjectData writes thirteen entries and the private constructor reads
 * the same keys back, so the two lists must change together. Equals and GetHashCode cover the same
 * thirteen values.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    /// <summary>
    /// Because the class is marked Serializable and implements ISerializable, the formatter calls
    /// GetObjectData to write an instance. It reads one back through the private constructor taking
    /// SerializationInfo and StreamingContext, and deserialization fails without that constructor.
    /// </summary>
    [Serializable]
    public sealed class ObjectData : Shared.Common.DomainModel.ICloneable<ObjectData>, System.Runtime.Serialization.ISerializable, IEquatable<ObjectData>
    {   
        public string Name{get;set;}
        public NullablePinnableDouble Angle { get; set; }
        public NullablePinnableDouble Radius { get; set; }
        public NullablePinnableDouble Mass { get; set; }
        public NullablePinnableDouble OwnInertia { get; set; }
        public NullablePinnableDouble ParalellInertia { get; set; }  
        public NullablePinnableDouble SumInertia { get; set; }
        public ObjectType Geometry { get; set; }  
        public NullablePinnableDouble OuterRadius { get; set; }
        public NullablePinnableDouble InnerRadius { get; set; }
        public NullablePinnableDouble Length { get; set; }
        public NullablePinnableDouble Width { get; set; }
        public NullablePinnableDouble MassOfMissing { get; set; }

        /// <summary>
        /// Each pinnable number is copied through its own Clone rather than shared by reference,
        /// while Name and Geometry are assigned as they are. The object initializer runs after the
        /// public constructor, so the defaults it sets, including SumInertia's non-editable flags,
        /// are replaced by copies of the source values.
        /// </summary>
        public ObjectData Clone()
        {
            return new ObjectData()
            {
                Name = this.Name,
                Angle = Angle.Clone(),
                Radius = Radius.Clone(),
                Mass = Mass.Clone(),
                OwnInertia = OwnInertia.Clone(),
                ParalellInertia = ParalellInertia.Clone(),
                Geometry = Geometry,
                OuterRadius = OuterRadius.Clone(),
                InnerRadius = InnerRadius.Clone(),
                Length = Length.Clone(),
                Width = Width.Clone(),
                MassOfMissing = MassOfMissing.Clone(),
                SumInertia = SumInertia.Clone(),
            };
        }
        /// <summary>
        /// Gives every property a starting value, so Clone, GetObjectData, Equals and GetHashCode
        /// can call members on them without null checks. Each number holds null and Name is empty.
        /// </summary>
        public ObjectData()
        {
            Name = string.Empty;
            Angle = new NullablePinnableDouble(null);
            Radius = new NullablePinnableDouble(null);
            Mass = new NullablePinnableDouble(null);
            OwnInertia = new NullablePinnableDouble(null);
            ParalellInertia = new NullablePinnableDouble(null);
            Geometry = default;
            OuterRadius = new NullablePinnableDouble(null);
            InnerRadius = new NullablePinnableDouble(null);
            Length = new NullablePinnableDouble(null);
            Width = new NullablePinnableDouble(null);
            MassOfMissing = new NullablePinnableDouble(null);
            // SumInertia alone is built with both flags (isEditable, isPinVisible) passed explicitly as
            // false. The other values use the single-argument constructor.
            SumInertia = new NullablePinnableDouble(null, isEditable: false, isPinVisible: false);
        }
        /// <summary>
        /// The formatter calls this during deserialization. The keys come from nameof, while
        /// GetObjectData writes string literals. They match now, but renaming a property changes
        /// only the key read here, and GetValue throws when a key is missing.
        /// </summary>
        private ObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            Name = (string)info.GetValue(nameof(Name), typeof(string));
            Angle = (NullablePinnableDouble)info.GetValue(nameof(Angle), typeof(NullablePinnableDouble));
            Radius = (NullablePinnableDouble)info.GetValue(nameof(Radius), typeof(NullablePinnableDouble));
            Mass = (NullablePinnableDouble)info.GetValue(nameof(Mass), typeof(NullablePinnableDouble));
            OwnInertia = (NullablePinnableDouble)info.GetValue(nameof(OwnInertia), typeof(NullablePinnableDouble));
            ParalellInertia = (NullablePinnableDouble)info.GetValue(nameof(ParalellInertia), typeof(NullablePinnableDouble));
            Geometry = (ObjectType)info.GetValue(nameof(Geometry), typeof(ObjectType));
            OuterRadius = (NullablePinnableDouble)info.GetValue(nameof(OuterRadius), typeof(NullablePinnableDouble));
            InnerRadius = (NullablePinnableDouble)info.GetValue(nameof(InnerRadius), typeof(NullablePinnableDouble));
            Length = (NullablePinnableDouble)info.GetValue(nameof(Length), typeof(NullablePinnableDouble));
            Width = (NullablePinnableDouble)info.GetValue(nameof(Width), typeof(NullablePinnableDouble));
            MassOfMissing = (NullablePinnableDouble)info.GetValue(nameof(MassOfMissing), typeof(NullablePinnableDouble));
            SumInertia = (NullablePinnableDouble)info.GetValue(nameof(SumInertia), typeof(NullablePinnableDouble));
        }

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // A null info is rejected with ArgumentNullException before any value is written.
            if(info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
            // Each value is stored together with its runtime type from GetType, so Name must not
            // be null when serializing.
            info.AddValue("Name", Name, Name.GetType());
            info.AddValue("Angle", Angle, Angle.GetType());
            info.AddValue("Radius", Radius, Radius.GetType());
            info.AddValue("Mass", Mass, Mass.GetType());
            info.AddValue("OwnInertia", OwnInertia, OwnInertia.GetType());
            info.AddValue("ParalellInertia", ParalellInertia, ParalellInertia.GetType());
            info.AddValue("Geometry", Geometry, Geometry.GetType());
            info.AddValue("OuterRadius", OuterRadius, OuterRadius.GetType());
            info.AddValue("InnerRadius", InnerRadius, InnerRadius.GetType());
            info.AddValue("Length", Length, Length.GetType());
            info.AddValue("Width", Width, Width.GetType());
            info.AddValue("MassOfMissing", MassOfMissing, MassOfMissing.GetType());
            info.AddValue("SumInertia", SumInertia, SumInertia.GetType());
        }

        /// <summary>
        /// The as cast turns null or any other type into null, and the typed overload answers that
        /// with false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as ObjectData);
        }

        /// <summary>
        /// Name is compared with ordinal string equality. Every other value delegates to its own
        /// Equals, so the result depends on how NullablePinnableDouble defines equality.
        /// </summary>
        public bool Equals(ObjectData? other)
        {
            return other != null &&
                   Name == other.Name &&
                   Angle.Equals(other.Angle) &&
                   Radius.Equals(other.Radius) &&
                   Mass.Equals(other.Mass) &&
                   OwnInertia.Equals(other.OwnInertia) &&
                   ParalellInertia.Equals(other.ParalellInertia) &&
                   Geometry.Equals(other.Geometry) &&
                   OuterRadius.Equals(other.OuterRadius) &&
                   InnerRadius.Equals(other.InnerRadius) &&
                   Length.Equals(other.Length) &&
                   Width.Equals(other.Width) &&
                   MassOfMissing.Equals(other.MassOfMissing) &&
                   SumInertia.Equals(other.SumInertia);
        }

        /// <summary>
        /// Adds the same thirteen values that Equals compares. HashCode.Add uses each value's
        /// GetHashCode, so equal objects hash alike as long as NullablePinnableDouble keeps its
        /// hash consistent with its Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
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
            hash.Add(SumInertia);
            return hash.ToHashCode();
        }
    }
}
