/*
 * Holds the result of a control electronics check as seven ValidationResult flags paired with
 * seven Int32 maximum counts, all with public setters. Callers set the properties directly or
 * start from Empty. Clone, Equals, GetHashCode, GetObjectData and the SerializationInfo
 * constructor each go through the same fourteen properties, so a new property must be added to all
 * five to be copied, compared, hashed and round-tripped. GetObjectData stores each value under its
 * property's name, and the SerializationInfo constructor reads it back by that same key.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;

namespace Shared.CE.ApplicationServices.VS_ControlElectronicsValidation
{
    /// <summary>
    /// The class is not sealed and every property is settable, so an instance can change after it
    /// has been compared, hashed or cloned.
    /// </summary>
    [Serializable]
    public class ControlElectronicsValidationResult : ICloneable<ControlElectronicsValidationResult>, IEquatable<ControlElectronicsValidationResult>, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// These flags pair by name with the Int32 limits below, for example MaxCUsAssignment with
        /// MaxAssignableCUs and MaxHighPerformanceAxis with MaxAssignableHighPerformanceAxis.
        /// </summary>
        public ValidationResult MaxCUsAssignment { get; set; }
        public ValidationResult MaxCU3x0sAssignment { get; set; }
        public ValidationResult MaxNxModulesAssignment { get; set; }
        public ValidationResult MaxNx10ModulesAssignment { get; set; }
        public ValidationResult MaxNx15ModulesAssignment { get; set; }
        public ValidationResult MaxCombiAssignment { get; set; }
        public ValidationResult MaxHighPerformanceAxis { get; set; }
        
        /// <summary>
        /// Plain Int32 properties default to 0, and nothing here checks their range, so negative
        /// values are stored and compared as given.
        /// </summary>
        public Int32 MaxAssignableCUs { get; set; }
        public Int32 MaxAssignableCU3x0s { get; set; }
        public Int32 MaxAssignableNxModules { get; set; }
        public Int32 MaxAssignableNx10Modules { get; set; }
        public Int32 MaxAssignableNx15Modules { get; set; }
        public Int32 MaxCombiProducts { get; set; }
        public Int32 MaxAssignableHighPerformanceAxis { get; set; }

        /// <summary>
        /// Leaves every property at its default. Object initializers in Empty and Clone rely on
        /// this constructor.
        /// </summary>
        public ControlElectronicsValidationResult()
        {
            
        }

        /// <summary>
        /// The getter builds a new instance on each access, so a caller may change the returned
        /// object without affecting later reads. Two reads are different references but still
        /// compare equal through Equals.
        /// </summary>
        public static ControlElectronicsValidationResult Empty
        {
            get
            {
                // The CU, CU3x0 and high-performance flags start as Error and the other four as
                // Ok. MaxAssignableCU3x0s and MaxAssignableNxModules are not listed but keep their
                // default of 0, so every count is zero.
                return new ControlElectronicsValidationResult
                {
                    MaxCUsAssignment = ValidationResult.Error,
                    MaxCU3x0sAssignment = ValidationResult.Error,
                    MaxNxModulesAssignment = ValidationResult.Ok,
                    MaxNx10ModulesAssignment = ValidationResult.Ok,
                    MaxNx15ModulesAssignment = ValidationResult.Ok,
                    MaxCombiAssignment = ValidationResult.Ok,
                    MaxHighPerformanceAxis = ValidationResult.Error,
                    MaxAssignableCUs = 0,
                    MaxAssignableNx10Modules = 0,
                    MaxAssignableNx15Modules = 0,
                    MaxCombiProducts = 0,
                    MaxAssignableHighPerformanceAxis = 0
                };
            }
        }

        /// <summary>
        /// Each key is nameof the property, so renaming a property changes its key, and data
        /// written under the old name can no longer be read here.
        /// </summary>
        public ControlElectronicsValidationResult(SerializationInfo info, StreamingContext context)
        {
            // The type argument comes from the property's current value, which at this point is
            // still its default, because no assignment has run yet.
            MaxCUsAssignment = (ValidationResult)info.GetValue(nameof(MaxCUsAssignment), MaxCUsAssignment.GetType());
            MaxCU3x0sAssignment = (ValidationResult)info.GetValue(nameof(MaxCU3x0sAssignment), MaxCU3x0sAssignment.GetType());
            MaxNxModulesAssignment = (ValidationResult)info.GetValue(nameof(MaxNxModulesAssignment), MaxNxModulesAssignment.GetType());
            MaxNx10ModulesAssignment = (ValidationResult)info.GetValue(nameof(MaxNx10ModulesAssignment), MaxNx10ModulesAssignment.GetType());
            MaxNx15ModulesAssignment = (ValidationResult)info.GetValue(nameof(MaxNx15ModulesAssignment), MaxNx15ModulesAssignment.GetType());
            MaxCombiAssignment = (ValidationResult)info.GetValue(nameof(MaxCombiAssignment), MaxCombiAssignment.GetType());
            MaxHighPerformanceAxis = (ValidationResult)info.GetValue(nameof(MaxHighPerformanceAxis), MaxHighPerformanceAxis.GetType());
            // For the Int32 properties, GetType() on the default 0 gives Int32, which matches the
            // type GetObjectData wrote.
            MaxAssignableCUs = (int)info.GetValue(nameof(MaxAssignableCUs), MaxAssignableCUs.GetType());
            MaxAssignableCU3x0s = (int)info.GetValue(nameof(MaxAssignableCU3x0s), MaxAssignableCU3x0s.GetType());
            MaxAssignableNxModules = (int)info.GetValue(nameof(MaxAssignableNxModules), MaxAssignableNxModules.GetType());
            MaxAssignableNx10Modules = (int)info.GetValue(nameof(MaxAssignableNx10Modules), MaxAssignableNx10Modules.GetType());
            MaxAssignableNx15Modules = (int)info.GetValue(nameof(MaxAssignableNx15Modules), MaxAssignableNx15Modules.GetType());
            MaxCombiProducts = (int)info.GetValue(nameof(MaxCombiProducts), MaxCombiProducts.GetType());
            MaxAssignableHighPerformanceAxis = (int)info.GetValue(nameof(MaxAssignableHighPerformanceAxis), MaxAssignableHighPerformanceAxis.GetType());
        }

        /// <summary>
        /// Copies all fourteen properties one by one. The result equals the source under Equals but
        /// is a separate object, so setting a property on either leaves the other unchanged.
        /// </summary>
        public ControlElectronicsValidationResult Clone()
        {
            return new ControlElectronicsValidationResult
            {
              MaxCUsAssignment = this.MaxCUsAssignment,
              MaxCU3x0sAssignment = this.MaxCU3x0sAssignment,
              MaxNxModulesAssignment = this.MaxNxModulesAssignment,
              MaxNx10ModulesAssignment = this.MaxNx10ModulesAssignment,
              MaxNx15ModulesAssignment = this.MaxNx15ModulesAssignment,
              MaxCombiAssignment = this.MaxCombiAssignment,
              MaxAssignableCUs = this.MaxAssignableCUs,
              MaxAssignableCU3x0s = this.MaxAssignableCU3x0s,
              MaxAssignableNxModules = this.MaxAssignableNxModules,
              MaxAssignableNx10Modules = this.MaxAssignableNx10Modules,
              MaxAssignableNx15Modules = this.MaxAssignableNx15Modules,
              MaxCombiProducts = this.MaxCombiProducts,
              MaxHighPerformanceAxis = this.MaxHighPerformanceAxis,
              MaxAssignableHighPerformanceAxis = this.MaxAssignableHighPerformanceAxis,
            };
        }

        /// <summary>
        /// A null argument or an object of another type becomes null through the 'as' cast, and the
        /// typed overload then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ControlElectronicsValidationResult);
        }

        /// <summary>
        /// There is no reference shortcut: even comparing an instance with itself checks all
        /// fourteen properties with ==. A null argument returns false.
        /// </summary>
        public bool Equals(ControlElectronicsValidationResult other)
        {
            return other != null &&
                   MaxCUsAssignment == other.MaxCUsAssignment &&
                   MaxCU3x0sAssignment == other.MaxCU3x0sAssignment &&
                   MaxNxModulesAssignment == other.MaxNxModulesAssignment &&
                   MaxNx10ModulesAssignment == other.MaxNx10ModulesAssignment &&
                   MaxNx15ModulesAssignment == other.MaxNx15ModulesAssignment &&
                   MaxCombiAssignment == other.MaxCombiAssignment &&
                   MaxAssignableCUs == other.MaxAssignableCUs &&
                   MaxAssignableCU3x0s == other.MaxAssignableCU3x0s &&
                   MaxAssignableNxModules == other.MaxAssignableNxModules &&
                   MaxAssignableNx10Modules == other.MaxAssignableNx10Modules &&
                   MaxAssignableNx15Modules == other.MaxAssignableNx15Modules &&
                   MaxCombiProducts == other.MaxCombiProducts &&
                   MaxHighPerformanceAxis == other.MaxHighPerformanceAxis &&
                   MaxAssignableHighPerformanceAxis == other.MaxAssignableHighPerformanceAxis;
        }

        /// <summary>
        /// Hashes the same fourteen properties that Equals compares, so equal instances give equal
        /// hashes. Changing a property after the instance is stored in a hash set or used as a
        /// dictionary key changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            // HashCode.Add is order-sensitive, so reordering these calls changes every hash value,
            // though equal instances still hash alike.
            HashCode hash = new HashCode();
            hash.Add(MaxCUsAssignment);
            hash.Add(MaxCU3x0sAssignment);
            hash.Add(MaxNxModulesAssignment);
            hash.Add(MaxNx10ModulesAssignment);
            hash.Add(MaxNx15ModulesAssignment);
            hash.Add(MaxCombiAssignment);
            hash.Add(MaxAssignableCUs);
            hash.Add(MaxAssignableCU3x0s);
            hash.Add(MaxAssignableNxModules);
            hash.Add(MaxAssignableNx10Modules);
            hash.Add(MaxAssignableNx15Modules);
            hash.Add(MaxCombiProducts);
            hash.Add(MaxHighPerformanceAxis);
            hash.Add(MaxAssignableHighPerformanceAxis);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Called by the formatter when it serializes the object. The keys written here must match
        /// those read back in the SerializationInfo constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects a null info up front with an ArgumentNullException, before any value is
            // written.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // The stored type is taken from each value's runtime type. For the Int32 properties
            // this is always Int32, matching the casts in the SerializationInfo constructor.
            info.AddValue(nameof(MaxCUsAssignment), MaxCUsAssignment, MaxCUsAssignment.GetType());
            info.AddValue(nameof(MaxCU3x0sAssignment), MaxCU3x0sAssignment, MaxCU3x0sAssignment.GetType());
            info.AddValue(nameof(MaxNxModulesAssignment), MaxNxModulesAssignment, MaxNxModulesAssignment.GetType());
            info.AddValue(nameof(MaxNx10ModulesAssignment), MaxNx10ModulesAssignment, MaxNx10ModulesAssignment.GetType());
            info.AddValue(nameof(MaxNx15ModulesAssignment), MaxNx15ModulesAssignment, MaxNx15ModulesAssignment.GetType());
            info.AddValue(nameof(MaxCombiAssignment), MaxCombiAssignment, MaxCombiAssignment.GetType());
            info.AddValue(nameof(MaxAssignableCUs), MaxAssignableCUs, MaxAssignableCUs.GetType());
            info.AddValue(nameof(MaxAssignableCU3x0s), MaxAssignableCU3x0s, MaxAssignableCU3x0s.GetType());
            info.AddValue(nameof(MaxAssignableNxModules), MaxAssignableNxModules, MaxAssignableNxModules.GetType());
            info.AddValue(nameof(MaxAssignableNx10Modules), MaxAssignableNx10Modules, MaxAssignableNx10Modules.GetType());
            info.AddValue(nameof(MaxAssignableNx15Modules), MaxAssignableNx15Modules, MaxAssignableNx15Modules.GetType());
            info.AddValue(nameof(MaxCombiProducts), MaxCombiProducts, MaxCombiProducts.GetType());
            info.AddValue(nameof(MaxHighPerformanceAxis), MaxHighPerformanceAxis, MaxHighPerformanceAxis.GetType());
            info.AddValue(nameof(MaxAssignableHighPerformanceAxis), MaxAssignableHighPerformanceAxis, MaxAssignableHighPerformanceAxis.GetType());
        }
    }
}
