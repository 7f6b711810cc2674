/*
 * Bundles what is known about one axis's mechanical system (definition, parameter values,
 * transmission, load cycle, brake data and three flags) behind get-only properties. Clone copies
 * each nested object through its own Clone and keeps nulls as nulls. Equality and hashing walk the
 * same members in matching order. IsValid is supplied by the caller, whereas LoadCycleDataIsValid
 * is worked out from the load cycle on every read.
 */
using System;
using Shared.Common.DomainModel;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.DomainServices.Interfaces.DomainClasses
{
    public class MechanicalSystemInformation : EqualityComparerBase<GearDefinition>, ICloneable<MechanicalSystemInformation>, IEquatable<MechanicalSystemInformation>
    {
        public string AxisId { get; }
        public MechanicalSystemDefinition MechanicalSystemDefinition { get; }

        /// <summary>
        /// Only the reference is read-only: the list itself can still be changed, and its contents
        /// take part in equality and hashing.
        /// </summary>
        public List<ParameterValue> ParameterValues { get; }

        public Transmission Transmission { get; }

        public LoadCycleData LoadCycleData { get; }

        public bool IsValid { get; }

        /// <summary>
        /// True only when load cycle data exists, its load is valid and it has at least one
        /// segment. The null check comes first, so the later checks never read through a null
        /// LoadCycleData.
        /// </summary>
        public bool LoadCycleDataIsValid => LoadCycleData != null
            && LoadCycleData.Load.IsValid
            && LoadCycleData.Load.LoadSegments.Any();

        public bool IsLoadCycleImport { get; }

        public bool IsConstantLoad { get; }

        public ElectricalBrakeInformation ElectricalBrakeInformation { get; }

        public MechanicalSystemInformation(string axisId, MechanicalSystemDefinition mechanicalSystemDefinition,
            List<ParameterValue> parameterValues, Transmission transmission,
            LoadCycleData loadCycleData, bool isValid, bool isLoadCycleImport, bool isConstantLoad, ElectricalBrakeInformation electricalBrakeInformation)
        {
            AxisId = axisId;
            MechanicalSystemDefinition = mechanicalSystemDefinition;
            ParameterValues = parameterValues;
            Transmission = transmission;
            LoadCycleData = loadCycleData;
            IsValid = isValid;
            IsLoadCycleImport = isLoadCycleImport;
            IsConstantLoad = isConstantLoad;
            ElectricalBrakeInformation = electricalBrakeInformation;
        }

        #region Implementation of ICloneable<out MechanicalSystemInformation>

        public MechanicalSystemInformation Clone()
        {
            return new MechanicalSystemInformation(AxisId,
                MechanicalSystemDefinition?.Clone(),
                ParameterValues?.CloneEnumerable().ToList(),
                Transmission?.Clone(),
                LoadCycleData?.Clone(),
                IsValid,
                IsLoadCycleImport,
                IsConstantLoad,
                ElectricalBrakeInformation?.Clone());
        }

        #endregion

        #region Implementation of IEquatable<MechanicalSystemInformation>

        public override bool Equals(object obj)
        {
            return Equals(obj as MechanicalSystemInformation);
        }

        public bool Equals(MechanicalSystemInformation other)
        {
            return other != null &&
                   AxisId == other.AxisId &&
                   Equals(MechanicalSystemDefinition, other.MechanicalSystemDefinition) &&
                   ParameterValues.SequenceEqualSafe(other.ParameterValues) &&
                   Equals(Transmission, other.Transmission) &&
                   Equals(LoadCycleData, other.LoadCycleData) &&
                   IsValid == other.IsValid &&
                   LoadCycleDataIsValid == other.LoadCycleDataIsValid &&
                   IsLoadCycleImport == other.IsLoadCycleImport &&
                   IsConstantLoad == other.IsConstantLoad &&
                   Equals(ElectricalBrakeInformation, other.ElectricalBrakeInformation);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(AxisId);
            hashCode.Add(MechanicalSystemDefinition);
            // The list is hashed by its contents through GetEnumerableHashCode rather than by
            // reference, matching the element-wise SequenceEqualSafe check in Equals.
            hashCode.Add(ParameterValues.GetEnumerableHashCode());
            hashCode.Add(Transmission);
            hashCode.Add(LoadCycleData);
            hashCode.Add(IsValid);
            hashCode.Add(LoadCycleDataIsValid);
            hashCode.Add(IsLoadCycleImport);
            hashCode.Add(IsConstantLoad);
            hashCode.Add(ElectricalBrakeInformation);
            return hashCode.ToHashCode();
        }

        #endregion

    }
}
