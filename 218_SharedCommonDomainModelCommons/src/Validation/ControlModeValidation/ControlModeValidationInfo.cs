/*
 * Holds the outcome of a control-mode compatibility check: separate incompatibility flags for the
 * motor, the converter and the control unit, plus the array of supported control modes. Callers
 * can build instances with either public constructor, copy them with Clone, compare them by value,
 * and serialize them through ISerializable. GetObjectData writes four named entries, and the
 * private constructor reads them back under the same names. Hashing uses only the flags, which
 * keeps it consistent with Equals.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.Validation.ControlModeValidation
{
    [Serializable]
    public sealed class ControlModeValidationInfo : ICloneable<ControlModeValidationInfo>, IEquatable<ControlModeValidationInfo>, ISerializable
    {
        public bool MotorNotCompatibleError { get; set; }

        public bool ConverterNotCompatibleError { get; set; }

        public bool ControlUnitNotCompatibleError { get; set; }

        public ControlMode[] SupportedControlModes { get; set; }

        /// <summary>
        /// Computed on each read and never stored or serialized. For example, motor false and
        /// converter true gives true. The control unit flag plays no part.
        /// </summary>
        public bool MotorOrConverterNotCompatibleError => MotorNotCompatibleError || ConverterNotCompatibleError;

        public ControlModeValidationInfo()
        {
        }

        /// <summary>
        /// The formatter invokes this during deserialization. Its nameof keys must match the string
        /// literals in GetObjectData, so renaming a property means updating those literals too.
        /// </summary>
        private ControlModeValidationInfo(SerializationInfo info, StreamingContext context)
        {
            MotorNotCompatibleError = info.GetBoolean(nameof(MotorNotCompatibleError));
            ConverterNotCompatibleError = info.GetBoolean(nameof(ConverterNotCompatibleError));
            ControlUnitNotCompatibleError = info.GetBoolean(nameof(ControlUnitNotCompatibleError));
            SupportedControlModes = (ControlMode[])info.GetValue(nameof(SupportedControlModes), typeof(ControlMode[]));
        }

        public ControlModeValidationInfo(bool motorNotCompatibleError, bool converterNotCompatibleError, bool controlUnitNotCompatibleError, ControlMode[] supportedControlModes)
        {
            MotorNotCompatibleError = motorNotCompatibleError;
            ConverterNotCompatibleError = converterNotCompatibleError;
            ControlUnitNotCompatibleError = controlUnitNotCompatibleError;
            SupportedControlModes = supportedControlModes;
        }

        public ControlModeValidationInfo Clone()
        {
            ControlModeValidationInfo controlModeValidationInfo = new ControlModeValidationInfo
            {
                MotorNotCompatibleError = MotorNotCompatibleError,
                ConverterNotCompatibleError = ConverterNotCompatibleError,
                ControlUnitNotCompatibleError = ControlUnitNotCompatibleError
            };
            ControlModeValidationInfo controlModeValidationInfo2 = controlModeValidationInfo;
            ControlMode[] supportedControlModes = SupportedControlModes;
            // Builds a new array through an identity selector, so the clone does not share the
            // source's array, and a null array stays null.
            ControlMode[] supportedControlModes2 = ((supportedControlModes != null) ? supportedControlModes.CloneEnumerable((ControlMode x) => x).ToArray() : null);
            controlModeValidationInfo2.SupportedControlModes = supportedControlModes2;
            return controlModeValidationInfo;
        }

        public override bool Equals(object obj)
        {
            // An argument that is not a ControlModeValidationInfo becomes null here, so the typed
            // overload returns false.
            return Equals(obj as ControlModeValidationInfo);
        }

        public bool Equals(ControlModeValidationInfo other)
        {
            // The flags are compared directly, while the array comparison is handed to the
            // SequenceEqualsSafeOrderNoMatters extension.
            return other != null && MotorNotCompatibleError == other.MotorNotCompatibleError && ConverterNotCompatibleError == other.ConverterNotCompatibleError && ControlUnitNotCompatibleError == other.ControlUnitNotCompatibleError && SupportedControlModes.SequenceEqualsSafeOrderNoMatters(other.SupportedControlModes);
        }

        public override int GetHashCode()
        {
            // SupportedControlModes is left out, so any two instances that Equals accepts have
            // equal flags and therefore equal hashes.
            return HashCode.Combine(MotorNotCompatibleError, ConverterNotCompatibleError, ControlUnitNotCompatibleError);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // These literal keys are the ones the deserialization constructor reads back.
            info.AddValue("MotorNotCompatibleError", MotorNotCompatibleError, typeof(bool));
            info.AddValue("ConverterNotCompatibleError", ConverterNotCompatibleError, typeof(bool));
            info.AddValue("ControlUnitNotCompatibleError", ControlUnitNotCompatibleError, typeof(bool));
            info.AddValue("SupportedControlModes", SupportedControlModes, typeof(ControlMode[]));
        }
    }
}
