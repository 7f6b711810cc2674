/*
 * Reads converter settings back from generic property storage. Each getter maps to one fixed
 * property key on the converter or article container and calls the matching typed read of
 * IReadOnlyPropertyPersistence. The nullable result is passed straight through, so a value that
 * was never stored comes back as null. A few getters combine several keys: the dimensioning
 * specifications need two booleans, and each 24V current value pairs a number with a unit id
 * stored under a suffixed key.
 */
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Siemens.Sizer.Significance;

namespace Shared.Converter.Infrastructure.Persistence;

/// <inheritdoc />
public class ReadOnlyConverterPersistence : IReadOnlyConverterPersistence {
    /// <summary>
    /// The only data source for every getter; it is set once in the constructor and is never null
    /// after it.
    /// </summary>
    private readonly IReadOnlyPropertyPersistence PropertyPersistence;

    /// <summary>
    /// Property suffix for storing the user unit ID of numeric input values.
    /// </summary>
    protected const string KeyExtNumericInputValueUserUnitId = "_UUId";

    /// <summary>
    /// A null accessor throws ArgumentNullException here, which is why no getter checks
    /// PropertyPersistence before using it.
    /// </summary>
    public ReadOnlyConverterPersistence(IReadOnlyPropertyPersistence persistenceAccessor) {
        ArgumentNullException.ThrowIfNull(persistenceAccessor);

        PropertyPersistence = persistenceAccessor;
    }

    /// <inheritdoc />
    public string? GetProductFamilyBasetype(SizerConverter sizerConverter)
        => PropertyPersistence.ReadString(sizerConverter, "ProdFam_Basetype");

    /// <inheritdoc />
    public string? GetOrderNumberBasetype(SizerConverter sizerConverter)
        => PropertyPersistence.ReadString(sizerConverter, "OrdNmb_Basetype");

    /// <inheritdoc />
    public int? GetSeriesIdBasetype(SizerConverter sizerConverter)
        => PropertyPersistence.ReadInt(sizerConverter, "Series_Basetype");

    /// <inheritdoc />
    public int? GetRequiredPulseFrequency(SizerConverter sizerConverter)
        => PropertyPersistence.ReadInt(sizerConverter, "RequiredPulseFrequency");

    /// <inheritdoc />
    public PersistedConverterDimSpecs? GetDimensioningSpecifications(SizerConverter sizerConverter)
    {
        // Both flags must be stored for a result. If either read gives null, the method returns
        // null instead of treating the missing flag as false.
        var considerIGBTLowOutputFrequency = PropertyPersistence.ReadBool(sizerConverter, "DimSpecsConsiderIGBTLowOutputFrequency");
        var considerIGBTServiceLife = PropertyPersistence.ReadBool(sizerConverter, "DimSpecsConsiderIGBTServiceLife");

        if (!considerIGBTLowOutputFrequency.HasValue || !considerIGBTServiceLife.HasValue) {
            return null;
        }

        // This point is only reached when both reads have a value, so the .Value accesses below
        // cannot throw.
        return new PersistedConverterDimSpecs {
            ConsiderIGBTLowOutputFrequency = considerIGBTLowOutputFrequency.Value,
            ConsiderIGBTServiceLife = considerIGBTServiceLife.Value
        };
    }

    /// <inheritdoc />
    public bool? GetBrakingResistorCustomSolution(SizerConverter sizerConverter)
        => PropertyPersistence.ReadBool(sizerConverter, "BrakingResistorCustomSolution");

    /// <inheritdoc />
    public string? GetDataIdBasetype(SizerConverter sizerConverter)
        => PropertyPersistence.ReadString(sizerConverter, "DataId_Basetype");

    /// <inheritdoc />
    public double? GetMaxDCLinkVoltage(SizerConverter sizerConverter)
        => PropertyPersistence.ReadDouble(sizerConverter, "MaxDCLinkVoltage");

    /// <inheritdoc />
    public string? GetDqParticipantType(SizerArticleContainer sizerConverter)
        => PropertyPersistence.ReadString(sizerConverter, "DqParticipantType");

