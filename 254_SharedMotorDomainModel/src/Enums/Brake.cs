/*
 * Brake choice with implicit values: Optional 0 (the default), WithBrake 1, WithoutBrake 2.
 */
namespace Shared.Motor.DomainModel.Enums;

[TsDataDictionaryType(nameof(ITranslationData.Enum.DomainModel_Enums_Brake))]
public enum Brake
{
    Optional,
    WithBrake,
    WithoutBrake,
}
