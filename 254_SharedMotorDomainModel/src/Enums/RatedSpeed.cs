namespace Shared.Motor.DomainModel.Enums;

/// <remarks>
/// Has to be changed if the Technical Data has more RatedSpeed Data
/// </remarks>
//prettier-ignore
[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enum_RatedSpeed))]
public enum RatedSpeed
{
    /// <summary>
    /// Unknown 0 is the default. Any 1 is an explicit choice, distinct from unset.
    /// </summary>
    Unknown = 0,
    Any,

    Rpm750,

    Rpm1000,

    Rpm1500,

    Rpm2000,

    Rpm3000,

    Rpm4500,

    Rpm6000
}
