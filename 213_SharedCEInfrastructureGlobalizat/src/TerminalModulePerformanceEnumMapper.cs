/*
 * Builds the terminal module performance texts for the module type that was set last. The map is
 * only created once TerminalModuleType is assigned. The type decides which levels appear and which
 * rate text each level gets.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.UI.Resources;
using System.Text.RegularExpressions;

namespace Shared.CE.Infrastructure.Globalization;

public class TerminalModulePerformanceEnumMapper : EnumMapperBase<PerformanceLevel>
{
    private string terminalModuleType;

    public string TerminalModuleType
    {
        get { return terminalModuleType; }
        set 
        { 
            // Every "_" plus digits part is removed, so "TM41_2" compares as "TM41". A null value
            // makes Regex.Replace throw.
            terminalModuleType = Regex.Replace(value, @"_\d+", ""); 
            CreateMap(); 
        }
    }

    /// <summary>
    /// No map is built here; CreateMap first runs when TerminalModuleType is set.
    /// </summary>
    public TerminalModulePerformanceEnumMapper() : base(null) { }

    protected override void CreateMap()
    {
        var uiTexts = new Dictionary<PerformanceLevel, string>
        {
            {PerformanceLevel.High, GetHighPerformanceTexts()}
        };

        // TM17 offers only the High level.
        if (TerminalModuleType == "TM17")
        {
            uiTextValues = uiTexts;
            return;
        }

        uiTexts.Add(PerformanceLevel.Medium, GetMediumPerformanceTexts());
        uiTexts.Add(PerformanceLevel.Low, GetLowPerformanceTexts());
        uiTextValues = uiTexts;
    }

    private string GetHighPerformanceTexts()
    {
        // TM17 and TM41 get the 125 text; every other type gets 250.
        return (TerminalModuleType == "TM17" || TerminalModuleType == "TM41") ? UITexts.ID_CU_TM_Performance_High_125 : UITexts.ID_CU_TM_Performance_High_250;
    }

    private string GetMediumPerformanceTexts()
    {
        // TM41 uses the 125 text, while other types use 1000.
        return TerminalModuleType == "TM41" ? UITexts.ID_CU_TM_Performance_Medium_125 : UITexts.ID_CU_TM_Performance_Medium_1000;
    }

    private string GetLowPerformanceTexts()
    {
        return TerminalModuleType == "TM41" ? UITexts.ID_CU_TM_Performance_Low_250 : UITexts.ID_CU_TM_Performance_Low_4000;
    }
}
