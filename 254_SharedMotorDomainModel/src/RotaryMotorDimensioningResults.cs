/*
 * Holds the results of dimensioning a rotary motor as a set of init-only values: four curve
 * points, utilization ratios, torque, speed and inertia figures, a nested overload result and two
 * flags. The parameterless constructor leaves every value empty except for an empty overload
 * result. The full constructor stores whatever it is given, and the two static copy helpers reuse
 * it to change a single value. GetObjectData writes only the values that are set, and the
 * serialization constructor reads back the entries it finds by name, so a null value comes back as
 * null after a round trip. Equals, GetHashCode, Clone, the copy helpers and both serialization
 * members each list all 22 properties, so a property added to the class has to be added to every
 * one of them.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel
{
    /// <summary>
    /// Because the class is marked [Serializable] and implements ISerializable, a formatter writes
    /// an instance through GetObjectData and rebuilds it through the (SerializationInfo,
    /// StreamingContext) constructor, instead of copying the fields itself.
    /// </summary>
    [Serializable]
    public class RotaryMotorDimensioningResults : EqualityComparerBase<RotaryMotorDimensioningResults>, ISerializable
    {
        /// <summary>
        /// Equals compares each of the four curve points through
        /// EqualityComparer&lt;CurvePoint&lt;CurvePoint2D&gt;&gt;.Default, and GetObjectData writes
        /// each one under its property name only when it is not null.
        /// </summary>
        public CurvePoint2D? ThermalLoadPoint { get; init; }

        public CurvePoint2D? ContinuousCurvePointAtThermalLoadPoint { get; init; }

        public CurvePoint2D? PeakLoadPoint { get; init; }

        public CurvePoint2D? MaxCurvePointAtPeakLoadPoint { get; init; }

        /// <summary>
        /// This utilization value and the torque, speed and inertia values below stay null until
        /// they are set. GetObjectData leaves them out while they are null, and Equals compares
        /// them with Compare.Double.IsNullableEqual rather than with the == operator.
        /// </summary>
        public double? ThermalUtilization { get; init; }

        public double? UtilizationAtPeakLoadPoint { get; init; }

        public double? UtilizationOfMaxPossibleTorque { get; init; }

        public double? SpeedUtilization { get; init; }

        /// <summary>
        /// After the parameterless constructor this holds a new, empty DimensioningResultsOverload.
        /// The full constructor stores whatever it receives, including null, and it stays null
        /// after deserialization when the stream has no entry for it. Equals and Clone both call
        /// members on this value of the current instance, so it has to be set before either is
        /// called.
        /// </summary>
        public DimensioningResultsOverload OverloadResults { get; init; }

        public double? MaxPossibleTorque { get; init; }

        public double? SpeedAtMaxPossibleTorque { get; init; }

        /// <summary>
        /// The spelling AvailabeMaxPossibleTorque is also the serialization entry name, because
        /// both reading and writing use nameof. Renaming the property changes that key, and a
        /// stream written under the old key would no longer fill it, since the reader ignores names
        /// it does not know.
        /// </summary>
        public double? AvailabeMaxPossibleTorque { get; init; }

        public double? AvailablePeakLoad { get; init; }

        public double? MaxLoadTorque { get; init; }

        public double? MaxLoadSpeed { get; init; }

        /// <summary>
        /// IsVpmAllowed has three states. Equals compares it with Nullable.Equals, so two nulls are
        /// equal and a null differs from both true and false.
        /// </summary>
        public bool? IsVpmAllowed { get; init; }

        public double? InertiaRatio { get; init; }

        public double? SumOfExternalInertia { get; init; }

        public double? SpeedAtMaxTorque { get; init; }

        public double? AvailableThermalTorque { get; init; }

        public double? MaxStaticLoadTorqueAtLowSpeed { get; init; }

        /// <summary>
        /// DimensionedByEffectiveTorque is the only non-nullable property. It starts as false,
        /// GetObjectData always writes it, and it stays false after deserialization when its entry
        /// is missing.
        /// </summary>
        public bool DimensionedByEffectiveTorque { get; init; }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="RotaryMotorDimensioningResults"/> class.
        /// </summary>
        public RotaryMotorDimensioningResults()
        {
            // These assignments repeat the defaults the properties already have, so they record
            // the starting state of a new instance rather than change it.
            ThermalLoadPoint = null;
            ContinuousCurvePointAtThermalLoadPoint = null;
            PeakLoadPoint = null;
            MaxCurvePointAtPeakLoadPoint = null;
            ThermalUtilization = null;
            UtilizationAtPeakLoadPoint = null;
            UtilizationOfMaxPossibleTorque = null;
            SpeedUtilization = null;
            MaxPossibleTorque = null;
            SpeedAtMaxPossibleTorque = null;
            AvailabeMaxPossibleTorque = null;
            AvailablePeakLoad = null;
            AvailableThermalTorque = null;
            MaxLoadTorque = null;
            MaxLoadSpeed = null;
            SumOfExternalInertia = null;
            InertiaRatio = null;
            SpeedAtMaxTorque = null;
            IsVpmAllowed = null;
            MaxStaticLoadTorqueAtLowSpeed = null;
            DimensionedByEffectiveTorque = false;
            // OverloadResults is the only member given an object here. Clone builds on this
            // constructor and then replaces this object with a clone of the source's overload
            // results.
            OverloadResults = new DimensioningResultsOverload();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="RotaryMotorDimensioningResults"/> class.
        /// </summary>
        /// <param name="thermalLoadPoint">Thermal load point</param>
        /// <param name="continuousCurvePointAtThermalLoadPoint">Continuos curve
        /// at thermal load point</param>
        /// <param name="peakLoadPoint">Peak load point</param>
        /// <param name="maxCurvePointAtPeakLoadPoint">Max curve at peak load
        /// </param>
        /// <param name="thermalUtilization">Thermal utilization</param>
        /// <param name="utilizationAtPeakLoadPoint">Utilization at peak
        /// load point</param>
        /// <param name="utilizationOfMaxPossibleTorque">Utilization of max
        /// possible torque</param>
        /// <param name="speedUtilization">Speed utilization</param>
        /// <param name="overloadResults">Overload results</param>
        /// <param name="maxPossibleTorque">Max possible torque</param>
        /// <param name="speedAtMaxPossibleTorque">Speed at max possible torque
        /// </param>
        /// <param name="availabeMaxPossibleTorque">Availabe max possible torque
        /// </param>
        /// <param name="availablePeakLoad">Available peak load</param>
        /// <param name="availableThermalTorque">Available thermal torque</param>
        /// <param name="maxLoadTorque">Max load torque</param>
        /// <param name="maxLoadSpeed">Max load speed</param>
        /// <param name="sumOfExternalInertia">Sum of external inertia</param>
        /// <param name="inertiaRatio">Inertia ratio</param>
        /// <param name="speedAtMaxTorque">Speed at max torque</param>
        /// <param name="isVpmAllowed">Value indicating whether vpm is allowed</param>
        /// <param name="maxStaticLoadTorqueAtLowSpeed">Max torque at low speed
        /// </param>
        /// <param name="dimensionedByEffectiveTorque">Value indicating whether
        /// the motor was dimensioned by effective torque
        /// </param>
        public RotaryMotorDimensioningResults(
            CurvePoint2D? thermalLoadPoint,
            CurvePoint2D? continuousCurvePointAtThermalLoadPoint,
            CurvePoint2D? peakLoadPoint,
            CurvePoint2D? maxCurvePointAtPeakLoadPoint,
            double? thermalUtilization,
            double? utilizationAtPeakLoadPoint,
            double? utilizationOfMaxPossibleTorque,
            double? speedUtilization,
            DimensioningResultsOverload overloadResults,
            double? maxPossibleTorque,
            double? speedAtMaxPossibleTorque,
            double? availabeMaxPossibleTorque,
            double? availablePeakLoad,
            double? availableThermalTorque,
            double? maxLoadTorque,
            double? maxLoadSpeed,
            double? sumOfExternalInertia,
            double? inertiaRatio,
            double? speedAtMaxTorque,
            bool? isVpmAllowed,
            double? maxStaticLoadTorqueAtLowSpeed,
            bool dimensionedByEffectiveTorque)
        {
            // Each argument is stored unchanged and without checks, and null is accepted for every
            // nullable parameter and for overloadResults. Both copy helpers pass their values by
            // position, so reordering parameters of the same type would move values into the wrong
            // properties without a compile error.
            ThermalLoadPoint = thermalLoadPoint;
            ContinuousCurvePointAtThermalLoadPoint
                = continuousCurvePointAtThermalLoadPoint;
            PeakLoadPoint = peakLoadPoint;
            MaxCurvePointAtPeakLoadPoint = maxCurvePointAtPeakLoadPoint;
            ThermalUtilization = thermalUtilization;
            UtilizationAtPeakLoadPoint = utilizationAtPeakLoadPoint;
            UtilizationOfMaxPossibleTorque = utilizationOfMaxPossibleTorque;
            SpeedUtilization = speedUtilization;
            OverloadResults = overloadResults;
            MaxPossibleTorque = maxPossibleTorque;
            SpeedAtMaxPossibleTorque = speedAtMaxPossibleTorque;
            AvailabeMaxPossibleTorque = availabeMaxPossibleTorque;
            AvailablePeakLoad = availablePeakLoad;
            AvailableThermalTorque = availableThermalTorque;
            MaxLoadTorque = maxLoadTorque;
            MaxLoadSpeed = maxLoadSpeed;
            SumOfExternalInertia = sumOfExternalInertia;
            InertiaRatio = inertiaRatio;
            SpeedAtMaxTorque = speedAtMaxTorque;
            IsVpmAllowed = isVpmAllowed;
            MaxStaticLoadTorqueAtLowSpeed = maxStaticLoadTorqueAtLowSpeed;
            DimensionedByEffectiveTorque = dimensionedByEffectiveTorque;
        }

        /// <summary>
        /// The properties are init-only, so changing one value means building a new instance. This
        /// helper forwards every value of source through the full constructor and substitutes only
        /// speedUtilization. For example, a source with SpeedUtilization 0.8 and an argument of
        /// 0.95 gives a copy that differs only in SpeedUtilization, which is now 0.95; an argument
        /// of null clears it. OverloadResults is passed on as the source's value and is not cloned.
        /// </summary>
        public static RotaryMotorDimensioningResults CreateCopyWithSpeedUtilization(RotaryMotorDimensioningResults source, double? speedUtilization)
        {
            // A null source gives a null result rather than an exception, so callers have to
            // handle null.
            if (source == null)
            {
                return null;
            }

            // Apart from speedUtilization, each argument is the source property at the same
            // position in the full constructor's parameter list.
            return new RotaryMotorDimensioningResults(
                source.ThermalLoadPoint,
                source.ContinuousCurvePointAtThermalLoadPoint,
                source.PeakLoadPoint,
                source.MaxCurvePointAtPeakLoadPoint,
                source.ThermalUtilization,
                source.UtilizationAtPeakLoadPoint,
                source.UtilizationOfMaxPossibleTorque,
                speedUtilization,
                source.OverloadResults,
                source.MaxPossibleTorque,
                source.SpeedAtMaxPossibleTorque,
                source.AvailabeMaxPossibleTorque,
                source.AvailablePeakLoad,
                source.AvailableThermalTorque,
                source.MaxLoadTorque,
                source.MaxLoadSpeed,
                source.SumOfExternalInertia,
                source.InertiaRatio,
                source.SpeedAtMaxTorque,
                source.IsVpmAllowed,
                source.MaxStaticLoadTorqueAtLowSpeed,
                source.DimensionedByEffectiveTorque);
        }

        /// <summary>
        /// Follows the same pattern as CreateCopyWithSpeedUtilization, but substitutes
        /// overloadResults and keeps source.SpeedUtilization. The new overload result is stored as
        /// given, and null is accepted.
        /// </summary>
        public static RotaryMotorDimensioningResults CreateCopyWithOverloadResults(RotaryMotorDimensioningResults source, DimensioningResultsOverload overloadResults)
        {
            // A null source gives null here too.
            if (source == null)
            {
                return null;
            }

            return new RotaryMotorDimensioningResults(
                source.ThermalLoadPoint,
                source.ContinuousCurvePointAtThermalLoadPoint,
                source.PeakLoadPoint,
                source.MaxCurvePointAtPeakLoadPoint,
                source.ThermalUtilization,
                source.UtilizationAtPeakLoadPoint,
                source.UtilizationOfMaxPossibleTorque,
                source.SpeedUtilization,
                overloadResults,
                source.MaxPossibleTorque,
                source.SpeedAtMaxPossibleTorque,
                source.AvailabeMaxPossibleTorque,
                source.AvailablePeakLoad,
                source.AvailableThermalTorque,
                source.MaxLoadTorque,
                source.MaxLoadSpeed,
                source.SumOfExternalInertia,
                source.InertiaRatio,
                source.SpeedAtMaxTorque,
                source.IsVpmAllowed,
                source.MaxStaticLoadTorqueAtLowSpeed,
                source.DimensionedByEffectiveTorque);
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="RotaryMotorDimensioningResults"/> class.
        /// </summary>
        /// <param name="info">Info</param>
        /// <param name="context">Context</param>
        public RotaryMotorDimensioningResults(
            SerializationInfo info,
            StreamingContext context)
        {
            // The constructor walks the entries that are actually stored instead of asking for
            // each name. GetObjectData leaves null values out, and SerializationInfo.GetValue
            // throws a SerializationException for a name it does not hold. An absent entry
            // therefore leaves its property at the type default.
            var infoEnumerator = info.GetEnumerator();

            while (infoEnumerator.MoveNext())
            {
                var entry = infoEnumerator.Current;

                // Entries are matched by nameof, so the keys must equal those GetObjectData
                // writes. A name that matches no case is skipped without error.
                switch (entry.Name)
                {
                    case nameof(ThermalLoadPoint):
                        // An entry for a curve point exists only if the point was non-null when it
                        // was written, so a matched entry always carries a value to cast.
                        ThermalLoadPoint
                            = (CurvePoint2D)info.GetValue(
                                nameof(ThermalLoadPoint),
                                typeof(CurvePoint2D));

                        break;

                    case nameof(ContinuousCurvePointAtThermalLoadPoint):
                        ContinuousCurvePointAtThermalLoadPoint
                            = (CurvePoint2D)info.GetValue(
                                nameof(ContinuousCurvePointAtThermalLoadPoint),
                                typeof(CurvePoint2D));

                        break;

                    case nameof(PeakLoadPoint):
                        PeakLoadPoint
                            = (CurvePoint2D)info.GetValue(
                                nameof(PeakLoadPoint),
                                typeof(CurvePoint2D));

                        break;

                    case nameof(MaxCurvePointAtPeakLoadPoint):
                        MaxCurvePointAtPeakLoadPoint
                            = (CurvePoint2D)info.GetValue(
                                nameof(MaxCurvePointAtPeakLoadPoint),
                                typeof(CurvePoint2D));

                        break;

                    case nameof(UtilizationAtPeakLoadPoint):
                        // Doubles are read as a plain double and then stored in the nullable
                        // property. This works because GetObjectData writes a nullable only when
                        // it has a value, and boxing a double? that has a value stores a plain
                        // double.
                        UtilizationAtPeakLoadPoint
                            = (double)info.GetValue(
                                nameof(UtilizationAtPeakLoadPoint),
                                typeof(double));

                        break;

                    case nameof(ThermalUtilization):
                        ThermalUtilization
                            = (double)info.GetValue(
                                nameof(ThermalUtilization),
                                typeof(double));

                        break;

                    case nameof(UtilizationOfMaxPossibleTorque):
                        UtilizationOfMaxPossibleTorque
                            = (double)info.GetValue(
                                nameof(UtilizationOfMaxPossibleTorque),
                                typeof(double));

                        break;

                    case nameof(SpeedUtilization):
                        SpeedUtilization
                            = (double)info.GetValue(
                                nameof(SpeedUtilization),
                                typeof(double));

                        break;

                    case nameof(OverloadResults):
                        // Unlike the parameterless constructor, this constructor does not create a
                        // default DimensioningResultsOverload, so OverloadResults stays null when
                        // the stream has no entry for it.
                        OverloadResults
                            = (DimensioningResultsOverload)info.GetValue(
                                nameof(OverloadResults),
                                typeof(DimensioningResultsOverload));

                        break;

                    // AvailableThermalTorque and SumOfExternalInertia are read like the other
                    // nullable doubles.
                    case nameof(AvailableThermalTorque):
                        AvailableThermalTorque = (double)info.GetValue(
                            nameof(AvailableThermalTorque),
                            typeof(double));

                        break;

                    case nameof(SumOfExternalInertia):
                        SumOfExternalInertia = (double)info.GetValue(
                            nameof(SumOfExternalInertia),
                            typeof(double));

                        break;

                    case nameof(MaxLoadTorque):
                        MaxLoadTorque = (double)info.GetValue(
                            nameof(MaxLoadTorque),
                            typeof(double));

                        break;

                    case nameof(MaxLoadSpeed):
                        MaxLoadSpeed = (double)info.GetValue(
                            nameof(MaxLoadSpeed),
                            typeof(double));

                        break;

                    case nameof(InertiaRatio):
                        InertiaRatio = (double)info.GetValue(
                            nameof(InertiaRatio),
                            typeof(double));

                        break;

                    case nameof(SpeedAtMaxTorque):
                        SpeedAtMaxTorque = (double)info.GetValue(
                            nameof(SpeedAtMaxTorque),
                            typeof(double));

                        break;

                    case nameof(IsVpmAllowed):
                        // IsVpmAllowed is read as a bool. When its entry is missing the property
                        // stays null, which is how a null value survives the round trip.
                        IsVpmAllowed = (bool)info.GetValue(
                            nameof(IsVpmAllowed),
                            typeof(bool));

                        break;

                    case nameof(MaxPossibleTorque):
                        MaxPossibleTorque = (double)info.GetValue(
                            nameof(MaxPossibleTorque),
                            typeof(double));

                        break;

                    case nameof(SpeedAtMaxPossibleTorque):
                        SpeedAtMaxPossibleTorque = (double)info.GetValue(
                            nameof(SpeedAtMaxPossibleTorque),
                            typeof(double));

                        break;

                    case nameof(AvailablePeakLoad):
                        AvailablePeakLoad = (double)info.GetValue(
                            nameof(AvailablePeakLoad),
                            typeof(double));

                        break;

                    case nameof(AvailabeMaxPossibleTorque):
                        AvailabeMaxPossibleTorque = (double)info.GetValue(
                            nameof(AvailabeMaxPossibleTorque),
                            typeof(double));

                        break;

                    case nameof(MaxStaticLoadTorqueAtLowSpeed):
                        MaxStaticLoadTorqueAtLowSpeed = (double)info.GetValue(
                            nameof(MaxStaticLoadTorqueAtLowSpeed),
                            typeof(double));

                        break;

                    case nameof(DimensionedByEffectiveTorque):
                        // Streams written by GetObjectData always contain this entry. If it is
                        // absent, the property keeps its default of false.
                        DimensionedByEffectiveTorque = (bool)info.GetValue(
                            nameof(DimensionedByEffectiveTorque),
                            typeof(bool));

                        break;
                }
            }
        }

        /// <summary>
        /// Builds the copy with an object initializer on the parameterless constructor, which
        /// init-only setters allow. Every value is assigned as it is, except OverloadResults, which
        /// gets OverloadResults.Clone(). The copy helpers, by contrast, pass the source's overload
        /// result on unchanged.
        /// </summary>
        public RotaryMotorDimensioningResults Clone()
        {
            return new RotaryMotorDimensioningResults
            {
                ThermalLoadPoint = ThermalLoadPoint,
                ContinuousCurvePointAtThermalLoadPoint = ContinuousCurvePointAtThermalLoadPoint,
                PeakLoadPoint = PeakLoadPoint,
                MaxCurvePointAtPeakLoadPoint = MaxCurvePointAtPeakLoadPoint,
                UtilizationAtPeakLoadPoint = UtilizationAtPeakLoadPoint,
                ThermalUtilization = ThermalUtilization,
                UtilizationOfMaxPossibleTorque = UtilizationOfMaxPossibleTorque,
                SpeedUtilization = SpeedUtilization,
                OverloadResults = OverloadResults.Clone(),
                MaxLoadTorque = MaxLoadTorque,
                MaxLoadSpeed = MaxLoadSpeed,
                InertiaRatio = InertiaRatio,
                SpeedAtMaxTorque = SpeedAtMaxTorque,
                IsVpmAllowed = IsVpmAllowed,
                SpeedAtMaxPossibleTorque = SpeedAtMaxPossibleTorque,
                MaxPossibleTorque = MaxPossibleTorque,
                AvailablePeakLoad = AvailablePeakLoad,
                AvailabeMaxPossibleTorque = AvailabeMaxPossibleTorque,
                AvailableThermalTorque = AvailableThermalTorque,
                SumOfExternalInertia = SumOfExternalInertia,
                MaxStaticLoadTorqueAtLowSpeed = MaxStaticLoadTorqueAtLowSpeed,
                DimensionedByEffectiveTorque = DimensionedByEffectiveTorque,
            };
        }

        /// <summary>
        /// Returns object data in <paramref name="info"/>
        /// </summary>
        /// <param name="info">Info</param>
        /// <param name="context">Context</param>
        /// <exception cref="ArgumentNullException">If <paramref name="info"/>
        /// is <see langword="null"/></exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before any value is written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // Each nullable value is added only when it is set, so null values have no entry in
            // the stream; the serialization constructor depends on this by reading only the names
            // it finds. The order of the AddValue calls does not matter, because the reader
            // matches entries by name.
            if (this.ThermalLoadPoint != null)
            {
                info.AddValue(
                    nameof(this.ThermalLoadPoint),
                    this.ThermalLoadPoint,
                    this.ThermalLoadPoint.GetType());
            }

            if (this.ContinuousCurvePointAtThermalLoadPoint != null)
            {
                info.AddValue(
                    nameof(this.ContinuousCurvePointAtThermalLoadPoint),
                    this.ContinuousCurvePointAtThermalLoadPoint,
                    this.ContinuousCurvePointAtThermalLoadPoint.GetType());
            }

            if (this.PeakLoadPoint != null)
            {
                info.AddValue(
                    nameof(this.PeakLoadPoint),
                    this.PeakLoadPoint,
                    this.PeakLoadPoint.GetType());
            }

            if (this.MaxCurvePointAtPeakLoadPoint != null)
            {
                info.AddValue(
                    nameof(this.MaxCurvePointAtPeakLoadPoint),
                    this.MaxCurvePointAtPeakLoadPoint,
                    this.MaxCurvePointAtPeakLoadPoint.GetType());
            }

            if (this.UtilizationAtPeakLoadPoint != null)
            {
                // GetType on a double? that has a value boxes it first and returns System.Double.
                // That is the same type the serialization constructor asks GetValue for.
                info.AddValue(
                    nameof(this.UtilizationAtPeakLoadPoint),
                    this.UtilizationAtPeakLoadPoint,
                    this.UtilizationAtPeakLoadPoint.GetType());
            }

            if (this.ThermalUtilization != null)
            {
                info.AddValue(
                    nameof(this.ThermalUtilization),
                    this.ThermalUtilization,
                    this.ThermalUtilization.GetType());
            }

            if (this.UtilizationOfMaxPossibleTorque != null)
            {
                info.AddValue(
                    nameof(this.UtilizationOfMaxPossibleTorque),
                    this.UtilizationOfMaxPossibleTorque,
                    this.UtilizationOfMaxPossibleTorque.GetType());
            }

            if (this.SpeedUtilization != null)
            {
                info.AddValue(
                    nameof(this.SpeedUtilization),
                    this.SpeedUtilization,
                    this.SpeedUtilization.GetType());
            }

            // OverloadResults is written under its runtime type as one entry, and only when it is
            // not null.
            if (this.OverloadResults != null)
            {
                info.AddValue(
                    nameof(this.OverloadResults),
                    this.OverloadResults,
                    this.OverloadResults.GetType());
            }

            if (this.MaxLoadTorque != null)
            {
                info.AddValue(
                    nameof(this.MaxLoadTorque),
                    this.MaxLoadTorque,
                    this.MaxLoadTorque.GetType());
            }

            if (this.MaxLoadSpeed != null)
            {
                info.AddValue(
                    nameof(this.MaxLoadSpeed),
                    this.MaxLoadSpeed,
                    this.MaxLoadSpeed.GetType());
            }

            if (this.InertiaRatio != null)
            {
                info.AddValue(
                    nameof(this.InertiaRatio),
                    this.InertiaRatio,
                    this.InertiaRatio.GetType());
            }

            if (this.SpeedAtMaxTorque != null)
            {
                info.AddValue(
                    nameof(this.SpeedAtMaxTorque),
                    this.SpeedAtMaxTorque,
                    this.SpeedAtMaxTorque.GetType());
            }

            if (this.SpeedAtMaxPossibleTorque != null)
            {
                info.AddValue(
                    nameof(this.SpeedAtMaxPossibleTorque),
                    this.SpeedAtMaxPossibleTorque,
                    this.SpeedAtMaxPossibleTorque.GetType());
            }

            if (this.MaxPossibleTorque != null)
            {
                info.AddValue(
                    nameof(this.MaxPossibleTorque),
                    this.MaxPossibleTorque,
                    this.MaxPossibleTorque.GetType());
            }

            if (this.AvailablePeakLoad != null)
            {
                info.AddValue(
                    nameof(this.AvailablePeakLoad),
                    this.AvailablePeakLoad,
                    this.AvailablePeakLoad.GetType());
            }

            if (this.AvailabeMaxPossibleTorque != null)
            {
                info.AddValue(
                    nameof(this.AvailabeMaxPossibleTorque),
                    this.AvailabeMaxPossibleTorque,
                    this.AvailabeMaxPossibleTorque.GetType());
            }

            if (this.AvailableThermalTorque != null)
            {
                info.AddValue(
                    nameof(this.AvailableThermalTorque),
                    this.AvailableThermalTorque,
                    this.AvailableThermalTorque.GetType());
            }

            if (this.SumOfExternalInertia != null)
            {
                info.AddValue(
                    nameof(this.SumOfExternalInertia),
                    this.SumOfExternalInertia,
                    this.SumOfExternalInertia.GetType());
            }

            // HasValue is the same test as the != null checks used above for the other nullable
            // values.
            if (this.IsVpmAllowed.HasValue)
            {
                info.AddValue(
                    nameof(this.IsVpmAllowed),
                    this.IsVpmAllowed,
                    this.IsVpmAllowed.GetType());
            }

            if (this.MaxStaticLoadTorqueAtLowSpeed.HasValue)
            {
                info.AddValue(
                    nameof(this.MaxStaticLoadTorqueAtLowSpeed),
                    this.MaxStaticLoadTorqueAtLowSpeed,
                    this.MaxStaticLoadTorqueAtLowSpeed.GetType());
            }

            // Written without a check, because a bool always has a value.
            info.AddValue(
                nameof(this.DimensionedByEffectiveTorque),
                this.DimensionedByEffectiveTorque,
                this.DimensionedByEffectiveTorque.GetType());
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // The same reference is equal without comparing any values.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // Requiring the exact runtime type means an instance of a derived class never equals
            // an instance of this class. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (typeof(RotaryMotorDimensioningResults) != obj.GetType())
            {
                return false;
            }

            var other = (RotaryMotorDimensioningResults)obj;

            // EqualityComparer.Default handles nulls on either side: two null points are equal,
            // one null and one value are unequal, and otherwise the point type's own equality
            // decides.
            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(
                ThermalLoadPoint,
                other.ThermalLoadPoint))
            {
                return false;
            }

            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(
                ContinuousCurvePointAtThermalLoadPoint,
                other.ContinuousCurvePointAtThermalLoadPoint))
            {
                return false;
            }

            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(
                PeakLoadPoint,
                other.PeakLoadPoint))
            {
                return false;
            }

            if (!EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(
                MaxCurvePointAtPeakLoadPoint,
                other.MaxCurvePointAtPeakLoadPoint))
            {
                return false;
            }

            // Every nullable double is compared through Compare.Double.IsNullableEqual, which
            // receives both values, nulls included. That helper decides equality for these values,
            // not the == operator.
            if (!Compare.Double.IsNullableEqual(
                ThermalUtilization,
                other.ThermalUtilization))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                UtilizationAtPeakLoadPoint,
                other.UtilizationAtPeakLoadPoint))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                UtilizationOfMaxPossibleTorque,
                other.UtilizationOfMaxPossibleTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                SpeedUtilization,
                other.SpeedUtilization))
            {
                return false;
            }

            // Equality of the overload results is left to the Equals method of the current
            // instance's OverloadResults.
            if (!OverloadResults.Equals(other.OverloadResults))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                MaxPossibleTorque,
                other.MaxPossibleTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                SpeedAtMaxPossibleTorque,
                other.SpeedAtMaxPossibleTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                AvailabeMaxPossibleTorque,
                other.AvailabeMaxPossibleTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                AvailablePeakLoad,
                other.AvailablePeakLoad))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                AvailableThermalTorque,
                other.AvailableThermalTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                MaxLoadTorque,
                other.MaxLoadTorque))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                MaxLoadSpeed,
                other.MaxLoadSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                SumOfExternalInertia,
                other.SumOfExternalInertia))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                InertiaRatio,
                other.InertiaRatio))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                SpeedAtMaxTorque,
                other.SpeedAtMaxTorque))
            {
                return false;
            }

            if (!Nullable.Equals(IsVpmAllowed, other.IsVpmAllowed))
            {
                return false;
            }

            if (!Compare.Double.IsNullableEqual(
                MaxStaticLoadTorqueAtLowSpeed,
                other.MaxStaticLoadTorqueAtLowSpeed))
            {
                return false;
            }

            if (DimensionedByEffectiveTorque != other.DimensionedByEffectiveTorque)
            {
                return false;
            }

            // Reached only when all 22 properties have matched.
            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Combines all 22 properties with System.HashCode in a fixed order. Objects that
            // Equals treats as equal must hash alike, so the properties listed here have to be the
            // same ones compared in Equals. System.HashCode seeds its result randomly for each
            // process, so the value must not be stored or compared across runs.
            HashCode hash = new();

            hash.Add(ThermalLoadPoint);
            hash.Add(ContinuousCurvePointAtThermalLoadPoint);
            hash.Add(PeakLoadPoint);
            hash.Add(MaxCurvePointAtPeakLoadPoint);
            hash.Add(ThermalUtilization);
            hash.Add(UtilizationAtPeakLoadPoint);
            hash.Add(UtilizationOfMaxPossibleTorque);
            hash.Add(SpeedUtilization);
            // HashCode.Add uses OverloadResults' own GetHashCode, and a null value adds a fixed
            // contribution of zero.
            hash.Add(OverloadResults);
            hash.Add(MaxPossibleTorque);
            hash.Add(SpeedAtMaxPossibleTorque);
            hash.Add(AvailabeMaxPossibleTorque);
            hash.Add(AvailablePeakLoad);
            hash.Add(AvailableThermalTorque);
            hash.Add(MaxLoadTorque);
            hash.Add(MaxLoadSpeed);
            hash.Add(SumOfExternalInertia);
            hash.Add(InertiaRatio);
            hash.Add(SpeedAtMaxTorque);
            hash.Add(IsVpmAllowed);
            hash.Add(MaxStaticLoadTorqueAtLowSpeed);
            hash.Add(DimensionedByEffectiveTorque);
            return hash.ToHashCode();
        }
    }
}
