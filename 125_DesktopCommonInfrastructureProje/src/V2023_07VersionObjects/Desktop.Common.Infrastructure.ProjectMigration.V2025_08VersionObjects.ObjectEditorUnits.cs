/*
 * Holds one unit identifier for each of eleven quantities: three inertias, radius, angle, mass,
 * outer and inner radius, length, width and missing mass. Each is read and written through
 * GetValue and SetValue of EditorUnitsBase, using the property name as the key. The constructor
 * assigns all eleven through the setters, so every key has been set once before any caller reads
 * it. Equals and GetHashCode use exactly these eleven values.
 */
using Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;
using System;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    [Serializable]
    public sealed class ObjectEditorUnits : EditorUnitsBase, IEquatable<ObjectEditorUnits>
    {
        /// <summary>
        /// Every unit property follows this shape. Because nameof supplies the key, renaming a
        /// property also renames the key under which the base class keeps its unit.
        /// </summary>
        public UnitId OwnInertiaUnitId
        {
            get
            {
                return GetValue(nameof(OwnInertiaUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(OwnInertiaUnitId));
            }
        }


        public UnitId ParallelInertiaUnitId
        {
            get
            {
                return GetValue(nameof(ParallelInertiaUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(ParallelInertiaUnitId));
            }
        }


        public UnitId SumInertiaUnitId
        {
            get
            {
                return GetValue(nameof(SumInertiaUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(SumInertiaUnitId));
            }
        }
        public UnitId RadiusUnitId
        {
            get
            {
                return GetValue(nameof(RadiusUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(RadiusUnitId));
            }
        }

        public UnitId AngleUnitId
        {
            get
            {
                return GetValue(nameof(AngleUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(AngleUnitId));
            }
        }

        public UnitId MassUnitId
        {
            get
            {
                return GetValue(nameof(MassUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(MassUnitId));
            }
        }

        public UnitId OuterRadiusUnitId
        {
            get
            {
                return GetValue(nameof(OuterRadiusUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(OuterRadiusUnitId));
            }
        }

        public UnitId InnerRadiusUnitId
        {
            get
            {
                return GetValue(nameof(InnerRadiusUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(InnerRadiusUnitId));
            }
        }

        public UnitId LengthUnitId
        {
            get
            {
                return GetValue(nameof(LengthUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(LengthUnitId));
            }
        }

        public UnitId WidthUnitId
        {
            get
            {
                return GetValue(nameof(WidthUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(WidthUnitId));
            }
        }

        public UnitId MassMissingUnitId
        {
            get
            {
                return GetValue(nameof(MassMissingUnitId)); ;
            }
            set
            {
                SetValue(value, nameof(MassMissingUnitId));
            }
        }

        public ObjectEditorUnits()
        {
            // Example: a new instance reports MomentOfInertia_kgxSqrMeter for all three inertias,
            // Length_m for radius, outer radius, inner radius, length and width, Mass_kg for both
            // masses, and PlaneAngle_Degrees for the angle.
            OwnInertiaUnitId = UnitId.MomentOfInertia_kgxSqrMeter;
            ParallelInertiaUnitId = UnitId.MomentOfInertia_kgxSqrMeter;
            SumInertiaUnitId = UnitId.MomentOfInertia_kgxSqrMeter;

            RadiusUnitId = UnitId.Length_m;
            AngleUnitId = UnitId.PlaneAngle_Degrees;
            MassUnitId = UnitId.Mass_kg;
            OuterRadiusUnitId = UnitId.Length_m;
            InnerRadiusUnitId = UnitId.Length_m;
            LengthUnitId = UnitId.Length_m;
            WidthUnitId = UnitId.Length_m;
            MassMissingUnitId = UnitId.Mass_kg;
        }

        /// <summary>
        /// A null argument or any other type becomes null through the as cast, which yields false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as ObjectEditorUnits);
        }

        /// <summary>
        /// Compares the eleven units with ==. Only these take part, and no base-class Equals is
        /// called.
        /// </summary>
        public bool Equals(ObjectEditorUnits? other)
        {
            return other != null &&
                   OwnInertiaUnitId == other.OwnInertiaUnitId &&
                   ParallelInertiaUnitId == other.ParallelInertiaUnitId &&
                   SumInertiaUnitId == other.SumInertiaUnitId &&
                   RadiusUnitId == other.RadiusUnitId &&
                   AngleUnitId == other.AngleUnitId &&
                   MassUnitId == other.MassUnitId &&
                   OuterRadiusUnitId == other.OuterRadiusUnitId &&
                   InnerRadiusUnitId == other.InnerRadiusUnitId &&
                   LengthUnitId == other.LengthUnitId &&
                   WidthUnitId == other.WidthUnitId &&
                   MassMissingUnitId == other.MassMissingUnitId;
        }

        /// <summary>
        /// Adds the eleven units in the same order that Equals compares them, so equal instances
        /// get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(OwnInertiaUnitId);
            hash.Add(ParallelInertiaUnitId);
            hash.Add(SumInertiaUnitId);
            hash.Add(RadiusUnitId);
            hash.Add(AngleUnitId);
            hash.Add(MassUnitId);
            hash.Add(OuterRadiusUnitId);
            hash.Add(InnerRadiusUnitId);
            hash.Add(LengthUnitId);
            hash.Add(WidthUnitId);
            hash.Add(MassMissingUnitId);
            return hash.ToHashCode();
        }
    }


}
