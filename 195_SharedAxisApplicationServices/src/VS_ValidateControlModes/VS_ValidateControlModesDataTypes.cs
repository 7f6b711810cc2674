using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.DomainServices.Interfaces;
using Shared.Axis.DomainServices.Interfaces;

using Siemens.Sizer.Significance;

namespace Shared.Axis.ApplicationServices.VS_ValidateControlModes
{
    /// <summary>
    /// Information for <see cref="IValidateControlModes"/> application service call
    /// </summary>
    public sealed class ValidateControlModesInput : ICloneable<ValidateControlModesInput>, IEquatable<ValidateControlModesInput>
    {
        /// <summary>
        /// If true, it indicates that we are dealing with an extra low voltage supply system
        /// </summary>
        public bool IsExtraLowVoltageSupplySystem { get; init; }

        /// <summary>
        /// The selected control mode during sizing
        /// </summary>
        public ControlMode SelectedControlMode { get; init; }

        /// <summary>
        /// Needed to get some required information from motor
        /// </summary>
        public IControlModeProviderForAxis MotorControlModeProvider { get; init; }

        /// <summary>
        /// Needed to get some required information from converter
        /// </summary>
        public IControlModeProviderForAxis ConverterControlModeProvider { get; init; }

        /// <summary>
        /// Needed to get some required information from control unit
        /// </summary>
        public IControlModeProviderForAxis ControlUnitControlModeProvider { get; init; }

        /// <inheritdoc />
        public ValidateControlModesInput Clone()
        {
            // The flag and the mode are copied as they stand. Each provider goes through
            // CloneSafe, so the copy does not share provider instances with this input.
            return new()
            {
                IsExtraLowVoltageSupplySystem = this.IsExtraLowVoltageSupplySystem,
                SelectedControlMode = this.SelectedControlMode,
                MotorControlModeProvider = this.MotorControlModeProvider.CloneSafe(),
                ConverterControlModeProvider = this.ConverterControlModeProvider.CloneSafe(),
                ControlUnitControlModeProvider = this.ControlUnitControlModeProvider.CloneSafe()
            };
        }

        /// <inheritdoc />
        public bool Equals(ValidateControlModesInput other)
        {
            // EqualityComparer<T>.Default treats two null providers as equal and otherwise calls
            // the provider's own Equals. A clone therefore equals its source only if the providers
            // compare by value.
            return other != null &&
                   IsExtraLowVoltageSupplySystem == other.IsExtraLowVoltageSupplySystem &&
                   SelectedControlMode == other.SelectedControlMode &&
                   EqualityComparer<IControlModeProviderForAxis>.Default.Equals(MotorControlModeProvider, other.MotorControlModeProvider) &&
                   EqualityComparer<IControlModeProviderForAxis>.Default.Equals(ConverterControlModeProvider, other.ConverterControlModeProvider) &&
                   EqualityComparer<IControlModeProviderForAxis>.Default.Equals(ControlUnitControlModeProvider, other.ControlUnitControlModeProvider);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Any other type, or null, becomes null here, so the typed Equals returns false.
            return this.Equals(obj as ValidateControlModesInput);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same five members that Equals compares. HashCode.Combine gives a null
            // provider a hash of 0, matching how Equals accepts two nulls.
            return HashCode.Combine(this.IsExtraLowVoltageSupplySystem, this.SelectedControlMode, this.MotorControlModeProvider, this.ConverterControlModeProvider, this.ControlUnitControlModeProvider);
        }
    }

    /// <summary>
    /// This class represents the output data from <see cref="IValidateControlModes.Invoke"/>
    /// </summary>
    public sealed class ValidateControlModesResult : ICloneable<ValidateControlModesResult>, IEquatable<ValidateControlModesResult>
    {
        /// <summary>
        /// The info is stored without a null check. Clone and the typed Equals call members on it,
        /// so callers must pass a non-null value.
        /// </summary>
        public ValidateControlModesResult(ControlModeValidationInfo controlModeValidationInfo)
        {
            this.ControlModeValidationInfo = controlModeValidationInfo;
        }

        /// <summary>
        /// The component control mode
        /// </summary>
        public ControlModeValidationInfo ControlModeValidationInfo { get; }

        /// <inheritdoc />
        public ValidateControlModesResult Clone()
        {
            return new ValidateControlModesResult(ControlModeValidationInfo.Clone());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ValidateControlModesResult);
        }

        /// <inheritdoc />
        public bool Equals(ValidateControlModesResult other)
        {
            // Equality is delegated to ControlModeValidationInfo.Equals, so this is only as
            // value-based as that type makes it.
            return other != null &&
                   ControlModeValidationInfo.Equals(other.ControlModeValidationInfo);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return HashCode.Combine(this.ControlModeValidationInfo);
        }
    }
}
