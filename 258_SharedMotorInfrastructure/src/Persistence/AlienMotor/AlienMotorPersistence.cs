/*
 * Stores a sizer motor's user-entered properties for a motor described by hand rather than picked
 * from a catalogue: technology, order number, name, manufacturer, cable and signal choices,
 * safety-encoder flags and numeric inputs. Each method writes or deletes exactly one named
 * property on the given SizerMotor through IPropertyPersistence, and reading is left to the
 * ReadOnlyAlienMotorPersistence base. No state is held besides the persistence service, so calls
 * can come in any order; the key string in each method decides which stored property is touched.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels;

namespace Shared.Motor.Infrastructure.Persistence.AlienMotor;

/// <summary>
/// The same IPropertyPersistence instance goes both to the read-only base constructor and to the
/// private property below, so reads and writes act on the same store.
/// </summary>
public class AlienMotorPersistence(IPropertyPersistence propertyPersistence)
    : ReadOnlyAlienMotorPersistence(propertyPersistence), IAlienMotorPersistence
{
    /// <summary>
    /// Held here because the write methods need the writable interface.
    /// </summary>
    private IPropertyPersistence PropertyPersistence { get; } = propertyPersistence;
    /// <summary>
    /// Writes the same "MotorTechnology" key as SetMotorTechnology, so whichever of the two runs
    /// last decides the stored technology.
    /// </summary>
    public void SetTechnology(SizerMotor sizerMotor, PersistedTechnology technology)
    {
        this.PropertyPersistence.WriteEnum<PersistedTechnology>(sizerMotor, "MotorTechnology", technology);
    }

    /// <summary>
    /// Each of these selection flags is an independent boolean under its own key; setting one never
    /// changes the others.
    /// </summary>
    public void SetOutputPulseFrequencyIsSelected(SizerMotor sizerMotor, bool selection)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "OutputPulseFrequencyIsSelected", selection);
    }

    public void SetPowerConnIsSelected(SizerMotor sizerMotor, bool selection)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "PowerConnIsSelected", selection);
    }

    public void SetSignalConnIsSelected(SizerMotor sizerMotor, bool selection)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "SignalConnIsSelected", selection);
    }

    public void SetSpeedLimitMaxInducedVoltageIsSelected(SizerMotor sizerMotor, bool selection)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "SpeedLimitMaxInducedVoltageIsSelected", selection);
    }

    /// <summary>
    /// A null value is passed through unchanged, and what the property persistence stores for null
    /// is up to WriteString.
    /// </summary>
    public void SetOrderNumber(SizerMotor sizerMotor, string? value)
    {
        this.PropertyPersistence.WriteString(sizerMotor, "MotorOrderNumber", value);
    }

    public void SetShortName(SizerMotor sizerMotor, string? value)
    {
        this.PropertyPersistence.WriteString(sizerMotor, "MotorShortName", value);
    }

    public void SetIsSiemens(SizerMotor sizerMotor, bool value)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "IsSiemens", value);
    }

    public void SetManufacturer(SizerMotor sizerMotor, string? value)
    {
        this.PropertyPersistence.WriteString(sizerMotor, "Manufacturer", value);
    }

    /// <summary>
    /// Enum and cross-section values come in Set/Delete pairs, and each Delete calls the
    /// type-specific delete method instead of writing a value.
    /// </summary>
    public void SetPowerCableVariant(SizerMotor sizerMotor, PersistedPowerCableVariant? variant)
    {
        this.PropertyPersistence.WriteEnum<PersistedPowerCableVariant>(sizerMotor, "PowerCableVariant", variant);
    }

    public void DeletePowerCableVariant(SizerMotor sizerMotor)
    {
        this.PropertyPersistence.DeleteEnum(sizerMotor, "PowerCableVariant");
    }

    public void SetPowerCableConnector(SizerMotor sizerMotor, PersistedPowerCableConnector? connector)
    {
        this.PropertyPersistence.WriteEnum<PersistedPowerCableConnector>(sizerMotor, "PowerCableConnector", connector);
    }

    public void DeletePowerCableConnector(SizerMotor sizerMotor)
    {
        this.PropertyPersistence.DeleteEnum(sizerMotor, "PowerCableConnector");
    }

    public void SetPowerCableCrossSection(SizerMotor sizerMotor, string? crossSection)
    {
        this.PropertyPersistence.WriteString(sizerMotor, "PowerCableCrossSection", crossSection);
    }

    public void DeletePowerCableCrossSection(SizerMotor sizerMotor)
    {
        this.PropertyPersistence.DeleteString(sizerMotor, "PowerCableCrossSection");
    }

    public void SetSignalType(SizerMotor sizerMotor, PersistedSignalType? signalType)
    {
        this.PropertyPersistence.WriteEnum<PersistedSignalType>(sizerMotor, "SignalType", signalType);
    }

    public void DeleteSignalType(SizerMotor sizerMotor)
    {
        this.PropertyPersistence.DeleteEnum(sizerMotor, "SignalType");
    }

    public void SetSignalConnector(SizerMotor sizerMotor, PersistedSignalConnector? connector)
    {
        this.PropertyPersistence.WriteEnum<PersistedSignalConnector>(sizerMotor, "SignalConnector", connector);
    }

    public void DeleteSignalConnector(SizerMotor sizerMotor)
    {
        this.PropertyPersistence.DeleteEnum(sizerMotor, "SignalConnector");
    }

    /// <summary>
    /// The two safety-encoder flags live under separate keys, so both can be true at once.
    /// </summary>
    public void SetUsableAsSingleSafetyEncoder(SizerMotor sizerMotor, bool value)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "UsableAsSingleSafetyEncoder", value);
    }

    public void SetUsableForDualEncoderSafety(SizerMotor sizerMotor, bool value)
    {
        this.PropertyPersistence.WriteBool(sizerMotor, "UsableForDualEncoderSafety", value);
    }

    /// <summary>
    /// Unlike the other members, the key comes from the caller, who must pass the same propertyName
    /// to DeleteNumericInputValue to remove it.
    /// </summary>
    public void SetNumericInputValue(SizerMotor sizerMotor, string propertyName, NumericInputValue value)
    {
        this.PropertyPersistence.WriteNumericInputValue(sizerMotor, propertyName, value);
    }

    public void DeleteNumericInputValue(SizerMotor sizerMotor, string propertyName)
    {
        this.PropertyPersistence.DeleteNumericInputValue(sizerMotor, propertyName);
    }

    public void SetMotorTechnology(SizerMotor sizerMotor, PersistedTechnology technology)
    {
        this.PropertyPersistence.WriteEnum<PersistedTechnology>(sizerMotor, "MotorTechnology", technology);
    }

    /// <summary>
    /// MotorSolution is written as it is, with no mapping to a persisted enum.
    /// </summary>
    public void SetMotorSolution(SizerMotor sizerMotor, MotorSolution motorSolution)
    {
        this.PropertyPersistence.WriteEnum<MotorSolution>(sizerMotor, "MotorSolution", motorSolution);
    }
}
