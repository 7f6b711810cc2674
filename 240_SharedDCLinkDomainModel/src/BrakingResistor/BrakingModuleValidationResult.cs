#nullable enable

using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.BrakingResistor;

/// <summary>
/// Represents the result of the validation of a braking module.
/// </summary>
[Serializable]
public sealed class BrakingModuleValidationResult : IEquatable<BrakingModuleValidationResult>, ICloneable<BrakingModuleValidationResult>, System.Runtime.Serialization.ISerializable
{
  /// <summary> The ModuleDeviceId of the module that was validated. </summary>
  public string ModuleDeviceId { get; set; }

  /// <summary>
  /// The result of the validation.
  /// </summary>
  public ValidationResult ValidationResult { get; set; }

  /// <summary>
  /// Represents the flags for the validation result of a braking module.
  /// </summary>
  public BrakingModuleValidationFlags ValidationFlags { get; set; }

  /// <inheritdoc/>
  public BrakingModuleValidationResult Clone() => new(ModuleDeviceId, ValidationResult, ValidationFlags);

  /// <inheritdoc />
  public BrakingModuleValidationResult()
  {
    // The parameterless constructor leaves no member null, so Equals and GetHashCode can read
    // every field of a fresh instance.
    ModuleDeviceId = string.Empty;
    ValidationResult = ValidationResult.Ok;
    ValidationFlags = new BrakingModuleValidationFlags();
  }

  /// <inheritdoc />
  public BrakingModuleValidationResult(string moduleDeviceId, ValidationResult validationResult,
    BrakingModuleValidationFlags validationFlags)
  {
    // Arguments are stored as given, with no null check; the non-nullable annotations are the only
    // guard here.
    ModuleDeviceId = moduleDeviceId;
    ValidationResult = validationResult;
    ValidationFlags = validationFlags;
  }

  /// <summary>
  /// Reads back what GetObjectData writes. The three key strings must match there exactly, or
  /// GetValue throws for a missing key when stored data is read.
  /// </summary>
  public BrakingModuleValidationResult(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
    // A stored null becomes the empty string, the same value the parameterless constructor uses.
    ModuleDeviceId = (string)info.GetValue("ModuleDeviceId", typeof(string)) ?? string.Empty;
    ValidationResult = (ValidationResult?)info.GetValue("ValidationResult", typeof(ValidationResult)) ?? ValidationResult.Ok;
    // A stored null flags object becomes one built with both values false.
    ValidationFlags = (BrakingModuleValidationFlags)info.GetValue("ValidationFlags", typeof(BrakingModuleValidationFlags)) ?? new BrakingModuleValidationFlags(false, false);
  }

  /// <summary>
  /// Determines whether this instance and another specified <see cref="BrakingModuleValidationResult"/> object have the same value.
  /// </summary>
  /// <param name="other">The <see cref="BrakingModuleValidationResult"/> to compare to this instance.</param>
  public bool Equals(BrakingModuleValidationResult? other)
    => other is not null && ModuleDeviceId == other.ModuleDeviceId && ValidationResult == other.ValidationResult && EqualityComparer<BrakingModuleValidationFlags>.Default.Equals(ValidationFlags, other.ValidationFlags);

  public override bool Equals(object? obj)
  {
    if (obj == null) return false;
    if (ReferenceEquals(this, obj)) return true;
    // Instances of any other type are unequal, even when the compared members would match.
    if (obj.GetType() != GetType()) return false;
    return Equals((BrakingModuleValidationResult)obj);
  }

  /// <inheritdoc />
  public override int GetHashCode()
    => HashCode.Combine(ModuleDeviceId, ValidationResult, ValidationFlags);
  /// <summary>
  /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.
  /// </summary>
  /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
  /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
  public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
  {
    if (info == null) {
        throw new ArgumentNullException("info");
    }
    // These key names are the ones the deserialization constructor reads. Rename them in both
    // places together, or stored data can no longer be read.
    info.AddValue("ModuleDeviceId", ModuleDeviceId, typeof(string));
    info.AddValue("ValidationResult", ValidationResult, typeof(ValidationResult));
    info.AddValue("ValidationFlags", ValidationFlags, typeof(BrakingModuleValidationFlags));
  }
}
