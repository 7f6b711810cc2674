/*
 * Holds the time-discretized form of a load cycle: step width, section count, per-section lists,
 * peak values and gear and traversing distances, alongside a name, a friction setting and a
 * traversing kind. It takes part in ISerializable by writing nine named entries in GetObjectData
 * and reading the same names back in the serialization constructor, so a key renamed on one side
 * must be renamed on the other. Clone gives a deep copy of the peak values and the sections.
 * Equality compares DeltaT and the two distances through Compare.Double.IsEqual, the rest exactly,
 * and the nested objects through their own Equals.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Siemens.Sizer.Significance;
using System.Runtime.Serialization;


namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    [Serializable]
    public class DiscretizedLoad : IDiscretizedLoad, ICloneable<IDiscretizedLoad>, ISerializable, ICloneable<DiscretizedLoad>, IEquatable<DiscretizedLoad>
    {
        public string LoadName { get; set; }

        public int FrictionAtStandStill { get; set; }

        public TraversingType TraversingKind { get; set; }  // Type of traversing

        public double DeltaT { get; set; }               // Discretization time 

        #region Properties of secondary interest

        /// <summary>
        /// Number of discretization intervals from zero movement time to total movement time.
        /// </summary>
        public long NumberOfSections { get; set; }

        /// <summary>
        /// Defaulted to an empty instance, so Clone, GetObjectData and Equals can call into it on a
        /// new object.
        /// </summary>
        public IDiscretizedSections DiscretizedSections { get; set; }

        /// <summary>
        /// Typed as the interface, but Clone and the serialization constructor both produce the
        /// concrete MaxValues.
        /// </summary>
        public IDiscretizedMaxValues MaxValues { get; set; }

        /// <summary>
        /// Distance per rotation of gear box belonging to the load cycle.
        /// </summary>
        public double DistancePerRotation { get; set; }

        /// <summary>
        /// Traversig distance for the current load cycle to compute the average speed.
        /// Filling is optional with NaN, in this case the average speed shall not show up in the GUI.
        /// </summary>
        public double TraversingDistance { get; set; }

        public DiscretizedLoad()
        {
            // The non-null defaults matter: GetObjectData calls GetType on LoadName,
            // DiscretizedSections and MaxValues and would throw on null. The numeric properties
            // keep 0.
            LoadName = string.Empty;
            MaxValues = new MaxValues();
            DiscretizedSections = new DiscretizedSections();
        }

        public DiscretizedLoad(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo.GetValue throws SerializationException for a missing name, so a
            // stream lacking any of these nine entries cannot be read; the null-forgiving
            // operators only silence warnings and do not guard against null.
            LoadName = (string)info.GetValue("LoadName", typeof(string))!;
            FrictionAtStandStill = (int)info.GetValue("FrictionAtStandStill", FrictionAtStandStill.GetType())!;
            TraversingKind = (TraversingType)info.GetValue("TraversingKind", typeof(TraversingType))!;
            DeltaT = (double)info.GetValue("DeltaT", DeltaT.GetType())!;
            NumberOfSections = (long)info.GetValue("NumberOfSections", NumberOfSections.GetType())!;
            // Asks for the concrete DiscretizedSections type, so whatever was stored under this
            // key must convert to it.
            DiscretizedSections = (IDiscretizedSections)info.GetValue("DiscretizedSections", typeof(DiscretizedSections))!;
            MaxValues = (MaxValues)info.GetValue("MaxValues", typeof(MaxValues))!;
            DistancePerRotation = (double)info.GetValue("DistancePerRotation", typeof(double))!;
            TraversingDistance = (double)info.GetValue("TraversingDistance", typeof(double))!;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));
            // Each entry is written with the runtime type of its value; a null LoadName throws
            // NullReferenceException here.
            info.AddValue("LoadName", LoadName, LoadName.GetType());
            info.AddValue("FrictionAtStandStill", FrictionAtStandStill, FrictionAtStandStill.GetType());
            info.AddValue("TraversingKind", TraversingKind, TraversingKind.GetType());
            info.AddValue("DeltaT", DeltaT, DeltaT.GetType());
            info.AddValue("NumberOfSections", NumberOfSections, NumberOfSections.GetType());
            info.AddValue("DiscretizedSections", DiscretizedSections, DiscretizedSections.GetType());
            info.AddValue("MaxValues", MaxValues, MaxValues.GetType());
            // The last two entries name typeof(double) directly, matching how the reader requests
            // them.
            info.AddValue("DistancePerRotation", DistancePerRotation, typeof(double));
            info.AddValue("TraversingDistance", TraversingDistance, typeof(double));
        }

        #endregion

        public DiscretizedLoad Clone()
        {
            // LoadName is shared because strings are immutable, and DiscretizedSections is copied
            // through its own Clone. MaxValues is copied property by property, so a property added
            // to MaxValues must also be listed here, or the copy keeps that property's default.
            var discreteload = new DiscretizedLoad
            {
                DeltaT = DeltaT,
                FrictionAtStandStill = FrictionAtStandStill,
                LoadName = LoadName,
                MaxValues = new MaxValues
                {
                    AccelerationAtMaximumWorkLoad = MaxValues.AccelerationAtMaximumWorkLoad,
                    AdditionalInertiaMotorSide = MaxValues.AdditionalInertiaMotorSide,
                    SumOfInertiaLoadSide = MaxValues.SumOfInertiaLoadSide,
                    TotalSwitchingOperations = MaxValues.TotalSwitchingOperations,
                    MaximumWorkSpeed = MaxValues.MaximumWorkSpeed,
                    MaximumWorkLoad = MaxValues.MaximumWorkLoad,
                    MaximumWorkSpeedAtMaximumWorkLoad = MaxValues.MaximumWorkSpeedAtMaximumWorkLoad,
                    SignOfWorkLoad = MaxValues.SignOfWorkLoad,
                    MaximumStaticWorkLoad = MaxValues.MaximumStaticWorkLoad,
                    MinimumConstantWorkSpeed = MaxValues.MinimumConstantWorkSpeed
                },
                NumberOfSections = NumberOfSections,
                TraversingKind = TraversingKind,
                DiscretizedSections = DiscretizedSections.Clone(),
                DistancePerRotation = DistancePerRotation,
                TraversingDistance = TraversingDistance
            };

            return discreteload;
        }

        /// <summary>
        /// The explicit interface clone returns the same deep copy as the typed Clone.
        /// </summary>
        IDiscretizedLoad ICloneable<IDiscretizedLoad>.Clone()
        {
            return Clone();
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as DiscretizedLoad);
        }

        public bool Equals(DiscretizedLoad? other)
        {
            // DeltaT, DistancePerRotation and TraversingDistance go through Compare.Double.IsEqual
            // rather than ==. The static object.Equals used on the nested values treats two nulls
            // as equal and otherwise calls the left value's Equals.
            return other != null &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(DeltaT, other.DeltaT) &&
                   FrictionAtStandStill == other.FrictionAtStandStill &&
                   LoadName == other.LoadName &&
                   NumberOfSections == other.NumberOfSections &&
                   TraversingKind == other.TraversingKind &&
                   Equals(MaxValues, other.MaxValues) &&
                   Equals(DiscretizedSections, other.DiscretizedSections) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(DistancePerRotation, other.DistancePerRotation) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(TraversingDistance, other.TraversingDistance);
        }

        public override int GetHashCode()
        {
            // Adds fields in a fixed order; NumberOfSections is left out of the hash, although
            // Equals compares it.
            HashCode hash = new HashCode();
            hash.Add(DeltaT);
            hash.Add(FrictionAtStandStill);
            hash.Add(LoadName);
            hash.Add(TraversingKind);
            hash.Add(MaxValues);
            hash.Add(DiscretizedSections);
            hash.Add(DistancePerRotation);
            hash.Add(TraversingDistance);
            return hash.ToHashCode();
        }
    }
}
