/*
 * Maps a frequency converter participant type to the ID that the converter configuration
 * consequences hold as selected for it.
 */
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using System.Linq;

namespace Desktop.Converter.PlugIn.Types.FrequencyConverter;

public static class FreqConvDqParticipantTypesExtensions
{
    /// <summary>
    /// PM_1 to PM_5 read positions 0 to 4 of SelectedPMs and give an empty string when the list is
    /// shorter or the consequences are null; for example, with two selected PMs, PM_3 reads index
    /// 2, gets null from ElementAtOrDefault and returns an empty string. All other listed types
    /// read one property and give null when the consequences are null, and unlisted types give an
    /// empty string.
    /// </summary>
    public static string GetSelectedIdInConverterConsequences(this FreqConvDqParticipantTypes dqParticipantType, ConverterConfigurationConsequences? configConseq) => dqParticipantType switch
    {
        FreqConvDqParticipantTypes.DqParticipantType_CU => configConseq?.SelectedCU,
        FreqConvDqParticipantTypes.DqParticipantType_PM_1 => configConseq?.SelectedPMs.ElementAtOrDefault(0) ?? string.Empty,
        FreqConvDqParticipantTypes.DqParticipantType_PM_2 => configConseq?.SelectedPMs.ElementAtOrDefault(1) ?? string.Empty,
        FreqConvDqParticipantTypes.DqParticipantType_PM_3 => configConseq?.SelectedPMs.ElementAtOrDefault(2) ?? string.Empty,
        FreqConvDqParticipantTypes.DqParticipantType_PM_4 => configConseq?.SelectedPMs.ElementAtOrDefault(3) ?? string.Empty,
        FreqConvDqParticipantTypes.DqParticipantType_PM_5 => configConseq?.SelectedPMs.ElementAtOrDefault(4) ?? string.Empty,
        FreqConvDqParticipantTypes.DqParticipantType_VSM10 => configConseq?.Vsm4Motor,
        FreqConvDqParticipantTypes.DqParticipantType_TM31_1 => configConseq?.SelectedFirstTm31,
        FreqConvDqParticipantTypes.DqParticipantType_TM31_2 => configConseq?.SelectedSecondTm31,
        FreqConvDqParticipantTypes.DqParticipantType_TM150_1 => configConseq?.SelectedFirstTm150,
        FreqConvDqParticipantTypes.DqParticipantType_TM150_2 => configConseq?.SelectedSecondTm150,
        FreqConvDqParticipantTypes.DqParticipantType_TM150_3 => configConseq?.SelectedThirdTm150,
        FreqConvDqParticipantTypes.DqParticipantType_TM150_4 => configConseq?.SelectedFourthTm150,
        FreqConvDqParticipantTypes.DqParticipantType_TM54F => configConseq?.SelectedTm54F,
        FreqConvDqParticipantTypes.DqParticipantType_SMC10 => configConseq?.SelectedSmc10,
        FreqConvDqParticipantTypes.DqParticipantType_SMC20 => configConseq?.SelectedSmc20,
        FreqConvDqParticipantTypes.DqParticipantType_SMC30_1 => configConseq?.SelectedFirstSmc30,
        FreqConvDqParticipantTypes.DqParticipantType_SMC30_2 => configConseq?.SelectedSecondSmc30,
        _ => ""
    };
}
