using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance;

namespace Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning
{
    /// <summary>
    /// DTO representing all load information at a given stage including dynamic load cycle segments or static load curves,
    /// electrical braking parameters, and inertias.
    /// </summary>
    public class AllLoadsAtStage : EqualityComparerBase<AllLoadsAtStage>, ICloneable<AllLoadsAtStage>
    {
        /// <summary>
        /// Backing field for TensionTorqueMotor. Null means no tension torque was given, which is
        /// distinct from a tension torque of zero.
        /// </summary>
        private readonly double? tensionTorqueMotor;

        /// <summary>
        /// Load cycle at selected master stage with segments if dynamic calculation, otherwise null.
        /// </summary>
        public ILoadCycleAtStage? LoadCycleAtStage { get; }

        /// <summary>
        /// Load characteristics with baseload and overload curves if static calculation, otherwise null.
        /// </summary>
        public ILoadCharacteristics? LoadCharacteristics { get; }

        /// <summary>
        /// Electrical braking ramp data.
        /// </summary>
        public IElectricalBrakingRamp? ElectricalBrakingRamp { get; }

        /// <summary>
        /// Load cycle at selected master stage with segments if dynamic calculation and thermal load cycle additive,
        /// otherwise null.
        /// </summary>
        public ILoadCycleAtStage? LoadCycleForThermalCalculations { get; }

        /// <summary>
        /// Load inertia in gfcm².
        /// </summary>
        public double LoadInertia { get; }

        /// <summary>
        /// External inertia of the wheel in inertia units.
        /// </summary>
        public double ExternalInertia { get; }

        /// <summary>
        /// Internal inertia of the wheel in inertia units.
        /// </summary>
        public double InternalInertia { get; }

        /// <summary>
        /// Gearbox ratio.
        /// </summary>
        public double GearboxRatio { get; }

