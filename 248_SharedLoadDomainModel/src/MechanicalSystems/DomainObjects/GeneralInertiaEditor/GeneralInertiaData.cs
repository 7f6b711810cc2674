/*
 * Holds the values edited for one inertia body: a mass, an own inertia, a geometry choice and five
 * dimension or mass values, each numeric value wrapped in a NullablePinnableDouble. The public
 * constructor fills every property so none starts as null. Clone, the serialization constructor,
 * GetObjectData, Equals and GetHashCode each walk the same eight properties. The serialization
 * constructor reads back exactly the keys GetObjectData writes, so all of these must be kept in
 * step when a property is added, renamed or removed.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor
{
    /// <summary>
    /// Generic Type containing all the information needed for the General Inertia Editor View.
    /// </summary>
    [Serializable]     
    public sealed class GeneralInertiaData : ICloneable<GeneralInertiaData>, ISerializable, IEquatable<GeneralInertiaData>
    {
        public NullablePinnableDouble Mass { get; set; }
        public NullablePinnableDouble OwnInertia { get; set; }
        /// <summary>
        /// Specifies which geometry should be used.
        /// </summary>
        public InertiaObjectType Geometry { get; set; }
        public NullablePinnableDouble OuterRadius { get; set; }
        public NullablePinnableDouble InnerRadius { get; set; }
        public NullablePinnableDouble Length { get; set; }
        public NullablePinnableDouble Width { get; set; }
        public NullablePinnableDouble MassOfMissing { get; set; }

        /// <summary>
        /// Builds the copy through an object initializer, so the public constructor's defaults are
        /// created first and then replaced. Geometry is an enum and is copied by value, while each
        /// NullablePinnableDouble goes through its own Clone.
        /// </summary>
        public GeneralInertiaData Clone()
        {
            return new GeneralInertiaData
            {
                Mass            = Mass.Clone(),
                Geometry        = Geometry,
                OwnInertia      = OwnInertia.Clone(),
                OuterRadius     = OuterRadius.Clone(),
                InnerRadius     = InnerRadius.Clone(),
                Length          = Length.Clone(),
                Width           = Width.Clone(),
                MassOfMissing   = MassOfMissing.Clone()
            };
        }
        /// <summary>
        /// Every NullablePinnableDouble starts with a null value and the same (true, false)
        /// arguments, and Geometry starts as SolidCylinder. No property is null after construction,
        /// which Clone, GetObjectData and Equals rely on because they call members on each
        /// property.
        /// </summary>
        public GeneralInertiaData()
        {
            Mass            = new NullablePinnableDouble(null, true, false);
            OwnInertia      = new NullablePinnableDouble(null, true, false);
            Geometry        = InertiaObjectType.SolidCylinder;
            OuterRadius     = new NullablePinnableDouble(null, true, false);
            InnerRadius     = new NullablePinnableDouble(null, true, false);
            Length          = new NullablePinnableDouble(null, true, false);
            Width           = new NullablePinnableDouble(null, true, false);
            MassOfMissing   = new NullablePinnableDouble(null, true, false);
        }

        /// <summary>
        /// The formatter calls this when deserializing. Each key comes from nameof, so renaming a
        /// property changes its key, and SerializationInfo.GetValue throws SerializationException
        /// when a key is missing from the stored data.
        /// </summary>
        private GeneralInertiaData(SerializationInfo info, StreamingContext context)
        {
            Mass                = (NullablePinnableDouble)info.GetValue(nameof(Mass),            typeof(NullablePinnableDouble));
            OwnInertia          = (NullablePinnableDouble)info.GetValue(nameof(OwnInertia),      typeof(NullablePinnableDouble));
            Geometry            = (InertiaObjectType)info.GetValue(nameof(Geometry),          typeof(InertiaObjectType));
            OuterRadius         = (NullablePinnableDouble)info.GetValue(nameof(OuterRadius),       typeof(NullablePinnableDouble));
            InnerRadius         = (NullablePinnableDouble)info.GetValue(nameof(InnerRadius),       typeof(NullablePinnableDouble));
            Length              = (NullablePinnableDouble)info.GetValue(nameof(Length),            typeof(NullablePinnableDouble));
            Width               = (NullablePinnableDouble)info.GetValue(nameof(Width),             typeof(NullablePinnableDouble));
            MassOfMissing       = (NullablePinnableDouble)info.GetValue(nameof(MassOfMissing),     typeof(NullablePinnableDouble));
        }

        /// <summary>
        /// Writes one entry per property under its nameof key, with the value's runtime type as the
        /// declared type. GetType is called on each value, so a property set to null through its
        /// setter makes this throw NullReferenceException.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");


            info.AddValue(nameof(Mass),             Mass,           Mass.GetType());
            info.AddValue(nameof(OwnInertia),       OwnInertia,     OwnInertia.GetType());
            info.AddValue(nameof(Geometry),         Geometry,       Geometry.GetType());
            info.AddValue(nameof(OuterRadius),      OuterRadius,    OuterRadius.GetType());
            info.AddValue(nameof(InnerRadius),      InnerRadius,    InnerRadius.GetType());
            info.AddValue(nameof(Length),           Length,         Length.GetType());
            info.AddValue(nameof(Width),            Width,          Width.GetType());
            info.AddValue(nameof(MassOfMissing),    MassOfMissing,  MassOfMissing.GetType());
        }
        
        public override bool Equals(object obj)
        {
            return Equals(obj as GeneralInertiaData);
        }

        /// <summary>
        /// A null other gives false, and so does an object of another type, because Equals(object)
        /// turns it into null with the cast. Geometry is compared with ==, and the wrapped doubles
        /// are compared through Equals called on this instance's values.
        /// </summary>
        public bool Equals(GeneralInertiaData other)
        {
            return other != null &&
                   Mass.Equals(other.Mass) &&
                   OwnInertia.Equals(other.OwnInertia) &&
                   Geometry == other.Geometry &&
                   OuterRadius.Equals(other.OuterRadius) &&
                   InnerRadius.Equals(other.InnerRadius) &&
                   Length.Equals(other.Length) &&
                   Width.Equals(other.Width) &&
                   MassOfMissing.Equals(other.MassOfMissing);
        }

        /// <summary>
        /// Combines exactly the eight members that Equals compares, which is also the largest
        /// number of values HashCode.Combine accepts in one call.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Mass, OwnInertia, Geometry, OuterRadius, InnerRadius, Length, Width, MassOfMissing);
        }
    }
}
