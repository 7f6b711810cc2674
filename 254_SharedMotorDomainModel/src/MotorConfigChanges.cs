/*
 * Groups five MotorChangeByConfigInfo values, one each for maximum speed, inertia and three
 * gearbox quantities, with value equality, combined hashing and a deep copy. Equals requires the
 * exact same runtime type and then compares the five infos in order through the default comparer.
 * GetHashCode combines the same five, so equal instances hash alike as long as the infos' own
 * Equals and GetHashCode agree.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel
{
    public class MotorConfigChanges : EqualityComparerBase<MotorConfigChanges>,ICloneable<MotorConfigChanges>
    {
        /// <summary>
        /// Stores the five arguments as given; any of them may be null, which Clone, Equals and
        /// GetHashCode all accept.
        /// </summary>
        public MotorConfigChanges(MotorChangeByConfigInfo maxSpeedChangeByConfigInfo,
                                  MotorChangeByConfigInfo inertiaChangeByConfigInfo,
                                  MotorChangeByConfigInfo gearboxLeverArmChangeByConfigInfo,
                                  MotorChangeByConfigInfo gearboxShaftLengthChangeByConfigInfo,
                                  MotorChangeByConfigInfo gearboxShaftDiameterChangeByConfigInfo)
        {
            MaxSpeedChangeByConfigInfo = maxSpeedChangeByConfigInfo;
            InertiaChangeByConfigInfo = inertiaChangeByConfigInfo;
            GearboxLeverArmChangeByConfigInfo = gearboxLeverArmChangeByConfigInfo;
            GearboxShaftLengthChangeByConfigInfo = gearboxShaftLengthChangeByConfigInfo;
            GearboxShaftDiameterChangeByConfigInfo = gearboxShaftDiameterChangeByConfigInfo;
        }

        public MotorChangeByConfigInfo MaxSpeedChangeByConfigInfo { get; } 
        public MotorChangeByConfigInfo InertiaChangeByConfigInfo { get; } 
        public MotorChangeByConfigInfo GearboxLeverArmChangeByConfigInfo { get; } 
        public MotorChangeByConfigInfo GearboxShaftLengthChangeByConfigInfo { get; } 
        public MotorChangeByConfigInfo GearboxShaftDiameterChangeByConfigInfo { get; } 

        /// <summary>
        /// Clones each info through its own Clone and keeps nulls as null, so the copy shares no
        /// info objects with the original.
        /// </summary>
        public MotorConfigChanges Clone()
        {
            return new MotorConfigChanges(MaxSpeedChangeByConfigInfo?.Clone(),
                                          InertiaChangeByConfigInfo?.Clone(),
                                          GearboxLeverArmChangeByConfigInfo?.Clone(),
                                          GearboxShaftLengthChangeByConfigInfo?.Clone(),
                                          GearboxShaftDiameterChangeByConfigInfo?.Clone());
        }
        public override bool Equals(object obj)
        {
            // A null argument is rejected first, because the GetType call on obj below would
            // otherwise throw.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires identical runtime types, so an instance of a derived class never equals a
            // base instance even when the infos match; the pattern test that follows only supplies
            // the typed variable.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            if (obj is not MotorConfigChanges typedOther)
            {
                return false;
            }

            // The default comparer counts two null infos as equal and a single null as unequal;
            // otherwise it calls the info's Equals.
            if (!EqualityComparer<MotorChangeByConfigInfo>.Default.Equals(MaxSpeedChangeByConfigInfo,
                                                                          typedOther.MaxSpeedChangeByConfigInfo))
            {
                return false;
            }

            if (!EqualityComparer<MotorChangeByConfigInfo>.Default.Equals(InertiaChangeByConfigInfo,
                                                                          typedOther.InertiaChangeByConfigInfo))
            {
                return false;
            }

            if (!EqualityComparer<MotorChangeByConfigInfo>.Default.Equals(GearboxLeverArmChangeByConfigInfo,
                                                                          typedOther.GearboxLeverArmChangeByConfigInfo))
            {
                return false;
            }

            if (!EqualityComparer<MotorChangeByConfigInfo>.Default.Equals(GearboxShaftLengthChangeByConfigInfo,
                                                                          typedOther.GearboxShaftLengthChangeByConfigInfo))
            {
                return false;
            }

            if (!EqualityComparer<MotorChangeByConfigInfo>.Default.Equals(GearboxShaftDiameterChangeByConfigInfo,
                                                                          typedOther.GearboxShaftDiameterChangeByConfigInfo))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// HashCode.Combine accepts null arguments and mixes the five hashes in order, so swapping
        /// two infos usually changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(MaxSpeedChangeByConfigInfo,
                                    InertiaChangeByConfigInfo,
                                    GearboxLeverArmChangeByConfigInfo,
                                    GearboxShaftLengthChangeByConfigInfo,
                                    GearboxShaftDiameterChangeByConfigInfo);
        }
    }
}
