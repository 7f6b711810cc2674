/*
 * Declares the translation keys an implementation must supply as strings. The keys sit in a nested
 * interface, so implementing ITranslationData alone requires none of them; a type must implement
 * ITranslationData.Enum to provide them.
 */
namespace Shared.Motor.DomainModel;

/// <summary>
/// The translation keys of the client data dictionary; the enums marked with
/// TsDataDictionaryTypeAttribute name their title key here.
/// </summary>
public interface ITranslationData
{
    /// <summary>
    /// Inside ITranslationData the simple name Enum means this nested interface, so System.Enum has
    /// to be written in full there.
    /// </summary>
    public interface Enum
    {
        string DomainModel_Enum_RatedSpeed { get; }
        string DomainModel_Enums_Brake { get; }
        string DomainModel_Enums_BrakeRequired { get; }
        string DomainModel_Enums_ExplosionProtectionDust { get; }
        string DomainModel_Enums_ExplosionProtectionGas { get; }
        string DomainModel_Enums_GearLubricant { get; }
        string DomainModel_Enums_GearboxBearingType { get; }
        string DomainModel_Enums_GearboxStageType { get; }
        string DomainModel_Enums_GearboxType { get; }
        string DomainModel_Enums_OptimizedFor { get; }
        string DomainModel_Enums_Type { get; }
        string DomainModel_Enums_WindingsSelection { get; }
        string Motor_AdviceZero_InverterMounting_Title { get; }
        string Motor_AdviceZero_MountingPosition_Title { get; }
        string Motor_AdviceZero_Response_GearBox_GearBoxOutputType { get; }
    }
}
