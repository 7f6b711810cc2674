/*
 * Holds the outcome of a linear motor dimensioning run as one immutable record of seventeen
 * values: four curve points, three utilization percentages, three motor limit values, six load
 * forces and velocities, and one flag. Every property is get-only, so values can be set only by
 * one of the constructors: the full one, the copy one that Clone uses, or the serialization one.
 * GetObjectData and the serialization constructor work as a pair that share the property names as
 * keys. A null value is left out when writing and comes back as null when reading. Equals and
 * GetHashCode both walk the same seventeen values in the same order.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.LinearMotor
{
    /// <summary>
    /// Stores different dimensioning results of a linear motor.
    /// </summary>
    [Serializable]
    public class LinearMotorDimensioningResults : EqualityComparerBase<LinearMotorDimensioningResults>, ISerializable
    {
        /// <summary>
        /// Result thermal load point.
        /// </summary>
        public CurvePoint2D ThermalLoadPoint { get; }

        /// <summary>
        /// Result continuous load point at thermal load velocity
        /// </summary>
        public CurvePoint2D ContinuousCurvePointAtThermalLoadPoint { get; }

        /// <summary>
        /// Result peak load point.
        /// </summary>
        public CurvePoint2D PeakLoadPoint { get; }

        /// <summary>
        /// Result max load point at peak velocity.
        /// </summary>
        public CurvePoint2D MaxCurvePointAtPeakLoadPoint { get; }

        #region Utilization ratios

        /// <summary>
        /// Thermal force utilization in [%]
        /// </summary>
        public double? ThermalUtilization { get; }

        /// <summary>
        /// Utilization of max static load component by peak load in [%].
        /// </summary>
        public double? UtilizationAtPeakLoadPoint { get; }

        /// <summary>
        /// Overload factor in [%].
        /// </summary>
        /// <remarks>
        /// Definition: MaxForceUtilization / MaxPossibleForce
        /// </remarks>
        public double? UtilizationOfMaxPossibleForce { get; }

        #endregion Utilization ratios

        #region Motor limits

        /// <summary>
        /// Max possible peak force-load that could be delivered by current/selected motor, we assumed that this happened at zero velocity point. [N]
        /// </summary>
        public double? MaxPossibleForce { get; }

        /// <summary>
        /// Max possible velocity at hypothetical max possible force.
        /// </summary>
        public double? VelocityAtMaxPossibleForce { get; }

        /// <summary>
        /// Available overload force for motor [N].
        /// </summary>
        public double? AvailableMaxPossibleForce { get; }

        #endregion Motor limits

        #region Load characteristic parameters

        /// <summary>
        /// Available force for peak load cycle in [N].
        /// </summary>
        public double? AvailablePeakLoad { get; }

        /// <summary>
        /// The max force in the load cycle during peak load. [N]
        /// </summary>
        public double? MaxLoadForce { get; }

        /// <summary>
        /// The velocity of the max force during peak load. [mm/s]
        /// </summary>
        public double? MaxLoadVelocity { get; }

        /// <summary>
        /// Velocity at max force during peak [mm/s]
        /// </summary>
        public double? VelocityAtMaxForce { get; }

        /// <summary>
        /// Available thermal load.
        /// </summary>
        public double? AvailableThermalForce { get; }

        /// <summary>
        /// The maximum static force
        /// </summary>
        public double? MaxStaticLoadForceAtLowVelocity { get; }

        #endregion Load characteristic parameters

        /// <summary>
        /// Is dimensioned by effective force or not.
        /// </summary>
        public bool DimensionedByEffectiveForce { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearMotorDimensioningResults"/> class.
        /// </summary>
        /// <param name="thermalLoadPoint">Result thermal load point.</param>
        /// <param name="continuousCurvePointAtThermalLoadPoint">Result continuous point at continuous velocity.</param>
        /// <param name="peakLoadPoint">Result peak load point.</param>
        /// <param name="maxCurvePointAtPeakLoadPoint">Result peak velocity point.</param>
        /// <param name="thermalUtilization">Utilization of the actual thermal value in%.</param>
        /// <param name="utilizationAtPeakLoadPoint">Utilization of max static force by peak load in percentage.</param>
        /// <param name="utilizationOfMaxPossibleForce">Utilization of max peak force.</param>
        /// <param name="maxPossibleForce">The maximum possible force at limits.</param>
        /// <param name="velocityAtMaxPossibleForce">The velocity at limits.</param>
        /// <param name="availableMaxPossibleForce">Available force for overload</param>
        /// <param name="availablePeakLoad">Available Peak load overload factor.</param>
        /// <param name="maxLoadForce">Max peak force.</param>
        /// <param name="maxLoadVelocity">Max peak velocity.</param>
        /// <param name="velocityAtMaxForce">Velocity at max force.</param>
        /// <param name="availableThermalForce">Available thermal force.</param>
        /// <param name="maxStaticLoadForceAtLowVelocity">Max static force at low velocity load</param>
        /// <param name="dimensionedByEffectiveForce">Is dimensioned by effective force or not</param>
        public LinearMotorDimensioningResults(CurvePoint2D thermalLoadPoint, CurvePoint2D continuousCurvePointAtThermalLoadPoint, CurvePoint2D peakLoadPoint, CurvePoint2D maxCurvePointAtPeakLoadPoint,
            double? thermalUtilization, double? utilizationAtPeakLoadPoint, double? utilizationOfMaxPossibleForce,
            double? maxPossibleForce, double? velocityAtMaxPossibleForce, double? availableMaxPossibleForce,
            double? availablePeakLoad, double? maxLoadForce, double? maxLoadVelocity, double? velocityAtMaxForce,
            double? availableThermalForce, double? maxStaticLoadForceAtLowVelocity, bool dimensionedByEffectiveForce)
        {
            // Arguments are stored exactly as given, with no range or null checks. Any point or
            // nullable number may be null, and readers must expect that; for example, a run that
            // never reached a peak load leaves PeakLoadPoint null.
            ThermalLoadPoint = thermalLoadPoint;
            ContinuousCurvePointAtThermalLoadPoint = continuousCurvePointAtThermalLoadPoint;
            PeakLoadPoint = peakLoadPoint;
            MaxCurvePointAtPeakLoadPoint = maxCurvePointAtPeakLoadPoint;

            // The utilizations are percentages as passed in; nothing here computes them from the
            // forces. UtilizationOfMaxPossibleForce, for example, is not rebuilt from
            // MaxPossibleForce.
            ThermalUtilization = thermalUtilization;
            UtilizationAtPeakLoadPoint = utilizationAtPeakLoadPoint;
            UtilizationOfMaxPossibleForce = utilizationOfMaxPossibleForce;

            // Motor limit group: the largest force the motor could give, the velocity that goes
            // with it, and the overload force left over.
            MaxPossibleForce = maxPossibleForce;
            VelocityAtMaxPossibleForce = velocityAtMaxPossibleForce;
            AvailableMaxPossibleForce = availableMaxPossibleForce;

            // Load characteristic group, taken from the load cycle rather than from the motor.
            AvailablePeakLoad = availablePeakLoad;
            MaxLoadForce = maxLoadForce;
            MaxLoadVelocity = maxLoadVelocity;
            VelocityAtMaxForce = velocityAtMaxForce;
            AvailableThermalForce = availableThermalForce;

            MaxStaticLoadForceAtLowVelocity = maxStaticLoadForceAtLowVelocity;
            
            // This is the only non-nullable value, so it always has a definite true or false, and
            // GetObjectData always writes it.
            DimensionedByEffectiveForce = dimensionedByEffectiveForce;
        }

        #region Copy & Serialize & Equal Methods

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="obj"></param>
        /// <summary>
        /// No result determined yet: every value null (255 LinearMotorResultsCalculator starts from it).
        /// </summary>
        public LinearMotorDimensioningResults()
        {
        }

        /// <summary>
        /// Copy constructor that Clone uses. It copies all seventeen values one by one, so a new
        /// property must be added here as well or clones will lose it.
        /// </summary>
        public LinearMotorDimensioningResults(LinearMotorDimensioningResults obj)
        {
            // The curve points are assigned as they are, not built again, so the copy and the
            // source hold the same point instances.
            ThermalLoadPoint = obj.ThermalLoadPoint;

            ContinuousCurvePointAtThermalLoadPoint = obj.ContinuousCurvePointAtThermalLoadPoint;

            PeakLoadPoint = obj.PeakLoadPoint;

            MaxCurvePointAtPeakLoadPoint = obj.MaxCurvePointAtPeakLoadPoint;

            ThermalUtilization = obj.ThermalUtilization;

            UtilizationAtPeakLoadPoint = obj.UtilizationAtPeakLoadPoint;

            UtilizationOfMaxPossibleForce = obj.UtilizationOfMaxPossibleForce;

            MaxPossibleForce = obj.MaxPossibleForce;

            VelocityAtMaxPossibleForce = obj.VelocityAtMaxPossibleForce;

            AvailableMaxPossibleForce = obj.AvailableMaxPossibleForce;

            AvailablePeakLoad = obj.AvailablePeakLoad;

            MaxLoadForce = obj.MaxLoadForce;

            MaxLoadVelocity = obj.MaxLoadVelocity;

            VelocityAtMaxForce = obj.VelocityAtMaxForce;

            AvailableThermalForce = obj.AvailableThermalForce;

            MaxStaticLoadForceAtLowVelocity = obj.MaxStaticLoadForceAtLowVelocity;

            DimensionedByEffectiveForce = obj.DimensionedByEffectiveForce;
        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public LinearMotorDimensioningResults(SerializationInfo info, StreamingContext context)
        {
            // Walks only the entries that were actually written. A key that is missing leaves its
            // property at the default, which is null for points and nullable numbers and false for
            // the flag. This is how the null values that GetObjectData skips come back as null.
            foreach (SerializationEntry data in info)
            {
                // The order of the entries does not matter. A name that matches no case is
                // ignored, so a stream that holds extra keys still loads.
                switch (data.Name)
                {
                    // These literal keys must match the nameof strings used in GetObjectData. If a
                    // property is renamed, the key it writes changes, but the literal here does
                    // not.
                    case "ThermalLoadPoint":
                        {
                            // Reads the value again by name instead of using data.Value, and casts
                            // it to the point type the key belongs to.
                            ThermalLoadPoint = (CurvePoint2D)info.GetValue("ThermalLoadPoint", typeof(CurvePoint2D))!;
                            break;
                        }
                    case "ContinuousCurvePointAtThermalLoadPoint":
                        {
                            ContinuousCurvePointAtThermalLoadPoint = (CurvePoint2D)info.GetValue("ContinuousCurvePointAtThermalLoadPoint", typeof(CurvePoint2D))!;
                            break;
                        }
                    case "PeakLoadPoint":
                        {
                            PeakLoadPoint = (CurvePoint2D)info.GetValue("PeakLoadPoint", typeof(CurvePoint2D))!;
                            break;
                        }
                    case "MaxCurvePointAtPeakLoadPoint":
                        {
                            MaxCurvePointAtPeakLoadPoint = (CurvePoint2D)info.GetValue("MaxCurvePointAtPeakLoadPoint", typeof(CurvePoint2D))!;
                            break;
                        }
                    case "ThermalUtilization":
                        {
                            // The value was written with its runtime type, System.Double, so it is
                            // read back as double and then widened to double? on assignment.
                            ThermalUtilization = (double)info.GetValue("ThermalUtilization", typeof(double))!;
                            break;
                        }
                    case "UtilizationAtPeakLoadPoint":
                        {
                            UtilizationAtPeakLoadPoint = (double)info.GetValue("UtilizationAtPeakLoadPoint", typeof(double))!;
                            break;
                        }
                    case "UtilizationOfMaxPossibleForce":
                        {
                            UtilizationOfMaxPossibleForce = (double)info.GetValue("UtilizationOfMaxPossibleForce", typeof(double))!;
                            break;
                        }
                    case "MaxPossibleForce":
                        {
                            MaxPossibleForce = (double)info.GetValue("MaxPossibleForce", typeof(double))!;
                            break;
                        }
                    case "VelocityAtMaxPossibleForce":
                        {
                            VelocityAtMaxPossibleForce = (double)info.GetValue("VelocityAtMaxPossibleForce", typeof(double))!;
                            break;
                        }
                    case "AvailableMaxPossibleForce":
                        {
                            AvailableMaxPossibleForce = (double)info.GetValue("AvailableMaxPossibleForce", typeof(double))!;
                            break;
                        }
                    case "AvailablePeakLoad":
                        {
                            AvailablePeakLoad = (double)info.GetValue("AvailablePeakLoad", typeof(double))!;
                            break;
                        }
                    case "MaxLoadForce":
                        {
                            MaxLoadForce = (double)info.GetValue("MaxLoadForce", typeof(double))!;
                            break;
                        }
                    case "MaxLoadVelocity":
                        {
                            MaxLoadVelocity = (double)info.GetValue("MaxLoadVelocity", typeof(double))!;
                            break;
                        }
                    case "VelocityAtMaxForce":
                        {
                            VelocityAtMaxForce = (double)info.GetValue("VelocityAtMaxForce", typeof(double))!;
                            break;
                        }
                    case "AvailableThermalForce":
                        {
                            AvailableThermalForce = (double)info.GetValue("AvailableThermalForce", typeof(double))!;
                            break;
                        }
                    case "MaxStaticLoadForceAtLowVelocity":
                        {
                            MaxStaticLoadForceAtLowVelocity = (double)info.GetValue("MaxStaticLoadForceAtLowVelocity", typeof(double))!;
                            break;
                        }
                    case "DimensionedByEffectiveForce":
                        {
                            // The flag is read only when its key is present. A stream without this
                            // key gives false.
                            DimensionedByEffectiveForce = (bool)info.GetValue("DimensionedByEffectiveForce", typeof(bool))!;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Cloning an object serves as making a same copy of the object in a new address
        /// </summary>
        /// <returns>New LinearMotorDimensioningResults object</returns>
        public LinearMotorDimensioningResults Clone()
        {
            // Returns a new instance built by the copy constructor, so the result is equal to this
            // one under Equals but is a separate object.
            return new LinearMotorDimensioningResults(this);
        }

        /// <summary>
        /// Writes all the properties into the SerializationInfo object 
        /// </summary>
        /// <param name="info">SerializationInfo object to be populated</param>
        /// <param name="context">Contextual serialization data</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The serializer supplies info, and a null one is rejected before any value is
            // written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Each nullable value is added only when it is set, so the stream holds only known
            // results. For example, an instance with only MaxLoadForce = 120 set writes two
            // entries: MaxLoadForce and DimensionedByEffectiveForce.
            if (ThermalLoadPoint != null)
            {
                // The key is the property name, and the type is the runtime type of the value. The
                // serialization constructor depends on both of these.
                info.AddValue($"{nameof(ThermalLoadPoint)}", ThermalLoadPoint, ThermalLoadPoint.GetType());
            }
            if (ContinuousCurvePointAtThermalLoadPoint != null)
            {
                info.AddValue($"{nameof(ContinuousCurvePointAtThermalLoadPoint)}", ContinuousCurvePointAtThermalLoadPoint, ContinuousCurvePointAtThermalLoadPoint.GetType());
            }
            if (PeakLoadPoint != null)
            {
                info.AddValue($"{nameof(PeakLoadPoint)}", PeakLoadPoint, PeakLoadPoint.GetType());
            }
            if (MaxCurvePointAtPeakLoadPoint != null)
            {
                info.AddValue($"{nameof(MaxCurvePointAtPeakLoadPoint)}", MaxCurvePointAtPeakLoadPoint, MaxCurvePointAtPeakLoadPoint.GetType());
            }
            if (ThermalUtilization != null)
            {
                // When a double? that holds a value is boxed, it becomes a plain double, so
                // GetType reports System.Double. This matches the typeof(double) read in the
                // serialization constructor.
                info.AddValue($"{nameof(ThermalUtilization)}", ThermalUtilization, ThermalUtilization.GetType());
            }
            if (UtilizationAtPeakLoadPoint != null)
            {
                info.AddValue($"{nameof(UtilizationAtPeakLoadPoint)}", UtilizationAtPeakLoadPoint, UtilizationAtPeakLoadPoint.GetType());
            }
            if (UtilizationOfMaxPossibleForce != null)
            {
                info.AddValue($"{nameof(UtilizationOfMaxPossibleForce)}", UtilizationOfMaxPossibleForce, UtilizationOfMaxPossibleForce.GetType());
            }
            if (MaxPossibleForce != null)
            {
                info.AddValue($"{nameof(MaxPossibleForce)}", MaxPossibleForce, MaxPossibleForce.GetType());
            }
            if (VelocityAtMaxPossibleForce != null)
            {
                info.AddValue($"{nameof(VelocityAtMaxPossibleForce)}", VelocityAtMaxPossibleForce, VelocityAtMaxPossibleForce.GetType());
            }
            if (AvailableMaxPossibleForce != null)
            {
                info.AddValue($"{nameof(AvailableMaxPossibleForce)}", AvailableMaxPossibleForce, AvailableMaxPossibleForce.GetType());
            }
            if (AvailablePeakLoad != null)
            {
                info.AddValue($"{nameof(AvailablePeakLoad)}", AvailablePeakLoad, AvailablePeakLoad.GetType());
            }
            if (MaxLoadForce != null)
            {
                info.AddValue($"{nameof(MaxLoadForce)}", MaxLoadForce, MaxLoadForce.GetType());
            }
            if (MaxLoadVelocity != null)
            {
                info.AddValue($"{nameof(MaxLoadVelocity)}", MaxLoadVelocity, MaxLoadVelocity.GetType());
            }
            if (VelocityAtMaxForce != null)
            {
                info.AddValue($"{nameof(VelocityAtMaxForce)}", VelocityAtMaxForce, VelocityAtMaxForce.GetType());
            }
            if (AvailableThermalForce != null)
            {
                info.AddValue($"{nameof(AvailableThermalForce)}", AvailableThermalForce, AvailableThermalForce.GetType());
            }
            if (MaxStaticLoadForceAtLowVelocity != null)
            {
                info.AddValue($"{nameof(MaxStaticLoadForceAtLowVelocity)}", MaxStaticLoadForceAtLowVelocity, MaxStaticLoadForceAtLowVelocity.GetType());
            }
            // The flag is written with no null check because a bool always has a value.
            info.AddValue($"{nameof(DimensionedByEffectiveForce)}", DimensionedByEffectiveForce, DimensionedByEffectiveForce.GetType());
        }
        
        /// <summary>
        /// Equal property uses to check does two different objects have same values.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The same instance is equal to itself, and this check skips every field comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // Requires the exact runtime type, so an instance of a derived type is never equal to
            // a base instance, even when all values match.
            if (typeof(LinearMotorDimensioningResults) != obj.GetType())
            {
                return false;
            }

            // The cast cannot fail here, because the type check above has already matched exactly.
            var other = (LinearMotorDimensioningResults)obj;

            // Points are compared with the default equality comparer for their base curve point
            // type. A value stops the check as soon as it differs: the first difference returns
            // false, and no later value is looked at.
            if (EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(ThermalLoadPoint, other.ThermalLoadPoint) == false)
            {
                return false;
            }

            if (EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(ContinuousCurvePointAtThermalLoadPoint, other.ContinuousCurvePointAtThermalLoadPoint) == false)
            {
                return false;
            }

            if (EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakLoadPoint, other.PeakLoadPoint) == false)
            {
                return false;
            }

            if (EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(MaxCurvePointAtPeakLoadPoint, other.MaxCurvePointAtPeakLoadPoint) == false)
            {
                return false;
            }

            // The nullable numbers are compared with the imported Double helper's IsNullableEqual
            // rather than with ==, so how two nulls, or a null and a number, compare is decided by
            // that helper.
            if (Double.IsNullableEqual(ThermalUtilization, other.ThermalUtilization) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(UtilizationAtPeakLoadPoint, other.UtilizationAtPeakLoadPoint) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(UtilizationOfMaxPossibleForce, other.UtilizationOfMaxPossibleForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(MaxPossibleForce, other.MaxPossibleForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(VelocityAtMaxPossibleForce, other.VelocityAtMaxPossibleForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(AvailableMaxPossibleForce, other.AvailableMaxPossibleForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(AvailablePeakLoad, other.AvailablePeakLoad) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(MaxLoadForce, other.MaxLoadForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(MaxLoadVelocity, other.MaxLoadVelocity) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(VelocityAtMaxForce, other.VelocityAtMaxForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(AvailableThermalForce, other.AvailableThermalForce) == false)
            {
                return false;
            }

            if (Double.IsNullableEqual(MaxStaticLoadForceAtLowVelocity, other.MaxStaticLoadForceAtLowVelocity) == false)
            {
                return false;
            }

            // The flag is compared directly, and it is the last value checked.
            if (DimensionedByEffectiveForce != other.DimensionedByEffectiveForce)
            {
                return false;
            }

            // Reached only when all seventeen values have matched.
            return true;
        }

        /// <summary>
        /// Produces a hash code.
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Builds the hash from the same seventeen values that Equals compares, fed in the same
            // order as Equals checks them.
            var hash = new HashCode();
            // HashCode.Add accepts null references and nullable values that have no value, so an
            // unset result still adds to the hash and does not throw.
            hash.Add(ThermalLoadPoint);
            hash.Add(ContinuousCurvePointAtThermalLoadPoint);
            hash.Add(PeakLoadPoint);
            hash.Add(MaxCurvePointAtPeakLoadPoint);
            hash.Add(ThermalUtilization);
            hash.Add(UtilizationAtPeakLoadPoint);
            hash.Add(UtilizationOfMaxPossibleForce);
            hash.Add(MaxPossibleForce);
            hash.Add(VelocityAtMaxPossibleForce);
            hash.Add(AvailableMaxPossibleForce);
            hash.Add(AvailablePeakLoad);
            hash.Add(MaxLoadForce);
            hash.Add(MaxLoadVelocity);
            hash.Add(VelocityAtMaxForce);
            hash.Add(AvailableThermalForce);
            hash.Add(MaxStaticLoadForceAtLowVelocity);
            hash.Add(DimensionedByEffectiveForce);
            // Because every value is included, changing any single result value, or any point,
            // usually changes the hash.
            return hash.ToHashCode();
        }
        #endregion Copy & Serialize & Equal Methods
    }
}
