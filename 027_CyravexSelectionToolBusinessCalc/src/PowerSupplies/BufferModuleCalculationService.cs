/*
 * Chooses buffer modules for a power supply from a load and a requested buffer time. The time is
 * capped by a load-dependent maximum. The product of load and time is then compared with the
 * maximum charge of two articles read from the product service. The tuple names one article, its
 * count, whether fine adjustment is used, and the computed maximum.
 */
namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies;

using Cyravex.Business.SelectionTool.Services;

public static class BufferModuleCalculationService
{
    private const string Pse201U = "6EP1961-3BA01";
    private const string Buf1200 = "6EP4231-7HB00-0AX0";
    private const string ExceptionMlfb = "6EP1336-2BA10";
    private const string MaximumChargeKey = "MaximumCharge";
    private const double MaxBufferTimeInSeconds = 72.0;
    private const double DecimalPower = 10.0; // 10 ^ x, x = 1 => DecimalPower = 10

    public static (string BufferModuleMlfb, int Count, bool FineAdjustmentUsed, double MaxBufferTimeInSeconds) GetCalculatedBufferModules(
        int load, double bufferTime, string powerSupplyMlfb, IProductService productService)
    {
        // Example: load 10 gives a maximum of 7.2 s, so a requested 9 s becomes 7.2 s.
        var maxBufferTimeInSeconds = CalculateMaxBufferTimeInSeconds(load);
        if (bufferTime > maxBufferTimeInSeconds)
            bufferTime = maxBufferTimeInSeconds;

        var maxChargePse201U = productService.GetArticlePropertyValue(Pse201U, MaximumChargeKey).AsInt();
        var maxChargeBuf1200 = productService.GetArticlePropertyValue(Buf1200, MaximumChargeKey).AsInt();

        var totalBufferModulesCharge = load * bufferTime;
        if (totalBufferModulesCharge <= maxChargePse201U && CheckForUsageOfPse201U(powerSupplyMlfb, productService))
            return (Pse201U, 1, false, maxBufferTimeInSeconds);

        // Double division rounded up, so a charge of 50 against a maximum charge of 20 needs 3
        // modules. Counts of 1 to 2 need no fine adjustment and 3 to 6 set it. Zero, negative or
        // above 6 fall through to an empty article with count 0.
        var countPluggedIntoEachOther = (int)Math.Ceiling(totalBufferModulesCharge / maxChargeBuf1200);

        switch (countPluggedIntoEachOther)
        {
            case <= 0:
                break;
            case <= 2:
                return (Buf1200, countPluggedIntoEachOther, false, maxBufferTimeInSeconds);
            case <= 6:
                return (Buf1200, countPluggedIntoEachOther, true, maxBufferTimeInSeconds);
        }

        return (string.Empty, 0, false, maxBufferTimeInSeconds);
    }

    /// <summary>
    /// Floors to one decimal and caps at 10 s: load 5 gives 14.4, capped to 10, and load 0 gives
    /// infinity, also capped to 10.
    /// </summary>
    private static double CalculateMaxBufferTimeInSeconds(double load)
    {
        var maxBufferTimeInSeconds = Math.Round(RoundFloorWithDecimalPlaces(MaxBufferTimeInSeconds / load), 1);
        return maxBufferTimeInSeconds > DecimalPower ? DecimalPower : maxBufferTimeInSeconds;
    }

    private static double RoundFloorWithDecimalPlaces(double d)
    {
        return Math.Floor(d * DecimalPower) / DecimalPower;
    }

    /// <summary>
    /// Either of two article groups qualifies, and so does the device type unless the Mlfb equals
    /// ExceptionMlfb.
    /// </summary>
    private static bool CheckForUsageOfPse201U(string powerSupplyMlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(powerSupplyMlfb, "SitopPsu8200")
               || productService.IsMemberOfArticleGroup(powerSupplyMlfb, "SitopPsu6200")
               || (productService.IsMemberOfDeviceType(powerSupplyMlfb, "SitopSmart")
                   && !powerSupplyMlfb.Equals(ExceptionMlfb));
    }
}
