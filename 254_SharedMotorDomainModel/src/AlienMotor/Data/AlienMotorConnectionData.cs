/*
 * Describes how a motor's power cable and signal side are connected, plus two encoder safety
 * flags, as a value object built with object initializers. All members are init-only, so Clone
 * copies them into a fresh initializer. Equals and GetHashCode cover the same seven members, so
 * two instances with matching values count as equal and hash alike.
 */
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainModel.AlienMotor.Data
{
    public class AlienMotorConnectionData : EqualityComparerBase<AlienMotorConnectionData>, ICloneable<AlienMotorConnectionData>
    {
        public PowerCableVariant? PowerCableVariant { get; init; }
        
        public PowerCableConnector? PowerCableConnector { get; init; }
        
        /// <summary>
        /// Stored as free text; Equals compares it with object.Equals, so two nulls match and a
        /// null value never throws.
        /// </summary>
        public string PowerCableCrossSection { get; init; }
        
        public SignalType? SignalType { get; init; }
        
        public SignalConnector? SignalConnector { get; init; }

        public bool UsableAsSingleSafetyEncoder { get; init; }

        public bool UsableForDualEncoderSafety { get; init; }

        public AlienMotorConnectionData Clone()
        {
            return new()
            {
                PowerCableVariant = this.PowerCableVariant,
                PowerCableConnector = this.PowerCableConnector,
                PowerCableCrossSection = this.PowerCableCrossSection,
                SignalType = this.SignalType,
                SignalConnector = this.SignalConnector,
                UsableAsSingleSafetyEncoder = this.UsableAsSingleSafetyEncoder,
                UsableForDualEncoderSafety = this.UsableForDualEncoderSafety,
            };
        }

        /// <summary>
        /// Returns false on null or another type, then checks the members in declaration order and
        /// stops at the first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorConnectionData;
            if (typed is null) return false;
            if (this.PowerCableVariant != typed.PowerCableVariant) return false;
            if (this.PowerCableConnector != typed.PowerCableConnector) return false;
            if (!object.Equals((object) this.PowerCableCrossSection, (object) typed.PowerCableCrossSection)) return false;
            // When this side is null the other must also be null; otherwise the value's own Equals
            // decides, and it returns false when the other side is null.
            if (SignalType != null ? !SignalType.Equals(typed.SignalType) : typed.SignalType != null) return false;
            if (SignalConnector != null ? !SignalConnector.Equals(typed.SignalConnector) : typed.SignalConnector != null) return false;
            if (this.UsableAsSingleSafetyEncoder != typed.UsableAsSingleSafetyEncoder) return false;
            if (this.UsableForDualEncoderSafety != typed.UsableForDualEncoderSafety) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.PowerCableVariant, this.PowerCableConnector, this.PowerCableCrossSection, this.SignalType, this.SignalConnector, this.UsableAsSingleSafetyEncoder, this.UsableForDualEncoderSafety);
        }
    }
}
