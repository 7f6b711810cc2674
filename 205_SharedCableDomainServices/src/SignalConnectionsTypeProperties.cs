/*
 * Records how the motor encoder, the temperature sensor and up to two DMS encoders are connected.
 * It also holds each DMS encoder's type, its second-slot use and its safety suitability flags, and
 * counts how many of those connections need each kind of SMC cabinet option. The object is
 * immutable: every value comes from the constructor, and Clone builds a new instance from the same
 * twelve values. Equals and GetHashCode cover all twelve. A new member must be added to the
 * constructor, Clone, Equals and GetHashCode together, or copies stop comparing equal to their
 * source.
 */
using System;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices
{
    public class SignalConnectionsTypeProperties : EqualityComparerBase<SignalConnectionsTypeProperties>, ICloneable<SignalConnectionsTypeProperties>
    {
        /// <summary>
        /// One of the four connection types that the SMC count methods inspect, together with the
        /// temperature, DMS 1 and DMS 2 connection types.
        /// </summary>
        public SignalConnectionType MotorEncoderConnectionType { get; }

        public SignalConnectionType TemperatureConnectionType { get; }

        public EncoderType Dms1EncoderType { get; }

        public SignalConnectionType Dms1ConnectionType { get; }

        /// <summary>
        /// The second-slot and safety flags travel with the instance and take part in equality and
        /// hashing. None of the count methods read them.
        /// </summary>
        public bool Dms1UseSecondSlot { get; }

        public bool Dms1UsableAsSingleSafetyEncoder { get; }

        public bool Dms1UsableForDualEncoderSafety { get; }

        public EncoderType Dms2EncoderType { get; }

        public SignalConnectionType Dms2ConnectionType { get; }

        public bool Dms2UseSecondSlot { get; }

        public bool Dms2UsableAsSingleSafetyEncoder { get; }

        public bool Dms2UsableForDualEncoderSafety { get; }

        /// <summary>
        /// Stores the arguments as given, without checks. The order is motor, temperature, then for
        /// each DMS encoder its encoder type, connection type, second slot, single-safety flag and
        /// dual-safety flag.
        /// </summary>
        public SignalConnectionsTypeProperties(
            SignalConnectionType motorEncoderConnectionType,
            SignalConnectionType temperatureConnectionType,
            EncoderType dms1EncoderType,
            SignalConnectionType dms1ConnectionType,
            bool dms1UseSecondSlot,
            bool dms1UsableAsSingleSafetyEncoder,
            bool dms1UsableForDualEncoderSafety,
            EncoderType dms2EncoderType,
            SignalConnectionType dms2ConnectionType,
            bool dms2UseSecondSlot,
            bool dms2UsableAsSingleSafetyEncoder,
            bool dms2UsableForDualEncoderSafety)
        {
            this.MotorEncoderConnectionType = motorEncoderConnectionType;
            this.TemperatureConnectionType = temperatureConnectionType;
            this.Dms1EncoderType = dms1EncoderType;
            this.Dms1ConnectionType = dms1ConnectionType;
            this.Dms1UseSecondSlot = dms1UseSecondSlot;
            this.Dms1UsableAsSingleSafetyEncoder = dms1UsableAsSingleSafetyEncoder;
            this.Dms1UsableForDualEncoderSafety = dms1UsableForDualEncoderSafety;
            this.Dms2EncoderType = dms2EncoderType;
            this.Dms2ConnectionType = dms2ConnectionType;
            this.Dms2UseSecondSlot = dms2UseSecondSlot;
            this.Dms2UsableAsSingleSafetyEncoder = dms2UsableAsSingleSafetyEncoder;
            this.Dms2UsableForDualEncoderSafety = dms2UsableForDualEncoderSafety;
        }

        /// <summary>
        /// The new instance receives the twelve values in constructor order. Adjacent bool
        /// arguments could be swapped and still compile, which would make the copy unequal to its
        /// source.
        /// </summary>
        public SignalConnectionsTypeProperties Clone()
        {
            return new SignalConnectionsTypeProperties(
                this.MotorEncoderConnectionType,
                this.TemperatureConnectionType,
                this.Dms1EncoderType,
                this.Dms1ConnectionType,
                this.Dms1UseSecondSlot,
                this.Dms1UsableAsSingleSafetyEncoder,
                this.Dms1UsableForDualEncoderSafety,
                this.Dms2EncoderType,
                this.Dms2ConnectionType,
                this.Dms2UseSecondSlot,
                this.Dms2UsableAsSingleSafetyEncoder,
                this.Dms2UsableForDualEncoderSafety);
        }

        /// <summary>
        /// Compares the members one by one and returns false at the first difference. The as cast
        /// yields null for any other type, which also gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            SignalConnectionsTypeProperties item = obj as SignalConnectionsTypeProperties;
            if (item == null)
            {
                return false;
            }

            if (this.MotorEncoderConnectionType != item.MotorEncoderConnectionType)
            {
                return false;
            }

            if (this.TemperatureConnectionType != item.TemperatureConnectionType)
            {
                return false;
            }

            if (this.Dms1EncoderType != item.Dms1EncoderType)
            {
                return false;
            }

            if (this.Dms1ConnectionType != item.Dms1ConnectionType)
            {
                return false;
            }

            if (this.Dms1UseSecondSlot != item.Dms1UseSecondSlot)
            {
                return false;
            }

            if (this.Dms1UsableAsSingleSafetyEncoder != item.Dms1UsableAsSingleSafetyEncoder)
            {
                return false;
            }

            if (this.Dms1UsableForDualEncoderSafety != item.Dms1UsableForDualEncoderSafety)
            {
                return false;
            }

            if (this.Dms2EncoderType != item.Dms2EncoderType)
            {
                return false;
            }

            if (this.Dms2ConnectionType != item.Dms2ConnectionType)
            {
                return false;
            }

            if (this.Dms2UseSecondSlot != item.Dms2UseSecondSlot)
            {
                return false;
            }

            if (this.Dms2UsableAsSingleSafetyEncoder != item.Dms2UsableAsSingleSafetyEncoder)
            {
                return false;
            }

            if (this.Dms2UsableForDualEncoderSafety != item.Dms2UsableForDualEncoderSafety)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Adds each of the twelve members that Equals compares. The set of members must match
            // Equals exactly; the order of the Add calls only changes the resulting hash values.
            HashCode hashCode = default(HashCode);
            hashCode.Add(this.MotorEncoderConnectionType);
            hashCode.Add(this.TemperatureConnectionType);
            hashCode.Add(this.Dms1EncoderType);
            hashCode.Add(this.Dms1ConnectionType);
            hashCode.Add(this.Dms1UseSecondSlot);
            hashCode.Add(this.Dms1UsableAsSingleSafetyEncoder);
            hashCode.Add(this.Dms1UsableForDualEncoderSafety);
            hashCode.Add(this.Dms2EncoderType);
            hashCode.Add(this.Dms2ConnectionType);
            hashCode.Add(this.Dms2UseSecondSlot);
            hashCode.Add(this.Dms2UsableAsSingleSafetyEncoder);
            hashCode.Add(this.Dms2UsableForDualEncoderSafety);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Returns the number of encoders which need an SMC 10.
        /// </summary>
        /// <returns>Number of encoders connected via CU310.</returns>
        public int GetCabinetOptionSmc10Count()
        {
            // Each of the four connections adds one when it is SIG_SMC10, so the result ranges
            // from 0 to 4. For example, a motor encoder and DMS 2 on SIG_SMC10 give 2. DMS
            // connections count whatever their encoder type.
            int counter = 0;

            if (this.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC10)
            {
                counter++;
            }

            if (this.TemperatureConnectionType == SignalConnectionType.SIG_SMC10)
            {
                counter++;
            }

            if (this.Dms1ConnectionType == SignalConnectionType.SIG_SMC10)
            {
                counter++;
            }

            if (this.Dms2ConnectionType == SignalConnectionType.SIG_SMC10)
            {
                counter++;
            }

            return counter;
        }

        /// <summary>
        /// Returns the number of encoders which need an SMC 20.
        /// </summary>
        /// <returns>Number of encoders connected via TM120.</returns>
        public int GetCabinetOptionSmc20Count()
        {
            // Uses the same scheme for SIG_SMC20. For example, a motor encoder on SIG_SMC20 with
            // every other connection elsewhere gives 1.
            int counter = 0;

            if (this.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC20)
            {
                counter++;
            }

            if (this.TemperatureConnectionType == SignalConnectionType.SIG_SMC20)
            {
                counter++;
            }

            if (this.Dms1ConnectionType == SignalConnectionType.SIG_SMC20)
            {
                counter++;
            }

            if (this.Dms2ConnectionType == SignalConnectionType.SIG_SMC20)
            {
                counter++;
            }

            return counter;
        }

        /// <summary>
        /// Returns the number of SMC30s which are required for
        /// temperature, motor encoder and DMS encoder.
        /// </summary>
        /// <returns>Number of encoders connected via TM150.</returns>
        public int GetCabinetOptionSmc30Count()
        {
            // Each connection counts once if it uses any of the three SMC30 variants, so
            // SIG_SMC30_TERMINALS_SUBD adds one, not two. For example, a motor encoder on
            // SIG_SMC30_SUBD and a temperature sensor on SIG_SMC30_TERMINALS, with both DMS
            // connections elsewhere, give 2.
            int counter = 0;

            if (this.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS ||
                this.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC30_SUBD ||
                this.MotorEncoderConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS_SUBD)
            {
                counter++;
            }

            if (this.TemperatureConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS ||
                this.TemperatureConnectionType == SignalConnectionType.SIG_SMC30_SUBD ||
                this.TemperatureConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS_SUBD)
            {
                counter++;
            }

            if (this.Dms1ConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS ||
                this.Dms1ConnectionType == SignalConnectionType.SIG_SMC30_SUBD ||
                this.Dms1ConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS_SUBD)
            {
                counter++;
            }

            if (this.Dms2ConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS ||
                this.Dms2ConnectionType == SignalConnectionType.SIG_SMC30_SUBD ||
                this.Dms2ConnectionType == SignalConnectionType.SIG_SMC30_TERMINALS_SUBD)
            {
                counter++;
            }

            return counter;
        }
    }
}