        /// <summary>
        /// Transmission chain with all relevant transmission elements. 
        /// </summary>
        public ITransmissionChain TransmissionChain { get; init; }
        /// <summary>
        /// Gets the value of TensionTorqueMotor.
        /// </summary>
        public double? TensionTorqueMotor => tensionTorqueMotor;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLoadsAtStage"/> class.
        /// </summary>
        /// <param name="loadCharacteristics">Load characteristics with baseload and overload curves.</param>
        public AllLoadsAtStage(ILoadCharacteristics loadCharacteristics)
        {
            // Static-only instance: there is no load cycle and no braking ramp, the inertias are
            // zero and the gear ratio is 1. LoadCycleForThermalCalculations is not assigned and
            // keeps its default of null.
            this.LoadCycleAtStage = null;
            this.LoadCharacteristics = loadCharacteristics;
            this.ElectricalBrakingRamp = null;
            this.LoadInertia = 0;
            this.ExternalInertia = 0;
            this.InternalInertia = 0;
            this.GearboxRatio = 1;
            // For a double? the default is null, so static-only instances report no tension
            // torque.
            this.tensionTorqueMotor = default;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLoadsAtStage"/> class.
        /// </summary>
        /// <param name="loadCycleAtStage">Load cycle at selected master stage with segments.</param>
        /// <param name="electricalBrakingRamp">Electrical braking ramp data.</param>
        /// <param name="loadInertia">Load inertia in gfcm².</param>
        /// <param name="externalInertia">External inertia of the wheel in inertia units.</param>
        /// <param name="internalInertia">Internal inertia of the wheel in inertia units.</param>
        /// <param name="gearboxRatio">Gearbox ratio.</param>
        /// <param name="tensionTorqueMotor">Tension torque on motor shaft.</param>
        public AllLoadsAtStage(
            ILoadCycleAtStage? loadCycleAtStage,
            IElectricalBrakingRamp? electricalBrakingRamp,
            double loadInertia,
            double externalInertia,
            double internalInertia,
            double gearboxRatio,
            double? tensionTorqueMotor)
        {
            // Dynamic-only instance: LoadCharacteristics is forced to null, so every getter below
            // uses the load cycle branch or returns null.
            this.LoadCycleAtStage = loadCycleAtStage;
            this.LoadCharacteristics = null;
            this.ElectricalBrakingRamp = electricalBrakingRamp;
            this.LoadCycleForThermalCalculations = null;
            this.LoadInertia = loadInertia;
            this.ExternalInertia = externalInertia;
            this.InternalInertia = internalInertia;
            this.GearboxRatio = gearboxRatio;
            this.tensionTorqueMotor = tensionTorqueMotor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLoadsAtStage"/> class (without gearbox ratio).
        /// </summary>
        /// <param name="loadCycleAtStage">Load cycle at selected master stage with segments.</param>
        /// <param name="electricalBrakingRamp">Electrical braking ramp data.</param>
        /// <param name="loadInertia">Load inertia in gfcm².</param>
        /// <param name="externalInertia">External inertia of the wheel in inertia units.</param>
        /// <param name="internalInertia">Internal inertia of the wheel in inertia units.</param>
        /// <param name="tensionTorqueMotor">Tension torque on motor shaft.</param>
        public AllLoadsAtStage(
            ILoadCycleAtStage? loadCycleAtStage,
            IElectricalBrakingRamp? electricalBrakingRamp,
            double loadInertia,
            double externalInertia,
            double internalInertia,
            double? tensionTorqueMotor = null)
        {
            this.LoadCycleAtStage = loadCycleAtStage;
            this.LoadCharacteristics = null;
            this.ElectricalBrakingRamp = electricalBrakingRamp;
            this.LoadCycleForThermalCalculations = null;
            this.LoadInertia = loadInertia;
            this.ExternalInertia = externalInertia;
            this.InternalInertia = internalInertia;
            // A gear ratio of 1 is the neutral value when none is supplied. Any multiplication or
            // division by it leaves values unchanged.
            this.GearboxRatio = 1;
            this.tensionTorqueMotor = tensionTorqueMotor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLoadsAtStage"/> class.
        /// </summary>
        /// <param name="loadCharacteristics">Load characteristics with baseload and overload curves.</param>
        /// <param name="loadCycleAtStage">Load cycle at selected master stage with segments.</param>
        /// <param name="electricalBrakingRamp">Electrical braking ramp data.</param>
        /// <param name="loadCycleForThermalCalculation">Load cycle at selected master stage with segments for thermal calculation.</param>
        /// <param name="loadInertia">Load inertia in gfcm².</param>
        /// <param name="externalInertia">External inertia of the wheel in inertia units.</param>
        /// <param name="internalInertia">Internal inertia of the wheel in inertia units.</param>
        /// <param name="gearboxRatio">Gearbox ratio.</param>
        /// <param name="tensionTorqueMotor">Tension torque on motor shaft.</param>
        public AllLoadsAtStage(
            ILoadCharacteristics loadCharacteristics,
            ILoadCycleAtStage? loadCycleAtStage,
            IElectricalBrakingRamp? electricalBrakingRamp,
            ILoadCycleAtStage? loadCycleForThermalCalculation,
            double loadInertia,
            double externalInertia,
            double internalInertia,
            double gearboxRatio,
            double? tensionTorqueMotor)
        {
            // Both LoadCharacteristics and LoadCycleAtStage may be set here. The getters then
            // prefer the load cycle whenever it has segments.
            this.LoadCharacteristics = loadCharacteristics;
            this.LoadCycleAtStage = loadCycleAtStage;
            this.ElectricalBrakingRamp = electricalBrakingRamp;
            this.LoadCycleForThermalCalculations = loadCycleForThermalCalculation;
            this.LoadInertia = loadInertia;
            this.ExternalInertia = externalInertia;
            this.InternalInertia = internalInertia;
            this.GearboxRatio = gearboxRatio;
            this.tensionTorqueMotor = tensionTorqueMotor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLoadsAtStage"/> class (without gearbox ratio).
        /// </summary>
        /// <param name="loadCharacteristics">Load characteristics with baseload and overload curves.</param>
        /// <param name="loadCycleAtStage">Load cycle at selected master stage with segments.</param>
        /// <param name="electricalBrakingRamp">Electrical braking ramp data.</param>
        /// <param name="loadCycleForThermalCalculation">Load cycle at selected master stage with segments for thermal calculation.</param>
        /// <param name="loadInertia">Load inertia in gfcm².</param>
        /// <param name="externalInertia">External inertia of the wheel in inertia units.</param>
        /// <param name="internalInertia">Internal inertia of the wheel in inertia units.</param>
        /// <param name="tensionTorqueMotor">Tension torque on motor shaft.</param>
        public AllLoadsAtStage(
            ILoadCharacteristics loadCharacteristics,
            ILoadCycleAtStage? loadCycleAtStage,
            IElectricalBrakingRamp? electricalBrakingRamp,
            ILoadCycleAtStage? loadCycleForThermalCalculation,
            double loadInertia,
            double externalInertia,
            double internalInertia,
            double? tensionTorqueMotor)
        {
            this.LoadCharacteristics = loadCharacteristics;
            this.LoadCycleAtStage = loadCycleAtStage;
            this.ElectricalBrakingRamp = electricalBrakingRamp;
            this.LoadCycleForThermalCalculations = loadCycleForThermalCalculation;
            this.LoadInertia = loadInertia;
            this.ExternalInertia = externalInertia;
            this.InternalInertia = internalInertia;
            // Falls back to the neutral gear ratio of 1, as the other overloads without a ratio
            // do.
            this.GearboxRatio = 1;
            this.tensionTorqueMotor = tensionTorqueMotor;
        }

        /// <inheritdoc/>
        public AllLoadsAtStage Clone()
        {
            // Shallow copy. The interface-typed members are passed by reference, so the clone
            // shares them with this instance. The nine-argument constructor is used because it is
            // the only one that takes every constructor value; TransmissionChain is set by the
            // initializer.
            return new AllLoadsAtStage(
                this.LoadCharacteristics,
                this.LoadCycleAtStage,
                this.ElectricalBrakingRamp,
                this.LoadCycleForThermalCalculations,
                this.LoadInertia,
                this.ExternalInertia,
                this.InternalInertia,
                this.GearboxRatio,
                this.TensionTorqueMotor)
            {
                TransmissionChain = this.TransmissionChain,
            };
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            // Same reference is equal without comparing members. A null obj falls through to the
            // type test and yields false.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not AllLoadsAtStage other)
            {
                return false;
            }

            // The interface members are compared with their own Equals overrides. Two nulls count
            // as equal.
            if (!EqualityComparer<ILoadCharacteristics?>.Default.Equals(this.LoadCharacteristics, other.LoadCharacteristics))
            {
                return false;
            }

            if (!EqualityComparer<ILoadCycleAtStage?>.Default.Equals(this.LoadCycleAtStage, other.LoadCycleAtStage))
            {
                return false;
            }

            if (!EqualityComparer<IElectricalBrakingRamp?>.Default.Equals(this.ElectricalBrakingRamp, other.ElectricalBrakingRamp))
            {
                return false;
            }

            if (!EqualityComparer<ILoadCycleAtStage?>.Default.Equals(this.LoadCycleForThermalCalculations, other.LoadCycleForThermalCalculations))
            {
                return false;
            }

            if (!EqualityComparer<ITransmissionChain?>.Default.Equals(this.TransmissionChain, other.TransmissionChain))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.LoadInertia, other.LoadInertia))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.ExternalInertia, other.ExternalInertia))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.InternalInertia, other.InternalInertia))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.GearboxRatio, other.GearboxRatio))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.TensionTorqueMotor, other.TensionTorqueMotor))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // GearboxRatio is not part of the hash. Instances that differ only in gear ratio
            // therefore collide, and Equals still tells them apart.
            return HashCode.Combine(
                this.LoadCharacteristics,
                this.LoadCycleAtStage,
                this.ElectricalBrakingRamp,
                this.LoadInertia,
                this.ExternalInertia,
                this.InternalInertia,
                this.TensionTorqueMotor);
        }

        /// <summary>
        /// Checks if the selected master stage has at least one load cycle with segments.
        /// </summary>
        /// <returns>True if load cycle with segments available, false otherwise.</returns>
        public bool HasLoadCycleWithSegments()
        {
            // Returns false when the load cycle is null, when its segment list is null, or when
            // the list is empty.
            return this.LoadCycleAtStage?.LoadSegments?.Any() ?? false;
        }

        /// <summary>
        /// Gets a value indicating whether there is at least one load (load cycle with segments or characteristics).
        /// </summary>
        public bool HasAtLeastOneLoad()
        {
            // Does not look at segments. A load cycle with no segments still counts as a load
            // here, unlike in HasLoadCycleWithSegments.
            return this.LoadCycleAtStage != null || this.LoadCharacteristics != null;
        }

        /// <summary>
        /// Get maximal work (spindle) speed at operation point of load.
        /// </summary>
        /// <returns>Maximal speed at operation point of load.</returns>
        public double? GetMaxWorkSpeed()
        {
            // Load cycle segments take priority over static characteristics when both are present.
            // Any null along the chain yields null instead of throwing.
            if (this.HasLoadCycleWithSegments())
            {
                return this.LoadCycleAtStage?.LoadCycle4MaxValues?.AbsoluteMaxWorkSpeedPoint?.WorkSpeed;
            }

            if (this.LoadCharacteristics != null)
            {
                return this.LoadCharacteristics.AbsMaxWorkSpeedPoint?.X;
            }

            return null;
        }

        /// <summary>
        /// Get average work (spindle) speed.
        /// </summary>
        /// <returns>Average work (spindle) speed.</returns>
        public double? GetAverageWorkSpeed()
        {
            if (this.HasLoadCycleWithSegments())
            {
                // HasLoadCycleWithSegments returned true, so LoadCycleAtStage is non-null at this
                // point.
                return this.LoadCycleAtStage.AverageWorkSpeed;
            }

            if (this.LoadCharacteristics != null)
            {
                // Starting at 0 means that empty point lists return 0, not null. Speeds at or
                // below 0 never replace the start value. Only baseload points are scanned;
                // overload points are not.
                double maxSpeed = 0;
                foreach (var point in this.LoadCharacteristics.RelevantBaseloadCurvePoints)
                {
                    if (Compare.Double.IsGreater(point.X, maxSpeed))
                    {
                        maxSpeed = point.X;
                    }
                }

                foreach (var point in this.LoadCharacteristics.AdditionalBaseloadPoints)
                {
                    if (Compare.Double.IsGreater(point.X, maxSpeed))
                    {
                        maxSpeed = point.X;
                    }
                }

                return maxSpeed;
            }

            return null;
        }

        /// <summary>
        /// Get value of maximum work (spindle) load.
        /// </summary>
        /// <returns>Value of maximum work (spindle) load.</returns>
        public double? GetMaxWorkLoad()
        {
            if (this.HasLoadCycleWithSegments())
            {
                return this.LoadCycleAtStage?.LoadCycle4MaxValues?.AbsoluteMaxWorkLoadPoint?.WorkLoad;
            }

            return this.LoadCharacteristics?.AbsMaxWorkLoadPoint.Y;
        }

        /// <summary>
        /// Gets the minimum static speed point.
        /// </summary>
        /// <returns>Low speed.</returns>
        public double? GetMinConstantWorkSpeed()
        {
            if (this.HasLoadCycleWithSegments())
            {
                // Guarded by HasLoadCycleWithSegments, so the dereference cannot hit a null
                // LoadCycleAtStage.
                return this.LoadCycleAtStage.MinConstantWorkSpeed;
            }

            if (this.LoadCharacteristics != null)
            {
                // Either baseload or overload could have the lowest speed.
                // Compare speed values in all static curves and return the smallest speed
                return this.LoadCharacteristics.AbsMinWorkSpeedPoint?.X;
            }

            return null;
        }

        /// <summary>
        /// Gets the peak load point from the load cycle segments or static load curves.
        /// </summary>
        /// <returns><see cref="CurvePoint2D"/> with the maximum load point.</returns>
        public CurvePoint2D? GetPeakLoadPointFromStandardLoads()
        {
            // Precondition: LoadCycle4MaxValues must be set whenever the cycle has segments.
            // Otherwise this throws NullReferenceException, whereas GetMaxWorkSpeed returns null
            // in the same case.
            if (this.HasLoadCycleWithSegments())
            {
                // X is the work speed at the peak-load point and Y is the peak load itself. It is
                // not the maximum speed.
                return new CurvePoint2D(
                    this.LoadCycleAtStage!.LoadCycle4MaxValues!.AbsoluteMaxWorkLoadPoint.WorkSpeed,
                    this.LoadCycleAtStage.LoadCycle4MaxValues.AbsoluteMaxWorkLoadPoint.WorkLoad);
            }
            
            if (this.LoadCharacteristics != null)
            {
                return new CurvePoint2D(
                    this.LoadCharacteristics!.AbsMaxWorkLoadPoint.X,
                    this.LoadCharacteristics.AbsMaxWorkLoadPoint.Y);
            }
            
            return null;
        }

        /// <summary>
        /// Gets the operation speed.
        /// </summary>
        /// <returns>Operation speed.</returns>
        public double? GetWorkSpeedAtOperationPoint()
        {
            // Only static characteristics define an operation point. Dynamic load cycles always
            // yield null.
            if (this.LoadCharacteristics != null)
            {
                return this.LoadCharacteristics.GetSpeedAtOperationPoint();
            }

            return null;
        }

        /// <summary>
        /// Returns all load points with a work speed lower than the static work speed from thermal calculations.
        /// </summary>
        /// <param name="speedForStaticWorkloadThermal">Work speed for static load from thermal calculations.</param>
        /// <returns>List of static load points.</returns>
        public List<CurvePoint2D> GetStaticLoadPointsAtLowWorkSpeed(SZDouble? speedForStaticWorkloadThermal)
        {
            var points = new List<CurvePoint2D>();
            // A missing threshold returns an empty list, not every point.
            if (speedForStaticWorkloadThermal == null)
            {
                return points;
            }

            if (this.HasLoadCycleWithSegments())
            {
                // Only constant-speed points (acceleration 0) strictly below the threshold are
                // kept. With a threshold of 300, points at 299.9 are kept and points at 300 are
                // dropped.
                points.AddRange(this.LoadCycleAtStage!.LoadCycle4MaxValues.LoadPoints4MaxValues
                    .Where(pt => Compare.Double.IsEqual(pt.Acceleration, 0) && Compare.Double.IsLower(pt.WorkSpeed, speedForStaticWorkloadThermal.Value))
                    .Select(point => new CurvePoint2D(point.WorkSpeed, point.WorkLoad)));
            }
            else if (this.LoadCharacteristics is { } loadCharacteristics)
            {
                // The static branch collects baseload and overload points alike, both curve points
                // and additional points, using the same strict lower-than test.
                points.AddRange(loadCharacteristics.RelevantBaseloadCurvePoints
                    .Where(pt => Compare.Double.IsLower(pt.X, speedForStaticWorkloadThermal.Value)));

                points.AddRange(loadCharacteristics.AdditionalBaseloadPoints
                    .Where(pt => Compare.Double.IsLower(pt.X, speedForStaticWorkloadThermal.Value)));

                points.AddRange(loadCharacteristics.RelevantOverloadCurvePoints
                    .Where(pt => Compare.Double.IsLower(pt.X, speedForStaticWorkloadThermal.Value)));

                points.AddRange(loadCharacteristics.AdditionalOverloadPoints
                    .Where(pt => Compare.Double.IsLower(pt.X, speedForStaticWorkloadThermal.Value)));
            }

            return points;
        }

        /// <summary>
        /// Gets a list of relevant load points for speed utilization evaluation.
        /// Returns list of tuples containing curve point and boolean that indicates whether torque is lower than 10%.
        /// </summary>
        /// <returns>List of load points with indicator for lower than 10% torque.</returns>
        public List<(CurvePoint2D Point, bool IsWorkLoadOff)> GetRelevantLoadPoints4SpeedUtilization()
        {
            var points = new List<(CurvePoint2D, bool)>();
            // In the load cycle branch, the IsWorkLoadOff flag comes from each point. In the
            // static branch, every point is flagged false.
            if (this.HasLoadCycleWithSegments())
            {
                // Iterate only over points of constant load to represent max speed of each segment
                points.AddRange(this.LoadCycleAtStage!.LoadCycle4MaxValues.LoadPoints4MaxValues
                    .Select(point => (
                        new CurvePoint2D(point.WorkSpeed, point.WorkLoad),
                        point.IsWorkLoadOff)));
            }
            else if (this.LoadCharacteristics != null)
            {
                // Only curve points are relevant for speed utilization
                if (this.LoadCharacteristics.RelevantBaseloadCurvePoints != null)
                {
                    points.AddRange(this.LoadCharacteristics.RelevantBaseloadCurvePoints
                        .Select(point => (
                            new CurvePoint2D(point.X, point.Y),
                            false)));
                }

                if (this.LoadCharacteristics.AdditionalBaseloadPoints != null)
                {
                    points.AddRange(this.LoadCharacteristics.AdditionalBaseloadPoints
                        .Select(point => (
                            new CurvePoint2D(point.X, point.Y),
                            false)));
                }

                if (this.LoadCharacteristics.RelevantOverloadCurvePoints != null)
                {
                    points.AddRange(this.LoadCharacteristics.RelevantOverloadCurvePoints
                        .Select(point => (
                            new CurvePoint2D(point.X, point.Y),
                            false)));
                }

                if (this.LoadCharacteristics.AdditionalOverloadPoints != null)
                {
                    points.AddRange(this.LoadCharacteristics.AdditionalOverloadPoints
                        .Select(point => (
                            new CurvePoint2D(point.X, point.Y),
                            false)));
                }
            }

            // Electrical braking ramp can be part of load characteristics and not of load cycle
            if (this.ElectricalBrakingRamp is not null)
            {
                points.Add((new CurvePoint2D(this.ElectricalBrakingRamp.LoadSpeed, this.ElectricalBrakingRamp.BrakingLoad), false));
            }

            return points;
        }
    }
}
