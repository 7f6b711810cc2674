/*
 * Holds the full set of values for one object in the objects editor: its name, angle and radius,
 * the inertia calculation method, mass and inertia values, a geometry choice with its dimensions,
 * density and a summed inertia. Apart from the name and the two enums, every value is a
 * NullablePinnableDouble. The public constructor fills all sixteen properties so none is null.
 * Clone, the serialization constructor, GetObjectData, Equals and GetHashCode each handle all
 * sixteen, so a new property has to be added to each of them and to the constructor.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor
{
    /// <summary>
    /// Object for transporting the Object data and bridge between UI and transmission.
    /// </summary>    
    [Serializable]
    public sealed class ObjectData : ICloneable<ObjectData>, ISerializable, IEquatable<ObjectData>
    {
         public string Name { get; set; }
        public NullablePinnableDouble Angle { get; set; }
        public NullablePinnableDouble Radius { get; set; }
        public InertiaCalculationMethod CalculationMethod { get; set; }

        public NullablePinnableDouble Mass { get; set; }
        public NullablePinnableDouble OwnInertia { get; set; }
        public NullablePinnableDouble ParalellInertia { get; set; }

        public ObjectType Geometry { get; set; }
        public NullablePinnableDouble OuterRadius { get; set; }
        public NullablePinnableDouble InnerRadius { get; set; }
        public NullablePinnableDouble Length { get; set; }
        public NullablePinnableDouble Width { get; set; }
        public NullablePinnableDouble Height { get; set; }
        public NullablePinnableDouble MassOfMissing { get; set; }
        public NullablePinnableDouble Density { get; set; }
        public NullablePinnableDouble SumInertia { get; set; }

        /// <summary>
        /// Name is shared as the same string, which is immutable. The two enums are copied by
        /// value, and each NullablePinnableDouble goes through its own Clone. The initializer runs
        /// after the public constructor, so the defaults are built and then replaced.
        /// </summary>
        public ObjectData Clone()
        {
            return new ObjectData
            {
                Name = Name,
                Angle = Angle.Clone(),
                Radius = Radius.Clone(),
                CalculationMethod = CalculationMethod,
                Mass = Mass.Clone(),
                OwnInertia = OwnInertia.Clone(),
                ParalellInertia = ParalellInertia.Clone(),
                Geometry = Geometry,
                OuterRadius = OuterRadius.Clone(),
                InnerRadius = InnerRadius.Clone(),
                Length = Length.Clone(),
                Width = Width.Clone(),
                Height = Height.Clone(),
                MassOfMissing = MassOfMissing.Clone(),
                SumInertia = SumInertia.Clone(),
                Density = Density.Clone()
            };
        }
        /// <summary>
        /// Name starts as an empty string, not null, which GetObjectData needs because it calls
        /// Name.GetType(). CalculationMethod defaults to ByMass and Geometry defaults to
        /// SpecificMomentOfInertia.
        /// </summary>
        public ObjectData()
        {
            Name = string.Empty;

            Angle           = new NullablePinnableDouble(null, true, false);
            Radius          = new NullablePinnableDouble(null, true, false);
            CalculationMethod = InertiaCalculationMethod.ByMass;

            Mass            = new NullablePinnableDouble(null, true, false);
            OwnInertia      = new NullablePinnableDouble(null, true, false);
            ParalellInertia = new NullablePinnableDouble(null, true, false);

            Geometry        = ObjectType.SpecificMomentOfInertia;
            OuterRadius     = new NullablePinnableDouble(null, true, false);
            InnerRadius     = new NullablePinnableDouble(null, true, false);
            Length          = new NullablePinnableDouble(null, true, false);
            Width           = new NullablePinnableDouble(null, true, false);
            // Height, Density and SumInertia are created with false as the second argument, while
            // every other value passes true. Keep that difference when changing the defaults.
            Height          = new NullablePinnableDouble(null, false, false);
            MassOfMissing   = new NullablePinnableDouble(null, true, false);
            Density         = new NullablePinnableDouble(null, false, false);
            SumInertia      = new NullablePinnableDouble(null, false, false);
        }

        /// <summary>
        /// Reads the sixteen entries that GetObjectData writes, under the same nameof keys. Data
        /// that lacks any one of these keys, for example a stream written before a property was
        /// added, makes GetValue throw SerializationException.
        /// </summary>
        private ObjectData(SerializationInfo info, StreamingContext context)
        {
            Name            = (string)                  info.GetValue(nameof(Name),             typeof(string));
            Angle           = (NullablePinnableDouble)  info.GetValue(nameof(Angle),            typeof(NullablePinnableDouble));
            Radius          = (NullablePinnableDouble)  info.GetValue(nameof(Radius),           typeof(NullablePinnableDouble));
            CalculationMethod = (InertiaCalculationMethod)info.GetValue(nameof(CalculationMethod), typeof(InertiaCalculationMethod));
            Mass            = (NullablePinnableDouble)  info.GetValue(nameof(Mass),             typeof(NullablePinnableDouble));
            OwnInertia      = (NullablePinnableDouble)  info.GetValue(nameof(OwnInertia),       typeof(NullablePinnableDouble));
            ParalellInertia = (NullablePinnableDouble)  info.GetValue(nameof(ParalellInertia),  typeof(NullablePinnableDouble));
            Geometry        = (ObjectType)              info.GetValue(nameof(Geometry),         typeof(ObjectType));
            OuterRadius     = (NullablePinnableDouble)  info.GetValue(nameof(OuterRadius),      typeof(NullablePinnableDouble));
            InnerRadius     = (NullablePinnableDouble)  info.GetValue(nameof(InnerRadius),      typeof(NullablePinnableDouble));
            Length          = (NullablePinnableDouble)  info.GetValue(nameof(Length),           typeof(NullablePinnableDouble));
            Width           = (NullablePinnableDouble)  info.GetValue(nameof(Width),            typeof(NullablePinnableDouble));
            Height          = (NullablePinnableDouble)  info.GetValue(nameof(Height),           typeof(NullablePinnableDouble));
            MassOfMissing   = (NullablePinnableDouble)  info.GetValue(nameof(MassOfMissing),    typeof(NullablePinnableDouble));
            Density         = (NullablePinnableDouble)  info.GetValue(nameof(Density),          typeof(NullablePinnableDouble));
            SumInertia         = (NullablePinnableDouble)  info.GetValue(nameof(SumInertia),    typeof(NullablePinnableDouble));
        }

        #region Implementation of ISerializable

        /// <summary>
        /// Writes each property together with its runtime type. GetType is called on each value, so
        /// none may be null. That includes Name, which a caller could set to null through its
        /// setter.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new ArgumentNullException("info");

            info.AddValue(nameof(Name),             Name,               Name.GetType());
            info.AddValue(nameof(Angle),            Angle,              Angle.GetType());
            info.AddValue(nameof(Radius),           Radius,             Radius.GetType());
            info.AddValue(nameof(CalculationMethod),CalculationMethod,  CalculationMethod.GetType());
            info.AddValue(nameof(Mass),             Mass,               Mass.GetType());
            info.AddValue(nameof(OwnInertia),       OwnInertia,         OwnInertia.GetType());
            info.AddValue(nameof(ParalellInertia),  ParalellInertia,    ParalellInertia.GetType());
            info.AddValue(nameof(Geometry),         Geometry,           Geometry.GetType());
            info.AddValue(nameof(OuterRadius),      OuterRadius,        OuterRadius.GetType());
            info.AddValue(nameof(InnerRadius),      InnerRadius,        InnerRadius.GetType());
            info.AddValue(nameof(Length),           Length,             Length.GetType());
            info.AddValue(nameof(Width),            Width,              Width.GetType());
            info.AddValue(nameof(Height),           Height,             Height.GetType());
            info.AddValue(nameof(MassOfMissing),    MassOfMissing,      MassOfMissing.GetType());
            info.AddValue(nameof(Density),          Density,            Density.GetType());
            info.AddValue(nameof(SumInertia),    SumInertia,         SumInertia.GetType());
		}
        
        #endregion


        public override bool Equals(object obj)
        {
            return Equals(obj as ObjectData);
        }

        /// <summary>
        /// Name is compared with the string == operator, which is ordinal and handles null on
        /// either side. The wrapped doubles are compared through Equals called on this instance's
        /// values, so those values must not be null.
        /// </summary>
        public bool Equals(ObjectData other)
        {
            return other != null &&
                   Name == other.Name &&
                   Angle.Equals(other.Angle) &&
                   Radius.Equals(other.Radius) &&
                   CalculationMethod == other.CalculationMethod &&
                   Mass.Equals(other.Mass) &&
                   OwnInertia.Equals(other.OwnInertia) &&
                   ParalellInertia.Equals(other.ParalellInertia) &&
                   Geometry == other.Geometry &&
                   OuterRadius.Equals(other.OuterRadius) &&
                   InnerRadius.Equals(other.InnerRadius) &&
                   Length.Equals(other.Length) &&
                   Width.Equals(other.Width) &&
                   Height.Equals(other.Height) &&
                   MassOfMissing.Equals(other.MassOfMissing) &&
                   Density.Equals(other.Density) &&
                   SumInertia.Equals(other.SumInertia);
        }

        /// <summary>
        /// Uses a HashCode instance with Add calls because HashCode.Combine takes at most eight
        /// values and there are sixteen here. The order of the Add calls affects the result, and
        /// the set of members matches the ones Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(Name);
            hashCode.Add(Angle);
            hashCode.Add(Radius);
            hashCode.Add(CalculationMethod);
            hashCode.Add(Mass);
            hashCode.Add(OwnInertia);
            hashCode.Add(ParalellInertia);
            hashCode.Add(Geometry);
            hashCode.Add(OuterRadius);
            hashCode.Add(InnerRadius);
            hashCode.Add(Length);
            hashCode.Add(Width);
            hashCode.Add(Height);
            hashCode.Add(MassOfMissing);
            hashCode.Add(Density);
            hashCode.Add(SumInertia);
            return hashCode.ToHashCode();
        }
    }
}
