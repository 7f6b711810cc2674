/*
 * Computes a load cycle whose torques come straight from each segment's additional torque rather
 * than from masses. It replaces the base pipeline: it derives cumulative positions, zeroes braked
 * segments, and runs each segment through every gear for kinematics and kinetics. The mechanics
 * input equals the payload load, since no per-rotation conversion is applied.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems.Calculators.Transmissions;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators {
    public class LoadCycleCalculator : LinearMechanicsCalculatorBase {
        public LoadCycleCalculator() {}
        public LoadCycleCalculator(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution) : base(parameterValues, loadDistribution) {
        }

        /// <summary>
        /// Unlike the base version, this works on the passed object itself rather than on a clone,
        /// and returns it.
        /// </summary>
        public override LoadCycleData CreateInputLoad(LoadCycleData loadCycleData, IList<Gear> gearList, double? motorWeight, double? attractionForce) {
            gearList ??= new List<Gear>();
            // Locations must be set before the clones below so that every derived load carries
            // them.
            CalculateLocationForGears(loadCycleData);
            // Here the brake state comes from each segment's Brake flag, not from torque-off
            // pauses.
            loadCycleData.Load.HasBrakeOn = loadCycleData.Load.LoadSegments.Any(x => x.Brake);
            foreach (LoadSegment loadSegment in loadCycleData.Load.LoadSegments) {
                if (loadSegment.Brake) {
                    loadSegment.StartEffect = 0;
                    loadSegment.EndEffect = 0;
                }
            }
            
            // Payload and mechanics input are identical copies; no distance-per-rotation scaling
            // is applied.
            loadCycleData.LoadAtPayload = loadCycleData.Load.Clone();
            loadCycleData.LoadAtMechInput = loadCycleData.LoadAtPayload.Clone();
            // calculates directly LoadAtInput
            loadCycleData.LoadAtTransmissionInput = loadCycleData.LoadAtMechInput.Clone();
            foreach (LoadSegment loadSegment in loadCycleData.LoadAtTransmissionInput.LoadSegments) {
                foreach (Gear gear in gearList) {
                    // required to calculate gear's values for inertia and rms
                    TransmissionCalculator.CreateLoadDataAtGearOutputForSegment(gear, loadSegment);
                    TransmissionCalculator.ApplyTransmissionKinematics(gear, loadSegment);
                    TransmissionCalculator.ApplyTransmissionKinetics(gear, loadSegment);
                }
            }
            
            // Load ends up holding the transmission-input values, as in the base flow.
            loadCycleData.Load = loadCycleData.LoadAtTransmissionInput.Clone();
            return loadCycleData;
        }

        protected override void CalculateKineticsAtMechanicInput(double gravitationalForce, double frictionalForce, LoadSegment loadSegment) {
            if (loadSegment is null) {
                return;
            }

            // The passed gravity and friction forces are ignored. Only the segment's AddTorque,
            // scaled by the asymmetric and moving-load shares, becomes the effect. Example:
            // AddTorque 10 with shares 0.5 and 1 gives 5.
            loadSegment.StartEffect = loadSegment.AddTorque * GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
            loadSegment.EndEffect = loadSegment.AddTorque *  GantrySettings.LoadDistributionOfAsymmetricPayload * MainSubSettings.LoadDistributionOfMovingLoad;
        }

        protected override double GetInertiaOfMechanicsAtInput(LoadSegment loadSegment, double? motorWeight = null) {
            if (loadSegment is null) {
                return 0;
            }
            // Only the symmetric gantry share is applied here, not the moving-load share.
            return loadSegment.MaxInertia * GantrySettings.LoadDistributionOfSymmetricLoad; 
        }

        private static void CalculateLocationForGears(LoadCycleData loadCycle) {
            double loc = 0;
            foreach (var segment in loadCycle.Load.LoadSegments) {
                    segment.StartLocation = loc;
                    // Distance is v0·T + ½·ā·T², where ā is the mean of start and end
                    // acceleration. Example: v0 2, T 3 and acceleration 0→2 give 6 + 0.5·1·9 =
                    // 10.5 at the end, and the next segment starts there.
                    segment.EndLocation = loc + segment.StartSpeed * segment.Duration + 0.5 * ((segment.StartAcceleration + segment.EndAcceleration) * 0.5) * segment.Duration * segment.Duration;
                    loc = segment.EndLocation;
            }
        }

        protected override double GetDistancePerRotation() {
            return 1;
        }

        public override double GetAntiSlipAccelerationLimit() {
            return 0;
        }
    }
}
