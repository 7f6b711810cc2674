/*
 * Carries everything a DC link capacitance check needs: braking module data, precomputed total
 * capacitance values, the parallel connection count, line module data, a dimensioning spec
 * provider and two sequences of module order strings. The constructor stores its arguments without
 * checks, so members can be null, and the clone, equality and hash paths are written to handle
 * that. The class is sealed and implements IEquatable, so equality covers all seven members and
 * the hash code is built from the same members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainModel.DcLinkCapacitance;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkCapacitance
{
    public sealed class ValidateDcLinkCapacitanceInput : ICloneable<ValidateDcLinkCapacitanceInput>,
        IEquatable<ValidateDcLinkCapacitanceInput>
    {
        public IList<BrakingModuleValidationData> BrakingModules { get; }        
        public CalculatedTotalCapacitanceValues CalculatedTotalCapacitanceValues { get; }
        public int NumberOfParallelConnections { get; }
        public ILineModuleDataForDcLink LineModuleData { get; }
        public IDcLinkDimSpecProvider DimSpecProvider { get; }
        /// <summary>
        /// Equals compares this sequence with a different helper than MotorModuleOrderNumbers, so
        /// changing how one list is compared leaves the other unchanged.
        /// </summary>
        public IEnumerable<string> CapacitorModules { get; }
        public IEnumerable<string> MotorModuleOrderNumbers { get; }

        public ValidateDcLinkCapacitanceInput(IList<BrakingModuleValidationData> brakingModules,
            CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues, int numberOfParallelConnections,
            ILineModuleDataForDcLink lineModuleData, IDcLinkDimSpecProvider dimSpecProvider,
            IEnumerable<string> capacitorModules, IEnumerable<string> motorModuleOrderNumbers)
        {
            BrakingModules = brakingModules;
            CalculatedTotalCapacitanceValues = calculatedTotalCapacitanceValues;
            LineModuleData = lineModuleData;
            NumberOfParallelConnections = numberOfParallelConnections;
            DimSpecProvider = dimSpecProvider;
            CapacitorModules = capacitorModules;
            MotorModuleOrderNumbers = motorModuleOrderNumbers;
        }

        public ValidateDcLinkCapacitanceInput Clone()
        {
            return new ValidateDcLinkCapacitanceInput(BrakingModules.CloneList(),
                CalculatedTotalCapacitanceValues.CloneSafe(), NumberOfParallelConnections, LineModuleData.CloneSafe(),
                DimSpecProvider.CloneSafe(),
                CapacitorModules != null ? new List<string>(CapacitorModules) : null,
                MotorModuleOrderNumbers != null ? new List<string>(MotorModuleOrderNumbers) : null);
        }

        public bool Equals(ValidateDcLinkCapacitanceInput other)
        {
            // The int is compared directly. The two interface-typed members use object.Equals,
            // which returns true for two nulls and otherwise calls the first member's own Equals.
            return other != null &&
                   BrakingModules.SequenceEqualSafe(other.BrakingModules) &&
                   CalculatedTotalCapacitanceValues.ObjectsEqual(other.CalculatedTotalCapacitanceValues) &&
                   NumberOfParallelConnections == other.NumberOfParallelConnections &&
                   Equals(LineModuleData, other.LineModuleData) &&
                   Equals(DimSpecProvider, other.DimSpecProvider) &&
                   CapacitorModules.SequenceEqualsSafeOrderNoMatters(other.CapacitorModules) &&
                   MotorModuleOrderNumbers.SequenceEqualSafe(other.MotorModuleOrderNumbers);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ValidateDcLinkCapacitanceInput);
        }

        public override int GetHashCode()
        {
            // Members are added in a fixed order. Each collection is first reduced through
            // GetEnumerableHashCode, so the helper's value for the collection is added rather than
            // the collection object itself.
            HashCode hash = new HashCode();
            hash.Add(BrakingModules.GetEnumerableHashCode());
            hash.Add(CalculatedTotalCapacitanceValues);
            hash.Add(NumberOfParallelConnections);
            hash.Add(LineModuleData);
            hash.Add(DimSpecProvider);
            hash.Add(CapacitorModules.GetEnumerableHashCode());
            hash.Add(MotorModuleOrderNumbers.GetEnumerableHashCode());
            return hash.ToHashCode();
        }
    }
}
