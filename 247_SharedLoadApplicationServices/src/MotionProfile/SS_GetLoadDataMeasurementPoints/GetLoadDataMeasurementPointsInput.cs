/*
 * Carries the inputs for building load-data measurement points for a motion profile. The
 * calculator, load cycle, transmission, mechanical system definition and motor data go to the
 * GetLoadDataBaseInputs base. This type adds the motion profile itself and a load-distribution
 * flag. Clone, Equals and GetHashCode each extend the base's members with these two values.
 */
using Shared.Common.DomainModel;
using Shared.Load.ApplicationServices.MotionProfile.Commons;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints
{
    public sealed class GetLoadDataMeasurementPointsInput :
        GetLoadDataBaseInputs,
        ICloneable<GetLoadDataMeasurementPointsInput>, IEquatable<GetLoadDataMeasurementPointsInput>
    {
        /// <summary>
        /// isDistributedLoad is exposed as IsLoadDistributionActive. The other arguments are handed
        /// to the base constructor unchanged.
        /// </summary>
        public GetLoadDataMeasurementPointsInput(
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            LoadCycleData loadCycleDataFromMotionProfile,
            Transmission transmission,
            MechanicalSystemDefinition mechanicalSystemDefinition,
            IMotorDataForMotionProfile motorData,
            global::Shared.Load.DomainModel.MotionProfile.MotionProfile motionProfile,
            bool isDistributedLoad
        ) : base(mechanicalSystemCalculator, loadCycleDataFromMotionProfile, transmission, mechanicalSystemDefinition, motorData)
        {
            MotionProfile = motionProfile;
            IsLoadDistributionActive = isDistributedLoad;
        }

        /// <summary>
        /// Written fully qualified because inside this namespace the bare name MotionProfile
        /// resolves to the enclosing MotionProfile namespace, not to the type.
        /// </summary>
        public global::Shared.Load.DomainModel.MotionProfile.MotionProfile MotionProfile { get; }

        public bool IsLoadDistributionActive { get; }

        public GetLoadDataMeasurementPointsInput Clone()
        {
            // Arguments are cloned in constructor order, with ?. keeping null members null in the
            // copy.
            return new GetLoadDataMeasurementPointsInput(
                this.MechanicalSystemCalculator?.Clone(),
                this.LoadCycleDataFromMotionProfile?.Clone(),
                this.Transmission?.Clone(),
                this.MechanicalSystemDefinition?.Clone(),
                this.MotorData?.Clone(),
                this.MotionProfile?.Clone(),
                this.IsLoadDistributionActive);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GetLoadDataMeasurementPointsInput);
        }

        public bool Equals(GetLoadDataMeasurementPointsInput other)
        {
            // When other is null, the last comparison sets a bool against a null bool?, which is
            // false. The result is then false whatever the base comparison returns.
            return base.Equals(other) &&
                   object.Equals(this.MotionProfile, other?.MotionProfile) &&
                   this.IsLoadDistributionActive == other?.IsLoadDistributionActive;
        }

        public override int GetHashCode()
        {
            // Folding in the base hash lets the base members and the two added values all affect
            // the result.
            return System.HashCode.Combine(base.GetHashCode(), this.MotionProfile, this.IsLoadDistributionActive);
        }
    }
}
