/*
 * Holds two boolean validation outcomes for a braking module, both false unless set, and gives
 * them value semantics and custom binary serialization. Equality, hashing and cloning all use
 * exactly these two flags, so instances with matching flags are interchangeable. The serialization
 * constructor reads back the same property-name keys that GetObjectData writes.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Validation;

namespace Shared.DCLink.DomainModel.BrakingResistor;

[Serializable]
public class BrakingModuleValidationFlags : ValidationFlagsBase, ICloneable<BrakingModuleValidationFlags>, ISerializable
{
    #region Constructors and Destructors

    public BrakingModuleValidationFlags()
    {
        IncompatibleMasterDrive = false;
        DevicesNotSupportBrakingModule = false;
    }

    /// <summary>
    /// Sets both flags directly; Clone relies on this overload to copy an instance.
    /// </summary>
    public BrakingModuleValidationFlags(bool incompatibleMasterDrive, bool devicesNotSupportBrakingModule)
    {
        IncompatibleMasterDrive = incompatibleMasterDrive;
        DevicesNotSupportBrakingModule = devicesNotSupportBrakingModule;
    }

    /// <summary>
    /// Protected so derived types can chain to it during deserialization. Keys come from nameof, so
    /// renaming a property changes its stored key and data written under the old name no longer
    /// matches.
    /// </summary>
    protected BrakingModuleValidationFlags(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // A value that reads back as null becomes false, matching the parameterless default.
        IncompatibleMasterDrive = (bool?)info.GetValue(nameof(IncompatibleMasterDrive), typeof(bool)) ?? false;
        DevicesNotSupportBrakingModule = (bool?)info.GetValue(nameof(DevicesNotSupportBrakingModule), typeof(bool)) ?? false;
    }

    #endregion Constructors and Destructors

    #region Properties

    public bool IncompatibleMasterDrive { get; set; }

    public bool DevicesNotSupportBrakingModule { get; set; }
    #endregion

    #region Public Methods

    public BrakingModuleValidationFlags Clone()
    {
        return new BrakingModuleValidationFlags(
            IncompatibleMasterDrive, DevicesNotSupportBrakingModule);
    }

    public override bool Equals(object obj)
    {
        var result = false;

        // The type test also accepts derived instances; any other object, including null, leaves
        // the result false.
        if (obj is BrakingModuleValidationFlags validationFlags)
        {
            result = IncompatibleMasterDrive == validationFlags.IncompatibleMasterDrive &&
                     DevicesNotSupportBrakingModule == validationFlags.DevicesNotSupportBrakingModule;
        }

        return result;
    }

    /// <summary>
    /// Get hash code overrides the base function
    /// </summary>
    public override int GetHashCode()
    {
        // Hashes the same two flags that Equals compares, so equal instances give equal hash
        // codes.
        var hashCode = new HashCode();
        hashCode.Add(IncompatibleMasterDrive);
        hashCode.Add(DevicesNotSupportBrakingModule);

        return hashCode.ToHashCode();
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue(nameof(IncompatibleMasterDrive), IncompatibleMasterDrive);
        info.AddValue(nameof(DevicesNotSupportBrakingModule), DevicesNotSupportBrakingModule);
    }
    #endregion
}