    /// <inheritdoc />
    public string? GetDqParticipantId(SizerArticleContainer sizerConverter)
        => PropertyPersistence.ReadString(sizerConverter, "DqParticipantId");

    /// <inheritdoc />
    public PersistedConverterNumericInputValue? GetExtraRatedCurrentFor24V(SizerConverter sizerConverter) {
        // The unit key is the value key with the suffix appended, here
        // "ExtraRatedCurrentFor24V_UUId". The number and its unit are therefore stored and read as
        // two separate properties.
        var value = PropertyPersistence.ReadSZDouble(sizerConverter, "ExtraRatedCurrentFor24V");
        var userUnitId = PropertyPersistence.ReadEnum<PersistedUnitId>(sizerConverter, $"ExtraRatedCurrentFor24V{KeyExtNumericInputValueUserUnitId}");

        // A result is always returned, even when nothing is stored; DomainValue may then be null
        // and a missing unit becomes PersistedUnitId.Undefined.
        return new PersistedConverterNumericInputValue {
            DomainValue = value,
            UserUnitId = userUnitId ?? PersistedUnitId.Undefined
        };
    }

    /// <inheritdoc />
    public PersistedConverterNumericInputValue? GetExtraPeakCurrentFor24V(SizerConverter sizerConverter) {
        // This uses the same pairing as the rated current, with the keys "ExtraPeakCurrentFor24V"
        // and "ExtraPeakCurrentFor24V_UUId".
        var value = PropertyPersistence.ReadSZDouble(sizerConverter, "ExtraPeakCurrentFor24V");
        var userUnitId = PropertyPersistence.ReadEnum<PersistedUnitId>(sizerConverter, $"ExtraPeakCurrentFor24V{KeyExtNumericInputValueUserUnitId}");

        // A result is always returned here too, with PersistedUnitId.Undefined standing in for a unit
        // that was never stored.
        return new PersistedConverterNumericInputValue {
            DomainValue = value,
            UserUnitId = userUnitId ?? PersistedUnitId.Undefined
        };
    }

    /// <inheritdoc />
    public string? GetName(SizerConverter sizerConverter) {
        // Returns null when no name has been stored for the converter.
        return PropertyPersistence.ReadString(sizerConverter, "Name");
    }

    /// <summary>
    /// A null result means the flag was never stored, which callers can tell apart from an explicit
    /// false.
    /// </summary>
    public bool? IsOverloadValuesChecked(SizerConverter sizerConverter) {
        return PropertyPersistence.ReadBool(sizerConverter, "IsOverloadValuesChecked");
    }

    /// <summary>
    /// This getter and the three Required getters below it each read an SZDouble under a key equal
    /// to their own name and return null when nothing is stored. Unlike the 24V values, no unit id
    /// is read alongside them.
    /// </summary>
    public SZDouble? GetRequiredRMSCurrent(SizerConverter sizerConverter) {
        return PropertyPersistence.ReadSZDouble(sizerConverter, "RequiredRMSCurrent");
    }

    /// <summary>
    /// Reads the "RequiredMeanPower" key; a null result means no requirement has been stored.
    /// </summary>
    public SZDouble? GetRequiredMeanPower(SizerConverter sizerConverter) {
        return PropertyPersistence.ReadSZDouble(sizerConverter, "RequiredMeanPower");
    }

    /// <summary>
    /// Reads the "RequiredMaxCurrent" key; a null result means no requirement has been stored.
    /// </summary>
    public SZDouble? GetRequiredMaxCurrent(SizerConverter sizerConverter) {
        return PropertyPersistence.ReadSZDouble(sizerConverter, "RequiredMaxCurrent");
    }

    /// <summary>
    /// Reads the "RequiredMaxPower" key; a null result means no requirement has been stored.
    /// </summary>
    public SZDouble? GetRequiredMaxPower(SizerConverter sizerConverter) {
        return PropertyPersistence.ReadSZDouble(sizerConverter, "RequiredMaxPower");
    }
}
