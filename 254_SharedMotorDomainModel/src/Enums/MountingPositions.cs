/*
 * Six mounting positions; M1 is zero, so an unset value reads M1.
 */
namespace Shared.Motor.DomainModel.Enums;

[TsDataDictionaryType(nameof(ITranslationData.Enum.Motor_AdviceZero_MountingPosition_Title))]
public enum MountingPositions
{
    M1,
    M2,
    M3,
    M4,
    M5,
    M6
}
