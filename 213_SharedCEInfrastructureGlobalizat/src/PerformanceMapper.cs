/*
 * Keeps one fixed table that links each known Performance constant to its UI text ID. The table is
 * read in both directions: from a performance to its ID, and from an ID back to its performance.
 */
using Shared.Common.DomainModel.Commons;
using Shared.CE.DomainModel.Performances;

namespace Shared.CE.Infrastructure.Globalization;

public static class PerformanceMapper
{
    private static readonly Dictionary<Performance, string> _uiTextValues = new()
    {
        {PerformanceConstants.Low_250, "Sizer_ID_CU_Performance_Low_250"},
        {PerformanceConstants.XLow_400, "Sizer_ID_CU_Performance_Xlow_400"},
        {PerformanceConstants.High_62_5_62_5, "Sizer_ID_CU_Performance_High_62_62"},
        {PerformanceConstants.Medium_125_125, "Sizer_ID_CU_Performance_Medium_125_125"},
        {PerformanceConstants.Medium_250_1000, "Sizer_ID_CU_Performance_Medium_250_1000"},
        {PerformanceConstants.XLow_400_1600, "Sizer_ID_CU_Performance_Xlow_400_1600"},
        {PerformanceConstants.XLow_250_250, "Sizer_ID_CU_Performance_Xlow_250_250"},
        {PerformanceConstants.XLow_500_2000, "Sizer_ID_CU_Performance_Xlow_500_2000"},
        {PerformanceConstants.XxLow_500_4000, "Sizer_ID_CU_Performance_Xxlow_500_4000"},
        {PerformanceConstants.Expert_500_2000, "Sizer_ID_CU_Performance_Expert_500_2000"}
    };

    #region Public Methods

    public static string GetUITextId(this Performance performance)
    {
        // Returns null when the performance is not in the table.
        return _uiTextValues.GetValueOrDefault(performance);
    }

    public static Performance GetPerformance(string uiTextId)
    {
        // Scans the entries one by one; an ID that is not in the table gives the default
        // Performance value.
        return _uiTextValues.FirstOrDefault(d => d.Value == uiTextId).Key;
    }

    #endregion
}
