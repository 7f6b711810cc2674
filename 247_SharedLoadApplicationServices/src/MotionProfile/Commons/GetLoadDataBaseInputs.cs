/*
 * Base class for load-data request inputs. It bundles a calculator, a load cycle, a transmission,
 * a system definition and motor data, and defines value equality over all five. Equals returns
 * early on reference identity, then requires the other object to derive from this base, then
 * compares the members one by one and stops at the first mismatch. GetHashCode combines the same
 * five members, so instances that compare equal also hash alike.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.Load.ApplicationServices.MotionProfile.Commons
{
    public abstract class GetLoadDataBaseInputs : EqualityComparerBase<GetLoadDataBaseInputs>
    {
        public IMechanicalSystemCalculator MechanicalSystemCalculator { get; }
        public LoadCycleData LoadCycleDataFromMotionProfile { get; }
        public Transmission Transmission { get; }
        public MechanicalSystemDefinition MechanicalSystemDefinition { get; }
        public IMotorDataForMotionProfile MotorData { get; }

        /// <summary>
        /// Values are stored as given; any of them may be null, and both Equals and GetHashCode
        /// accept nulls.
        /// </summary>
        protected GetLoadDataBaseInputs(IMechanicalSystemCalculator mechanicalSystemCalculator, LoadCycleData loadCycleDataFromMotionProfile, Transmission transmission,
                                        MechanicalSystemDefinition mechanicalSystemDefinition, IMotorDataForMotionProfile motorData)
        {
            MechanicalSystemCalculator = mechanicalSystemCalculator;
            LoadCycleDataFromMotionProfile = loadCycleDataFromMotionProfile;
            Transmission = transmission;
            MechanicalSystemDefinition = mechanicalSystemDefinition;
            MotorData = motorData;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The type test accepts any subclass, and the runtime types of the two instances are
            // not compared.
            if (obj is not GetLoadDataBaseInputs other)
            {
                return false;
            }

            if (!EqualityComparer<IMechanicalSystemCalculator>.Default.Equals(MechanicalSystemCalculator, other.MechanicalSystemCalculator))
            {
                return false;
            }

            // This unqualified call resolves to the static object.Equals: two nulls are equal, one
            // null is unequal, and otherwise the member's own Equals decides.
            if (!Equals(LoadCycleDataFromMotionProfile, other.LoadCycleDataFromMotionProfile))
            {
                return false;
            }

            if (!Equals(Transmission, other.Transmission))
            {
                return false;
            }

            if (!Equals(MechanicalSystemDefinition, other.MechanicalSystemDefinition))
            {
                return false;
            }

            return Equals(MotorData, other.MotorData);
        }

        public override int GetHashCode()
        {
            // Hashes exactly the members Equals compares; adding or removing a member in one
            // method needs the same change in the other.
            return HashCode.Combine(MechanicalSystemCalculator, LoadCycleDataFromMotionProfile, Transmission, MechanicalSystemDefinition, MotorData);
        }
    }
}
