/*
 * Bundles everything needed to build motion-profile curves: the two calculators, the transmission,
 * the mechanical system definition, the motor inertia, an optional last valid load cycle and a
 * gears flag. The constructor sets every value once and exposes it read-only, so a changed request
 * means a new instance or a clone. Clone copies each reference member through its own Clone.
 * Equals and GetHashCode cover the same seven values, so inputs can be compared or used as keys.
 */
using Shared.Common.DomainModel;

using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.Interfaces;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves
{

    public class CreateMotionProfileCurvesInput:
        ICloneable<CreateMotionProfileCurvesInput>, IEquatable<CreateMotionProfileCurvesInput>
    {
        public LoadCycleData? LastValidLoadCycle { get; }

        public IMechanicalSystemCalculator MechanicalSystemCalculator { get; }

        public IMotionProfileCalculator MotionProfileCalculator { get; }

        public Transmission Transmission { get; }

        public MechanicalSystemDefinition MechanicalSystem { get; }

        public double MotorInertia { get; }

        public bool CalculateForGears { get; }

        /// <summary>
        /// The last three parameters are optional. Omitting them gives a motor inertia of 0.0, no
        /// last valid load cycle and CalculateForGears false. Arguments are stored as given, with
        /// no null checks or copies.
        /// </summary>
        public CreateMotionProfileCurvesInput(
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            IMotionProfileCalculator motionProfileCalculator, 
            Transmission transmission,
            MechanicalSystemDefinition mechSystem,
            // optional parameter
            double motorInertia = 0.0,
            LoadCycleData? lastValidLoadCycle =null,
            bool calculateForGears = false
            )
        {
            LastValidLoadCycle = lastValidLoadCycle;
            this.MechanicalSystemCalculator = mechanicalSystemCalculator;
            this.MotionProfileCalculator = motionProfileCalculator;
            this.Transmission = transmission;
            this.MechanicalSystem = mechSystem;
            this.CalculateForGears = calculateForGears;
            this.MotorInertia = motorInertia;
        }

        public CreateMotionProfileCurvesInput Clone()
        {
            // Arguments follow the constructor's parameter order. Each reference member is cloned
            // with ?., so a null member stays null in the copy instead of throwing.
            return new CreateMotionProfileCurvesInput(
            this.MechanicalSystemCalculator?.Clone(),
            this.MotionProfileCalculator?.Clone(),
            this.Transmission?.Clone(),
            this.MechanicalSystem?.Clone(),
            this.MotorInertia,
            this.LastValidLoadCycle?.Clone(),
            this.CalculateForGears);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CreateMotionProfileCurvesInput);
        }

        public bool Equals(CreateMotionProfileCurvesInput? other)
        {
            // The calculators are compared with the default comparer for their interface, which
            // calls the instances' own Equals. object.Equals treats two nulls as equal.
            // MotorInertia goes through the significance comparison helper instead of ==.
            return other is not null &&
                   EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(this.MechanicalSystemCalculator, other.MechanicalSystemCalculator) &&
                   EqualityComparer<IMotionProfileCalculator>.Default.Equals(this.MotionProfileCalculator, other.MotionProfileCalculator) &&
                   object.Equals(this.Transmission, other.Transmission) &&
                   object.Equals(this.MechanicalSystem, other.MechanicalSystem) &&
                   Siemens.Sizer.Significance.Compare.Double.IsEqual(this.MotorInertia, other.MotorInertia) &&
                   object.Equals(this.LastValidLoadCycle, other.LastValidLoadCycle) &&
                   this.CalculateForGears == other.CalculateForGears;
        }
        public override int GetHashCode()
        {
            // Hashes the same seven members that Equals checks, with MotorInertia hashed by its
            // exact value.
            return System.HashCode.Combine(this.MechanicalSystemCalculator,
                this.MotionProfileCalculator,
                this.Transmission,
                this.MechanicalSystem,
                this.MotorInertia,
                this.LastValidLoadCycle,
                this.CalculateForGears);
        }

    }
}
