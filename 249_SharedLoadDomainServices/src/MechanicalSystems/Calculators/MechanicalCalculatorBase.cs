/*
 * Drives the common calculation that turns a load cycle at the payload into loads at the mechanics
 * input and at the transmission input. CreateInputLoad clones the input, lets derived classes
 * convert units and snapshots the payload load. Kinematics then runs first: per-rotation scaling
 * and gear kinematics. Kinetics follows: it asks the abstract force, inertia and effect hooks
 * about each segment, splits segments where needed, applies efficiency, and copies the results
 * index by index to the transmission segments for gear kinetics. Both segment lists must stay
 * aligned by index for that copy, which is why splitting edits both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.Transmissions;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators {
    public abstract class MechanicalCalculatorBase : IMechanicalCalculator {
        protected const double GravitationalAcceleration = 9.80665;
        protected double FrictionTorque { get; init; }
        protected double Efficiency { get; init; }
        protected double AdditionalInertiaMotorSide { get; init; }
        protected GantrySettings GantrySettings { get; init; }
        protected MainSubSettings MainSubSettings { get; init; }

        protected MechanicalCalculatorBase() {}
        protected MechanicalCalculatorBase(IEnumerable<ParameterValue> parameterValues, LoadDistribution loadDistribution) {
            // Defaults apply when no parameters are given. Both load-distribution settings are set
            // before the null check so that derived constructors can always scale with them.
            Efficiency = 1;
            GantrySettings = loadDistribution?.GantrySettings ?? GantrySettings.Disabled;
            MainSubSettings = loadDistribution?.MainSubSettings ?? MainSubSettings.Disabled;
            if (parameterValues == null) {
                return;
            }

            foreach (ParameterValue parameterValue in parameterValues) {
                switch (parameterValue.Name) {
                    case "Efficiency":
                        // Efficiency is accepted only in (0, 1] under Compare.Double's
                        // comparisons; null, zero, negative values and values above 1 fall back to
                        // 1.
                        Efficiency = (parameterValue.Value is not null && Compare.Double.IsGreater(parameterValue.Value.Value, 0) && Compare.Double.IsLowerOrEqual(parameterValue.Value.Value, 1)) ? parameterValue.Value.Value : 1;
                        break;
                    case "FrictionTorque":
                        FrictionTorque = parameterValue.Value ?? 0;
                        break;
                    case "InertiaMotor":
                        // Negative or null motor-side inertia becomes 0.
                        AdditionalInertiaMotorSide = (parameterValue.Value is not null && Compare.Double.IsGreaterOrEqual(parameterValue.Value.Value, 0)) ? parameterValue.Value.Value : 0;
                        break;
                }
            }
        }
        public virtual LoadCycleData CreateInputLoad(LoadCycleData loadCycleData, IList<Gear> gearList, double? motorWeight, double? attractionForce) {
            gearList ??= new List<Gear>();
            // A null input or one with no segments gives an empty LoadCycleData.
            if (loadCycleData is null || loadCycleData.Load.LoadSegments.Count == 0) {
                return new LoadCycleData();
            }

            // All further steps act on the clone returned here.
            LoadCycleData output = loadCycleData.Clone();
            output = ConvertUnitsIfNeccessary(output);
            output.Load.AdditionalInertiaMotorSide = AdditionalInertiaMotorSide;
            // The brake counts as on when any segment is a pause with the torque switched off.
            output.Load.HasBrakeOn = output.Load.LoadSegments.Any(segment =>
                segment.TypeOfMovement == MovementType.PauseTime && segment.PauseType == PauseType.TorqueOff);
            output.Load.TraversingDistance = GetTraversingDistance(output.Load.LoadSegments);
            output.Load.DistancePerRotation = GetDistancePerRotation();
            output.Load.AntiSlipAccelerationLimit = GetAntiSlipAccelerationLimit();
            // Snapshot of the converted payload load; kinematics derives the mechanics input from
            // it.
            output.LoadAtPayload = output.Load.Clone();
            
            // Kinetics needs the LoadAtMechInput and LoadAtTransmissionInput that kinematics
            // creates, so this order is required.
            output = CalculateKinematics(output, gearList);
            output = CalculateKinetics(output, gearList, motorWeight, attractionForce);

            // The result's Load is replaced by the transmission-input load, which callers then see
            // as the output load.
            output.Load = output.LoadAtTransmissionInput.Clone();
            return output;
        }

        /// <summary>
        /// Hook for derived classes to change units before any other step; the default returns the
        /// load unchanged.
        /// </summary>
        virtual protected LoadCycleData ConvertUnitsIfNeccessary(LoadCycleData output) {
            return output;
        }
        
        protected abstract double CalculateGravitationalForce(LoadSegment loadSegment, double angle,
            double? motorWeight = null);

        protected abstract double CalculateFrictionForceByMasses(LoadSegment loadSegment, double angle,
            double? motorWeight = null, double? attractionForce = null);

        protected virtual double GetTotalEfficiency() {
            return Efficiency;
        }

        /// <summary>
        /// Efficiency is applied according to the segment's direction of movement as returned by
        /// GetSignOfMovement.
        /// </summary>
        protected virtual void CalculateEfficiency(LoadSegment segment) {
            int sign = CalculatorHelper.GetSignOfMovement(segment);
            CalculatorHelper.ApplyEfficiency(GetTotalEfficiency(), segment, sign);
        }

        protected abstract double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null);
        protected abstract void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce, LoadSegment loadSegment);

        /// <summary>
        /// Replaces segment i in both the mechanics-input and transmission-input lists with the
        /// split pieces, keeping the two lists aligned by index. The transmission pieces are cloned
        /// and get only gear output data and kinematics here; gear kinetics follows later in
        /// CalculateKinetics.
        /// </summary>
        private void InsertNewSegments(LoadCycleData input, IList<Gear> gearList, IList<LoadSegment> newSegments, int i) {
            input.LoadAtMechInput.LoadSegments.RemoveAt(i);
            input.LoadAtMechInput.LoadSegments.InsertRange(i, newSegments);

            input.LoadAtTransmissionInput.LoadSegments.RemoveAt(i);
            var loadSegmentsAtTransmissionInput = new List<LoadSegment>();
            foreach (var newSegment in newSegments) {
                LoadSegment loadSegmentAtTransmissionInput = newSegment.Clone();
                foreach (Gear gear in gearList) {
                    TransmissionCalculator.CreateLoadDataAtGearOutputForSegment(gear, loadSegmentAtTransmissionInput);
                    TransmissionCalculator.ApplyTransmissionKinematics(gear, loadSegmentAtTransmissionInput);
                }

                loadSegmentsAtTransmissionInput.Add(loadSegmentAtTransmissionInput);
            }

            input.LoadAtTransmissionInput.LoadSegments.InsertRange(i, loadSegmentsAtTransmissionInput);
        }

        private void SplitNecessaryMovements(LoadCycleData input, IList<Gear> gearList = null) {
            
            // Count is read again on each pass, so after an insertion at i the loop continues at
            // i+1 and the remaining pieces are checked as well. A null result leaves the segment
            // as it is.
            for (int i = 0; i < input.LoadAtMechInput.LoadSegments.Count; i++) {
                List<LoadSegment> newSegments = CalculatorHelper.SplitSegmentIfNecessary(input.LoadAtMechInput.LoadSegments[i], GetTotalEfficiency());
                
                if (newSegments != null) {
                    InsertNewSegments(input, gearList, newSegments, i);
                }
            }
        }

        private LoadCycleData CalculateKinematics(LoadCycleData loadCycleData, IList<Gear> gearList) {
            loadCycleData.LoadAtMechInput = CalculateKinematicsAtMechanicsInput(loadCycleData.LoadAtPayload);
            loadCycleData.LoadAtTransmissionInput = CalculateKinematicsAtTransmissionInput(loadCycleData.LoadAtMechInput, gearList);
            return loadCycleData;
        }

        private Shared.Load.DomainModel.LoadCycle.DomainObjects.Load CalculateKinematicsAtMechanicsInput(Shared.Load.DomainModel.LoadCycle.DomainObjects.Load loadAtPayload) {
            Shared.Load.DomainModel.LoadCycle.DomainObjects.Load loadAtMechInput = loadAtPayload.Clone();
            double distancePerRotation = GetDistancePerRotation();
            // A value of 1, zero or below leaves the load unchanged. Example: with 0.01 per
            // rotation, a speed of 0.5 becomes 50.
            if (distancePerRotation > 0 && distancePerRotation != 1) {
                foreach (LoadSegment loadSegment in loadAtMechInput.LoadSegments) {
                    loadSegment.StartAcceleration /= distancePerRotation;
                    loadSegment.EndAcceleration /= distancePerRotation;
                    loadSegment.StartSpeed /= distancePerRotation;
                    loadSegment.EndSpeed /= distancePerRotation;
                    loadSegment.StartLocation /= distancePerRotation;
                    loadSegment.EndLocation /= distancePerRotation;
                }
            }
            return loadAtMechInput;
        }

        private Shared.Load.DomainModel.LoadCycle.DomainObjects.Load CalculateKinematicsAtTransmissionInput(Shared.Load.DomainModel.LoadCycle.DomainObjects.Load loadAtMechInput, IList<Gear> gearList) {
            Shared.Load.DomainModel.LoadCycle.DomainObjects.Load loadAtTransmissionInput = loadAtMechInput.Clone();
            // Gears apply in list order, each acting on the result of the previous one. The load's
            // distance per rotation is divided by each ratio: 0.01 with ratio 5 becomes 0.002.
            foreach (Gear gear in gearList) {
                loadAtTransmissionInput.DistancePerRotation /= gear.GearRatio;
                foreach (LoadSegment segment in loadAtTransmissionInput.LoadSegments) {
                    TransmissionCalculator.CreateLoadDataAtGearOutputForSegment(gear, segment);
                    TransmissionCalculator.ApplyTransmissionKinematics(gear, segment);
                }
            }
            return loadAtTransmissionInput;
        }

        private LoadCycleData CalculateKinetics(LoadCycleData loadCycleData, IList<Gear> gearList, double? motorWeight = null, double? attractionForce = null) {
            foreach (LoadSegment loadSegment in loadCycleData.LoadAtMechInput.LoadSegments) {
                // Reset to 1 before efficiency is applied further below.
                loadSegment.TotalEfficiency = 1;
                // The mechanics angle plus the segment's own offset, passed to both force hooks.
                double angle = GetAngle() + loadSegment.AddAngle;
                double gravitationalForce = CalculateGravitationalForce(loadSegment, angle, motorWeight);
                double frictionalForce = CalculateFrictionForceByMasses(loadSegment, angle, motorWeight, attractionForce);
                // MaxInertia is set before the effect hook because derived effect calculations
                // read it.
                loadSegment.MaxInertia = GetInertiaOfMechanicsAtInput(loadSegment, motorWeight);
                // Torque-off pauses keep the effects they already have; every other segment gets
                // its effects computed.
                if (loadSegment.PauseType != PauseType.TorqueOff ||
                    loadSegment.TypeOfMovement != MovementType.PauseTime) {
                    CalculateKineticsAtMechanicInput(gravitationalForce, frictionalForce, loadSegment);
                }
            }

            // Splitting runs once effects exist, and it uses the total efficiency.
            SplitNecessaryMovements(loadCycleData, gearList);
            
            // Efficiency is applied to all mechanics-input segments, including the pieces created
            // by the split.
            foreach (LoadSegment loadSegment in loadCycleData.LoadAtMechInput.LoadSegments) {
                CalculateEfficiency(loadSegment);
            }

            int counter = 0;
            foreach (LoadSegment segmentAtTransmissionInput in loadCycleData.LoadAtTransmissionInput.LoadSegments) {
                // Copies kinetic data from the mechanics-input segment with the same index,
                // relying on the alignment kept by InsertNewSegments.
                CalculatorHelper.CopySegmentKineticData(segmentAtTransmissionInput, loadCycleData.LoadAtMechInput.LoadSegments, counter++);
                foreach (Gear gear in gearList) {
                    TransmissionCalculator.ApplyTransmissionKinetics(gear, segmentAtTransmissionInput);
                    // Called once per gear, so with an empty gear list no segment is marked
                    // regenerative here.
                    CalculatorHelper.SetIfSegmentIsRegenerative(segmentAtTransmissionInput);
                }
            }

            return loadCycleData;
        }

        protected abstract double GetAngle();

        /// <summary>
        /// Default of 0 for mechanics that have no traversing distance.
        /// </summary>
        protected virtual double GetTraversingDistance(List<LoadSegment> loadSegmentList) {
            return 0;
        }

        protected abstract double GetDistancePerRotation();

        public abstract double GetAntiSlipAccelerationLimit();

        public abstract bool IsTorqueSinusoidal();
    }
}
