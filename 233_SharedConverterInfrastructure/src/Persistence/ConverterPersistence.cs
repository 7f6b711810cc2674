/*
 * Writes and deletes the stored properties of a converter object through a property persistence
 * store, each under a fixed string key. The store is read from the accessor's Current during
 * construction, once for the read-only base and once for this class, and it is kept for the
 * object's lifetime. Many values come as Set and Delete pairs, and each pair must use the same key
 * and the same typed call (string, int, bool, double, SZDouble or enum).
 */
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Converter.Infrastructure.Interfaces.Persistence;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Siemens.Sizer.Significance;

namespace Shared.Converter.Infrastructure.Persistence;

public class ConverterPersistence : ReadOnlyConverterPersistence, IConverterPersistence
{
    /// <summary>
    /// The argument to the base call is evaluated first, so a null accessor throws from
    /// GetCurrentPropertyPersistence before this body is reached.
    /// </summary>
    public ConverterPersistence(IPersistenceAccessor persistenceAccessor)
        : base(GetCurrentPropertyPersistence(persistenceAccessor))
    {
        // The body repeats the null check and reads Current a second time to fill this class's own
        // property.
        ArgumentNullException.ThrowIfNull(persistenceAccessor);
        PropertyPersistence = GetCurrentPropertyPersistence(persistenceAccessor);
    }

    /// <summary>
    /// Fixed after construction, so later changes to the accessor's Current are not picked up by
    /// this object.
    /// </summary>
    private IPropertyPersistence PropertyPersistence { get; }

    private static IPropertyPersistence GetCurrentPropertyPersistence(IPersistenceAccessor persistenceAccessor)
    {
        ArgumentNullException.ThrowIfNull(persistenceAccessor);
        return persistenceAccessor.Current;
    }

    public void DeleteProductFamilyBasetype(SizerConverter sizerConverter)
    {
        // The setter and the deleter for one property share this literal key, so the two must
        // change together.
        PropertyPersistence.DeleteString(sizerConverter, "ProdFam_Basetype");
    }

    public void SetProductFamilyBasetype(SizerConverter sizerConverter, string productFamilyBasetype)
    {
        PropertyPersistence.WriteString(sizerConverter, "ProdFam_Basetype", productFamilyBasetype);
    }

    public void SetOrderNumberBasetype(SizerConverter sizerConverter, string orderNumber)
    {
        // Order number of the chosen base type; the other _Basetype keys store its product family,
        // series and data id.
        PropertyPersistence.WriteString(sizerConverter, "OrdNmb_Basetype", orderNumber);
    }

    public void DeleteOrderNumberBasetype(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteString(sizerConverter, "OrdNmb_Basetype");
    }

    public void SetSeriesIdBasetype(SizerConverter sizerConverter, int seriesId)
    {
        // The series id is stored as an int, so DeleteInt, not DeleteString, removes it.
        PropertyPersistence.WriteInt(sizerConverter, "Series_Basetype", seriesId);
    }

    public void DeleteSeriesIdBasetype(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteInt(sizerConverter, "Series_Basetype");
    }

    public void SetRequiredPulseFrequency(SizerConverter sizerConverter, int pulseFrequency)
    {
        // Stored as a plain int; both default property setters write 0 here.
        PropertyPersistence.WriteInt(sizerConverter, "RequiredPulseFrequency", pulseFrequency);
    }

    public void DeleteRequiredPulseFrequency(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteInt(sizerConverter, "RequiredPulseFrequency");
    }

    /// <summary>
    /// Stores the spec as two separate bool keys, one per flag; DeleteDimensioningSpecifications
    /// removes the same two keys.
    /// </summary>
    public void SetDimensioningSpecifications(SizerConverter sizerConverter, PersistedConverterDimSpecs dimensioningSpecs)
    {
        ArgumentNullException.ThrowIfNull(dimensioningSpecs);
        PropertyPersistence.WriteBool(sizerConverter, "DimSpecsConsiderIGBTLowOutputFrequency", dimensioningSpecs.ConsiderIGBTLowOutputFrequency);
        PropertyPersistence.WriteBool(sizerConverter, "DimSpecsConsiderIGBTServiceLife", dimensioningSpecs.ConsiderIGBTServiceLife);
    }

    public void DeleteDimensioningSpecifications(SizerConverter sizerConverter)
    {
        // Removes both keys written by SetDimensioningSpecifications, in the opposite order.
        PropertyPersistence.DeleteBool(sizerConverter, "DimSpecsConsiderIGBTServiceLife");
        PropertyPersistence.DeleteBool(sizerConverter, "DimSpecsConsiderIGBTLowOutputFrequency");
    }

    public void SetBrakingResistorCustomSolution(SizerConverter sizerConverter, bool isCustom)
    {
        PropertyPersistence.WriteBool(sizerConverter, "BrakingResistorCustomSolution", isCustom);
    }

    public void DeleteBrakingResistorCustomSolution(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteBool(sizerConverter, "BrakingResistorCustomSolution");
    }

    /// <summary>
    /// Takes the broader SizerArticleContainer rather than SizerConverter, as does
    /// SetDqParticipantId below.
    /// </summary>
    public void SetDqParticipantType(SizerArticleContainer sizerConverter, string dqParticipantTypeName)
    {
        PropertyPersistence.WriteString(sizerConverter, "DqParticipantType", dqParticipantTypeName);
    }

