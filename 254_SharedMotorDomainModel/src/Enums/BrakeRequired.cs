/*
 * Implicit values No 0 (the default), Yes 1, YesWithoutEmergency 2.
 */
namespace Shared.Motor.DomainModel.Enums;

[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_BrakeRequired))]
public enum BrakeRequired
{
    No,
    Yes,
    YesWithoutEmergency,
}
