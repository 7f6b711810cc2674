/*
 * Lists participant types with explicit integer values from 0 to 17, so each member's number is
 * fixed by its declaration rather than by its position.
 */
namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

public enum FreqConvDqParticipantTypes
{
    DqParticipantType_CU = 0,
    /// <summary>
    /// Numbered members get consecutive values; for example, PM_1 to PM_5 are 1 to 5.
    /// </summary>
    DqParticipantType_PM_1 = 1,
    DqParticipantType_PM_2 = 2,
    DqParticipantType_PM_3 = 3,
    DqParticipantType_PM_4 = 4,
    DqParticipantType_PM_5 = 5,
    DqParticipantType_VSM10 = 6,
    DqParticipantType_TM31_1 = 7,
    DqParticipantType_TM31_2 = 8,
    DqParticipantType_TM150_1 = 9,
    DqParticipantType_TM150_2 = 10,
    DqParticipantType_TM150_3 = 11,
    DqParticipantType_TM150_4 = 12,
    DqParticipantType_TM54F = 13,
    DqParticipantType_SMC10 = 14,
    DqParticipantType_SMC20 = 15,
    DqParticipantType_SMC30_1 = 16,
    DqParticipantType_SMC30_2 = 17,
}