    public void SetDqParticipantId(SizerArticleContainer sizerConverter, string dqParticipantId)
    {
        PropertyPersistence.WriteString(sizerConverter, "DqParticipantId", dqParticipantId);
    }

    /// <summary>
    /// Deletes the key that SetDataIdBasetype writes further down.
    /// </summary>
    public void DeleteDataIdBasetype(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteString(sizerConverter, "DataId_Basetype");
    }

    /// <summary>
    /// Stores the number and the user's unit under two keys, the second named with a _UUId suffix.
    /// </summary>
    public void SetExtraRatedCurrentFor24V(SizerConverter sizerConverter, PersistedConverterNumericInputValue inputValue)
    {
        ArgumentNullException.ThrowIfNull(inputValue);
        PropertyPersistence.WriteSZDouble(sizerConverter, "ExtraRatedCurrentFor24V", inputValue.DomainValue);
        PropertyPersistence.WriteEnum(sizerConverter, "ExtraRatedCurrentFor24V_UUId", new PersistedUnitId?(inputValue.UserUnitId));
    }

    public void SetExtraPeakCurrentFor24V(SizerConverter sizerConverter, PersistedConverterNumericInputValue inputValue)
    {
        ArgumentNullException.ThrowIfNull(inputValue);
        PropertyPersistence.WriteSZDouble(sizerConverter, "ExtraPeakCurrentFor24V", inputValue.DomainValue);
        PropertyPersistence.WriteEnum(sizerConverter, "ExtraPeakCurrentFor24V_UUId", new PersistedUnitId?(inputValue.UserUnitId));
    }

    public void SetName(SizerConverter sizerConverter, string deviceName)
    {
        PropertyPersistence.WriteString(sizerConverter, "Name", deviceName);
    }

    public void SetDataIdBasetype(SizerConverter sizerConverter, string dataIdBaseType)
    {
        PropertyPersistence.WriteString(sizerConverter, "DataId_Basetype", dataIdBaseType);
    }

    /// <summary>
    /// Written with WriteDouble, unlike the required current and power values, which go through
    /// WriteSZDouble.
    /// </summary>
    public void SetMaxDCLinkVoltage(SizerConverter sizerConverter, double maxDcLinkVoltage)
    {
        PropertyPersistence.WriteDouble(sizerConverter, "MaxDCLinkVoltage", maxDcLinkVoltage);
    }

    /// <summary>
    /// Writes the same IsOverloadValuesChecked key as SetIsOverloadValuesChecked below, so either
    /// call sets the one stored flag.
    /// </summary>
    public void SetOverloadValuesChecked(SizerConverter sizerConverter, bool isOverloadValuesChecked)
    {
        PropertyPersistence.WriteBool(sizerConverter, "IsOverloadValuesChecked", isOverloadValuesChecked);
    }

    /// <summary>
    /// Written as an SZDouble and deleted through DeleteSZDouble, like RMS current and mean power.
    /// </summary>
    public void SetRequiredMaxCurrent(SizerConverter sizerConverter, SZDouble requiredMaxCurrent)
    {
        PropertyPersistence.WriteSZDouble(sizerConverter, "RequiredMaxCurrent", requiredMaxCurrent);
    }

    public void DeleteRequiredMaxCurrent(SizerConverter sizerConverter)
    {
        // Must use DeleteSZDouble to match the WriteSZDouble in the setter above.
        PropertyPersistence.DeleteSZDouble(sizerConverter, "RequiredMaxCurrent");
    }

    public void SetRequiredMaxPower(SizerConverter sizerConverter, SZDouble requiredMaxPower)
    {
        PropertyPersistence.WriteSZDouble(sizerConverter, "RequiredMaxPower", requiredMaxPower);
    }

    public void DeleteRequiredMaxPower(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteSZDouble(sizerConverter, "RequiredMaxPower");
    }

    public void SetRequiredRMSCurrent(SizerConverter sizerConverter, SZDouble requiredRMSCurrent)
    {
        PropertyPersistence.WriteSZDouble(sizerConverter, "RequiredRMSCurrent", requiredRMSCurrent);
    }

    public void DeleteRequiredRMSCurrent(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteSZDouble(sizerConverter, "RequiredRMSCurrent");
    }

    public void SetRequiredMeanPower(SizerConverter sizerConverter, SZDouble requiredMeanPower)
    {
        PropertyPersistence.WriteSZDouble(sizerConverter, "RequiredMeanPower", requiredMeanPower);
    }

    public void DeleteRequiredMeanPower(SizerConverter sizerConverter)
    {
        PropertyPersistence.DeleteSZDouble(sizerConverter, "RequiredMeanPower");
    }

    /// <summary>
    /// The frequency converter default setter writes true here; the motor module defaults leave it
    /// unwritten.
    /// </summary>
    public void SetRequiredCheckAgainstStallCurrent(SizerConverter sizerConverter, bool isRequiredCheckAgainstStallCurrent)
    {
        PropertyPersistence.WriteBool(sizerConverter, "RequiredCheckAgainstStallCurrent", isRequiredCheckAgainstStallCurrent);
    }

    /// <summary>
    /// This is the variant that both default property setters call.
    /// </summary>
    public void SetIsOverloadValuesChecked(SizerConverter sizerConverter, bool isOverloadValuesChecked)
    {
        PropertyPersistence.WriteBool(sizerConverter, "IsOverloadValuesChecked", isOverloadValuesChecked);
    }
}
