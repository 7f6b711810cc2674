/*
 * Holds the computed outcome of a mechanical brake check: five numeric values plus a
 * BrakingDetails object, either passed in directly or read from a
 * MechanicalBrakeCalculationResult, where any missing value becomes zero. The properties have no
 * setters, so they are fixed once a constructor has run. Equality compares the five numbers with
 * Double.IsEqual from the Significance comparison helpers and compares the details with
 * object.Equals. Serialization goes through ISerializable: GetObjectData writes each property
 * under its own name, and the matching constructor reads the values back by those same names, so
 * the two lists must stay in step.
 */
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.MechanicalBrake
{
    [Serializable]
    public class MechanicalBrakeCheckResult : ICloneable<MechanicalBrakeCheckResult>, IEquatable<MechanicalBrakeCheckResult>, System.Runtime.Serialization.ISerializable
    {
        public SZDouble GravitationalTorque { get; }
       
        public SZDouble BrakingTorqueAtGearbox { get; }

        public SZDouble BrakingEnergy { get; }

        public SZDouble SafetyFactorMotor { get; }

        public SZDouble SafetyFactorLoad { get; }

        public BrakingDetails BrakingDetails { get; }

        public MechanicalBrakeCheckResult(
            SZDouble gravitationalTorque,
            SZDouble brakingTorqueAtGearbox,
            SZDouble brakingEnergy,
            SZDouble safetyFactorMotor,
            SZDouble safetyFactorLoad,
            BrakingDetails brakingDetails)
        {
            GravitationalTorque = gravitationalTorque;
            BrakingTorqueAtGearbox = brakingTorqueAtGearbox;
            BrakingEnergy = brakingEnergy;
            SafetyFactorMotor = safetyFactorMotor;
            SafetyFactorLoad = safetyFactorLoad;
            BrakingDetails = brakingDetails;
        }

        /// <summary>
        /// Each null-conditional chain falls back to 0, so a null calculationResult gives five zero
        /// values. If only EmergencyCheckResults is null, BrakingTorqueAtGearbox and BrakingEnergy
        /// become 0 while the other three keep their computed values. The whole calculationResult,
        /// which may be null, is passed on to the BrakingDetails constructor.
        /// </summary>
        public MechanicalBrakeCheckResult(MechanicalBrakeCalculationResult calculationResult) 
            : this(new SZDouble(calculationResult?.GravitationalTorqueAtRotor ?? 0),
                   new SZDouble(calculationResult?.EmergencyCheckResults?.BrakingTorqueAtGearboxOutput ?? 0),
                   new SZDouble(calculationResult?.EmergencyCheckResults?.BrakingEnergy ?? 0),
                   new SZDouble(calculationResult?.SafetyFactorMotor ?? 0),
                   new SZDouble(calculationResult?.SafetyFactorLoad ?? 0),
                   new BrakingDetails(calculationResult))
        {                     
        }

        /// <summary>
        /// The static object.Equals on the last line treats two null BrakingDetails as equal and
        /// does not dereference null when only one side is null.
        /// </summary>
        public bool Equals(MechanicalBrakeCheckResult other)
        {
            return other != null &&
                Double.IsEqual(GravitationalTorque, other.GravitationalTorque) &&
                Double.IsEqual(BrakingTorqueAtGearbox, other.BrakingTorqueAtGearbox) &&
                Double.IsEqual(BrakingEnergy, other.BrakingEnergy) &&
                Double.IsEqual(SafetyFactorMotor, other.SafetyFactorMotor) &&
                Double.IsEqual(SafetyFactorLoad, other.SafetyFactorLoad) &&
                Equals(BrakingDetails, other.BrakingDetails);
        }
        
        public override bool Equals(object obj) => Equals(obj as MechanicalBrakeCheckResult);

        /// <summary>
        /// Combines the six property values with HashCode.Combine, so the hash depends on how
        /// SZDouble and BrakingDetails compute their own hashes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
            GravitationalTorque,
            BrakingTorqueAtGearbox, 
            BrakingEnergy, 
            SafetyFactorMotor, 
            SafetyFactorLoad,
            BrakingDetails);

        /// <summary>
        /// BrakingDetails is cloned, while the five SZDouble values are handed to the new instance
        /// as they are; a null BrakingDetails stays null.
        /// </summary>
        public MechanicalBrakeCheckResult Clone()
        {
            return new MechanicalBrakeCheckResult(
                GravitationalTorque,
                BrakingTorqueAtGearbox,
                BrakingEnergy,
                SafetyFactorMotor,
                SafetyFactorLoad,
                BrakingDetails?.Clone()
            );
        }

        /// <summary>
        /// Throws before writing anything if info is null. Each value is then stored under the name
        /// of its property, and the deserialization constructor below looks for these exact names,
        /// so renaming a property changes the stored key.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            info.AddValue(nameof(GravitationalTorque), GravitationalTorque, GravitationalTorque.GetType());
            info.AddValue(nameof(BrakingTorqueAtGearbox), BrakingTorqueAtGearbox, BrakingTorqueAtGearbox.GetType());
            info.AddValue(nameof(BrakingEnergy), BrakingEnergy, BrakingEnergy.GetType());
            info.AddValue(nameof(SafetyFactorMotor), SafetyFactorMotor, SafetyFactorMotor.GetType());
            info.AddValue(nameof(SafetyFactorLoad), SafetyFactorLoad, SafetyFactorLoad.GetType());
            info.AddValue(nameof(BrakingDetails), BrakingDetails, typeof(BrakingDetails));

        }
        /// <summary>
        /// Walks the entries the stream holds and assigns only those whose names match a property.
        /// Unknown names are skipped, and a property with no entry keeps its default value.
        /// </summary>
        public MechanicalBrakeCheckResult(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            var serInfoEnum = info.GetEnumerator();
            while (serInfoEnum.MoveNext())
            {
                switch (serInfoEnum.Current.Name)
                {
                    case nameof(GravitationalTorque):
                        GravitationalTorque = (SZDouble)info.GetValue(nameof(GravitationalTorque), GravitationalTorque.GetType());
                        break;
                    case nameof(BrakingTorqueAtGearbox):
                        BrakingTorqueAtGearbox = (SZDouble)info.GetValue(nameof(BrakingTorqueAtGearbox), BrakingTorqueAtGearbox.GetType());
                        break;
                    case nameof(BrakingEnergy):
                        BrakingEnergy = (SZDouble)info.GetValue(nameof(BrakingEnergy), BrakingEnergy.GetType());
                        break;
                    case nameof(SafetyFactorMotor):
                        SafetyFactorMotor = (SZDouble)info.GetValue(nameof(SafetyFactorMotor), SafetyFactorMotor.GetType());
                        break;
                    case nameof(SafetyFactorLoad):
                        SafetyFactorLoad = (SZDouble)info.GetValue(nameof(SafetyFactorLoad), SafetyFactorLoad.GetType());
                        break;
                    case nameof(BrakingDetails):
                        BrakingDetails = (BrakingDetails)info.GetValue(nameof(BrakingDetails), typeof(BrakingDetails));
                        break;
                }
            }

        }

    }
}
