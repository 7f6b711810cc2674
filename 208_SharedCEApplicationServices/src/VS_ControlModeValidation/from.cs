/*
 * Carries the request and result of axis control-mode validation. ValidateAxisControlModeInput
 * wraps a sequence of ValidateControlModesInput items, and ValidateAxisControlModeResult holds the
 * AxisControlModeValidationFlags outcome. Each item pairs a selected ControlMode with up to three
 * optional providers for motor, converter and control unit. All three types clone through their
 * members' clone helpers and build hash codes from the members Equals checks.
 */
using System.Collections.Generic;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel.Validation;

#nullable enable

namespace  Shared.CE.ApplicationServices.VS_ControlModeValidation;

public sealed class ValidateAxisControlModeInput : ICloneable<ValidateAxisControlModeInput>, System.IEquatable<ValidateAxisControlModeInput>
{
    /// <summary>
    /// Unlike the other properties here, this one has a public setter, so the sequence can be
    /// swapped after construction.
    /// </summary>
    public IEnumerable<ValidateControlModesInput> ValidateControlModesInputs { get; set; }

    public ValidateAxisControlModeInput(IEnumerable<ValidateControlModesInput> validateControlModesInputs) => ValidateControlModesInputs = validateControlModesInputs;

    public ValidateAxisControlModeInput Clone()
        => new ValidateAxisControlModeInput(ValidateControlModesInputs.CloneEnumerable());

    public bool Equals(ValidateAxisControlModeInput? other)
        => other is not null && ValidateControlModesInputs.SequenceEqualSafe(other.ValidateControlModesInputs);

    public override bool Equals(object? obj)
        => Equals(obj as ValidateAxisControlModeInput);

    public override int GetHashCode()
        => System.HashCode.Combine(ValidateControlModesInputs.GetEnumerableHashCode());
}

public sealed class ValidateAxisControlModeResult : ICloneable<ValidateAxisControlModeResult>, System.IEquatable<ValidateAxisControlModeResult>
{
    public AxisControlModeValidationFlags AxisControlModeValidationFlags { get; }

    public ValidateAxisControlModeResult(AxisControlModeValidationFlags axisControlModeValidationFlags)
        => AxisControlModeValidationFlags = axisControlModeValidationFlags;

    public ValidateAxisControlModeResult Clone()
        => new ValidateAxisControlModeResult(AxisControlModeValidationFlags.Clone());

    public override bool Equals(object? obj)
        => Equals(obj as ValidateAxisControlModeResult);

    public bool Equals(ValidateAxisControlModeResult? other)
        => other is not null && EqualityComparer<AxisControlModeValidationFlags>.Default.Equals(AxisControlModeValidationFlags, other.AxisControlModeValidationFlags);

    public override int GetHashCode()
        => System.HashCode.Combine(AxisControlModeValidationFlags);
}

public sealed class ValidateControlModesInput : ICloneable<ValidateControlModesInput>, System.IEquatable<ValidateControlModesInput>
{
    /// <summary>
    /// The properties are init-only, so instances are built with an object initializer, and a
    /// provider left out stays null.
    /// </summary>
    public ControlMode SelectedControlMode { get; init; }

    public IControlModeProviderForAxis? MotorControlModeProvider { get; init; }

    public IControlModeProviderForAxis? ConverterControlModeProvider { get; init; }

    public IControlModeProviderForAxis? ControlUnitControlModeProvider { get; init; }

    /// <summary>
    /// Each provider goes through CloneSafe because it may be null, and the enum value is copied
    /// directly.
    /// </summary>
    public ValidateControlModesInput Clone()
        => new ValidateControlModesInput
        {
            SelectedControlMode = SelectedControlMode,
            MotorControlModeProvider = MotorControlModeProvider.CloneSafe(),
            ConverterControlModeProvider = ConverterControlModeProvider.CloneSafe(),
            ControlUnitControlModeProvider = ControlUnitControlModeProvider.CloneSafe()
        };

    public bool Equals(ValidateControlModesInput? other)
        => other is not null
           && SelectedControlMode == other.SelectedControlMode
           && EqualityComparer<IControlModeProviderForAxis?>.Default.Equals(MotorControlModeProvider, other.MotorControlModeProvider)
           && EqualityComparer<IControlModeProviderForAxis?>.Default.Equals(ConverterControlModeProvider, other.ConverterControlModeProvider)
           && EqualityComparer<IControlModeProviderForAxis?>.Default.Equals(ControlUnitControlModeProvider, other.ControlUnitControlModeProvider);

    public override bool Equals(object? obj)
        => Equals(obj as ValidateControlModesInput);

    public override int GetHashCode()
        => System.HashCode.Combine(SelectedControlMode, MotorControlModeProvider, ConverterControlModeProvider, ControlUnitControlModeProvider);
}
