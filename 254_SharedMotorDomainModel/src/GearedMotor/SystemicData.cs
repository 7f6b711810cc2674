/*
 * Groups three systemic data parts into one object that can be cloned part by part and compared by
 * value: one tagged gearbox input, one gearbox output, and one calculated at gearbox output. Clone
 * asks each non-null part for its own clone and keeps null parts null. Equals compares the three
 * parts pairwise through their own Equals overrides. GetHashCode combines their hashes with
 * System.HashCode.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

// ReSharper disable once CheckNamespace
namespace Shared.Motor.DomainModel.GearedMotor
{
    public class SystemicData : EqualityComparerBase<SystemicData>, ICloneable<SystemicData>
    {
        /// <summary>
        /// No argument is checked, so any of the three parts may be null, and Clone, Equals and
        /// GetHashCode all handle that.
        /// </summary>
        public SystemicData(SystemicDataAtGearboxInput systemicDataAtGearboxInput, SystemicDataAtGearboxOutput systemicDataAtGearboxOutput, SystemicDataCalculatedAtGearboxOutput systemicDataCalculatedAtGearboxOutput)
        {
            SystemicDataAtGearboxInput = systemicDataAtGearboxInput;
            SystemicDataAtGearboxOutput = systemicDataAtGearboxOutput;
            SystemicDataCalculatedAtGearboxOutput = systemicDataCalculatedAtGearboxOutput;
        }

        public SystemicDataAtGearboxInput SystemicDataAtGearboxInput { get; }
        public SystemicDataAtGearboxOutput SystemicDataAtGearboxOutput { get; }
        public SystemicDataCalculatedAtGearboxOutput SystemicDataCalculatedAtGearboxOutput { get; }

        /// <summary>
        /// The ?. operator keeps a null part null instead of throwing. Non-null parts are rebuilt
        /// by their own Clone, so the new SystemicData holds no part instance shared with this one.
        /// </summary>
        public SystemicData Clone() => new(
            SystemicDataAtGearboxInput?.Clone(),
            SystemicDataAtGearboxOutput?.Clone(),
            SystemicDataCalculatedAtGearboxOutput?.Clone());

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not SystemicData other)
            {
                return false;
            }

            // The default comparer handles null parts and otherwise uses the part's overridden
            // Equals, which compares its SZDouble values with IsEqual.
            if (!EqualityComparer<SystemicDataAtGearboxInput>.Default.Equals(SystemicDataAtGearboxInput, other.SystemicDataAtGearboxInput))
            {
                return false;
            }

            if (!EqualityComparer<SystemicDataAtGearboxOutput>.Default.Equals(SystemicDataAtGearboxOutput, other.SystemicDataAtGearboxOutput))
            {
                return false;
            }

            if (!EqualityComparer<SystemicDataCalculatedAtGearboxOutput>.Default.Equals(SystemicDataCalculatedAtGearboxOutput, other.SystemicDataCalculatedAtGearboxOutput))
            {
                return false;
            }
            
            return true;
        }

        public override int GetHashCode()
        {
            // System.HashCode is seeded randomly per process, so these values differ between runs
            // and must not be persisted. Within one run, equal objects still hash alike.
            var hashCode = new HashCode();
            
            // The default comparer yields 0 for a null part instead of throwing.
            hashCode.Add(EqualityComparer<SystemicDataAtGearboxInput>.Default.GetHashCode(SystemicDataAtGearboxInput));
            hashCode.Add(EqualityComparer<SystemicDataAtGearboxOutput>.Default.GetHashCode(SystemicDataAtGearboxOutput));
            hashCode.Add(EqualityComparer<SystemicDataCalculatedAtGearboxOutput>.Default.GetHashCode(SystemicDataCalculatedAtGearboxOutput));
            
            return hashCode.ToHashCode();
        }
    }
}
