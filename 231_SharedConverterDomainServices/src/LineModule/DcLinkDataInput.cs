/*
 * Holds the inputs for DC link dimensioning that relate to one line module, and compares or copies
 * them as one value. The inputs are the assigned axes, power requirements, a dim-spec provider,
 * capacitance totals and per-axis capacitances, motor module constructions and capacitor modules.
 * Clone copies the collections and clones the nested objects, so a copy can be changed without
 * touching the source's lists. Equals and GetHashCode are built so instances can act as keys or be
 * compared for changes.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainServices.LineModule
{
    /// <summary>
    /// All properties are get-only, but the dictionary, array and lists they expose can still be
    /// changed in place. Clone is the way to get a copy that does not share them.
    /// </summary>
    public sealed class DcLinkDataInput : IEquatable<DcLinkDataInput>, ICloneable<DcLinkDataInput>
    {
        public IEnumerable<string> AssignedAxisIds { get; }
        public PowerRequirementsOnDcLink PowerRequirements { get; }
        public IDcLinkDimSpecProviderForLineModule DimSpecProvider { get; }
        public double TotalDeviceCapacitances { get; }
        public Dictionary<string, double> CapacitancesByAxis { get; }
        public double DeviceCapacitancesWithoutLineModule { get; }
        public TypeOfConstruction[] MotorModuleConstructions { get; }
        public IEnumerable<string> CapacitorModules { get; }

        /// <summary>
        /// Stores each argument as given with no checks, so any of them may be null. Both
        /// capacitance figures are taken from the caller as they are, and nothing here checks them
        /// against CapacitancesByAxis.
        /// </summary>
        public DcLinkDataInput(IEnumerable<string> assignedAxisIds, PowerRequirementsOnDcLink powerRequirements, 
            IDcLinkDimSpecProviderForLineModule dimSpecProvider, double deviceCapacitancesWithoutLineModule, 
            double totalDeviceCapacitances, Dictionary<string, double> capacitancesByAxis, 
            TypeOfConstruction[] motorModuleConstructions, IEnumerable<string> capacitorModules)
        {
            AssignedAxisIds = assignedAxisIds;
            PowerRequirements = powerRequirements;
            DimSpecProvider = dimSpecProvider;
            DeviceCapacitancesWithoutLineModule = deviceCapacitancesWithoutLineModule;
            TotalDeviceCapacitances = totalDeviceCapacitances;
            CapacitancesByAxis = capacitancesByAxis;
            MotorModuleConstructions = motorModuleConstructions;
            CapacitorModules = capacitorModules;
        }

        public DcLinkDataInput Clone()
        {
            // The collections are copied into new List and Dictionary instances, and a null source
            // stays null. PowerRequirements and DimSpecProvider are cloned through their own Clone
            // methods. The two doubles are value types, so they are copied as they are.
            return new DcLinkDataInput(AssignedAxisIds != null ? new List<string>(AssignedAxisIds) : null,
                PowerRequirements?.Clone(), DimSpecProvider?.Clone(), DeviceCapacitancesWithoutLineModule, TotalDeviceCapacitances,
                CapacitancesByAxis != null ? new Dictionary<string, double>(CapacitancesByAxis) : null,
                MotorModuleConstructions.CloneValueArray(), CapacitorModules != null ? new List<string>(CapacitorModules) : null);
        }

        public override bool Equals(object obj)
        {
            // Null is never equal. The same reference is always equal. Any other type is unequal,
            // and a DcLinkDataInput goes on to the typed Equals.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is DcLinkDataInput item))
            {
                return false;
            }
            return Equals(item);
        }

        public bool Equals(DcLinkDataInput other)
        {
            // AssignedAxisIds and CapacitorModules use SequenceEqualsSafeOrderNoMatters, while
            // MotorModuleConstructions uses SequenceEqualSafe. The two capacitance doubles go
            // through Compare.Double.IsEqual rather than an exact ==.
            return other != null
                   && AssignedAxisIds.SequenceEqualsSafeOrderNoMatters(other.AssignedAxisIds)
                   && PowerRequirements.ObjectsEqual(other.PowerRequirements)
                   && EqualityComparer<IDcLinkDimSpecProviderForLineModule>.Default.Equals(DimSpecProvider, other.DimSpecProvider)
                   && Compare.Double.IsEqual(DeviceCapacitancesWithoutLineModule, other.DeviceCapacitancesWithoutLineModule)
                   && Compare.Double.IsEqual(TotalDeviceCapacitances, other.TotalDeviceCapacitances)
                   && CapacitancesByAxis.DictionariesEqual(other.CapacitancesByAxis)
                   && MotorModuleConstructions.SequenceEqualSafe(other.MotorModuleConstructions)
                   && CapacitorModules.SequenceEqualsSafeOrderNoMatters(other.CapacitorModules);
        }

        public override int GetHashCode()
        {
            // Collection members are added through GetEnumerableHashCode so that their contents,
            // not their references, feed the hash. The doubles and the two nested objects are
            // added directly.
            var hashCode = new HashCode();
            hashCode.Add(AssignedAxisIds.GetEnumerableHashCode());
            hashCode.Add(PowerRequirements);
            hashCode.Add(DimSpecProvider);
            hashCode.Add(DeviceCapacitancesWithoutLineModule);
            hashCode.Add(TotalDeviceCapacitances);
            hashCode.Add(CapacitancesByAxis.GetEnumerableHashCode());
            hashCode.Add(MotorModuleConstructions.GetEnumerableHashCode());
            hashCode.Add(CapacitorModules.GetEnumerableHashCode());
            return hashCode.ToHashCode();
        }
    }
}
