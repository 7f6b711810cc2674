/*
 * Bundles the inputs for a total capacitance calculation: motor module data keyed by string, line
 * and braking module data, the axis and braking module ID lists, and a count of parallel
 * connections. The constructor copies the ID lists into arrays. Clone builds a new instance in
 * which the dictionary, the line module data and the ID strings are cloned. Equals and GetHashCode
 * cover the same six members, so the two stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance
{
    public sealed class CalculateTotalCapacitanceInput : ICloneable<CalculateTotalCapacitanceInput>, IEquatable<CalculateTotalCapacitanceInput>
    {
        public Dictionary<string, IConverterDataForDclink> MotorModuleData { get; }

        public ILineModuleDataForDcLink LineModuleData { get; }

        public IBrakingModuleData BrakingModuleData { get; }

        public IEnumerable<string> AxisIds { get; }

        public IEnumerable<string> BrakingModuleIds { get; }

        public int NumberOfParallelConnections { get; }

        public CalculateTotalCapacitanceInput(
            Dictionary<string, IConverterDataForDclink> motorModuleData,
            ILineModuleDataForDcLink lineModuleData,
            IBrakingModuleData brakingModuleData,
            IEnumerable<string> axisIds,
            IEnumerable<string> brakingModuleIds,
            int numberOfParallelConnections)
        {
            // The dictionary is stored by reference, not copied, so changes made through the
            // caller's reference show up in this instance.
            MotorModuleData = motorModuleData;
            LineModuleData = lineModuleData;
            BrakingModuleData = brakingModuleData;
            // ToArray takes a snapshot of each ID sequence, so a lazily evaluated or later
            // modified source cannot change this instance; a null sequence throws here.
            AxisIds = axisIds.ToArray();
            BrakingModuleIds = brakingModuleIds.ToArray();
            NumberOfParallelConnections = numberOfParallelConnections;
        }

        public CalculateTotalCapacitanceInput Clone()
        {
            // Keys and values are cloned one by one, and null motor module entries stay null.
            // BrakingModuleData is passed on unchanged, so the clone and the original share that
            // object.
            return new CalculateTotalCapacitanceInput(
                MotorModuleData.CloneDictionary(x => (string)x.Clone(), y => y?.Clone()) as Dictionary<string, IConverterDataForDclink>,
                LineModuleData?.Clone(),
                BrakingModuleData,
                AxisIds.CloneEnumerable(x => (string)x.Clone()),
                BrakingModuleIds.CloneEnumerable(x => (string)x.Clone()),
                NumberOfParallelConnections);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CalculateTotalCapacitanceInput);
        }

        public bool Equals(CalculateTotalCapacitanceInput other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (!MotorModuleData.SequenceEqualSafe(other.MotorModuleData))
            {
                return false;
            }

            // If both sides lack line or braking module data they count as equal here, because the
            // default comparer treats two nulls as equal.
            if (!EqualityComparer<ILineModuleDataForDcLink>.Default.Equals(LineModuleData, other.LineModuleData))
            {
                return false;
            }

            if (!EqualityComparer<IBrakingModuleData>.Default.Equals(BrakingModuleData, other.BrakingModuleData))
            {
                return false;
            }

            if (NumberOfParallelConnections != other.NumberOfParallelConnections)
            {
                return false;
            }

            return AxisIds.SequenceEqualSafe(other.AxisIds)
                   && BrakingModuleIds.SequenceEqualSafe(other.BrakingModuleIds);
        }

        public override int GetHashCode()
        {
            // Missing line or braking module data adds a null to the combination instead of
            // throwing.
            return HashCode.Combine(
                MotorModuleData.GetEnumerableHashCode(),
                LineModuleData?.GetHashCode(),
                BrakingModuleData?.GetHashCode(),
                AxisIds.GetEnumerableHashCode(),
                BrakingModuleIds.GetEnumerableHashCode(),
                NumberOfParallelConnections);
        }
    }
}
