using Cyravex.Business.ValueObjects;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

/// <summary>
/// Maps option texts from the accessory page to numbers and plug types. Values are compared as
/// exact strings, so case or spacing differences fall through to the default.
/// </summary>
internal static class TranslationHelper
{
    /// <summary>
    /// For example, the text of option Three gives 3. Any text outside One to Five, including null,
    /// gives 0.
    /// </summary>
    public static int TranslateLoadGroupCount(string value)
    {
        if (value == Constants.Import.AccessoryPage.Et200SpLoadGroupOption.One)
        {
            return 1;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpLoadGroupOption.Two)
        {
            return 2;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpLoadGroupOption.Three)
        {
            return 3;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpLoadGroupOption.Four)
        {
            return 4;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpLoadGroupOption.Five)
        {
            return 5;
        }

        return 0;
    }

    /// <summary>
    /// The digital input and output options, and the analog input and output options, share one
    /// result per group. For example, the digital "one conductor" and the analog "without
    /// conductor" options both give OneConductor.
    /// </summary>
    public static PlugType TranslatePlugType(string value)
    {
        if (value == Constants.Import.AccessoryPage.Et200SpDiConnectionOption.OneConductor || value == Constants.Import.AccessoryPage.Et200SpDqConnectionOption.OneConductor ||
            value == Constants.Import.AccessoryPage.Et200SpAiConnectionOption.WithoutConductor || value == Constants.Import.AccessoryPage.Et200SpAqConnectionOption.WithoutConductor)
        {
            return PlugType.OneConductor;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpDiConnectionOption.TwoConductor || value == Constants.Import.AccessoryPage.Et200SpDqConnectionOption.TwoConductor)
        {
            return PlugType.TwoConductors;
        }

        if (value == Constants.Import.AccessoryPage.Et200SpDiConnectionOption.ThreeConductor || value == Constants.Import.AccessoryPage.Et200SpDqConnectionOption.ThreeConductor ||
            value == Constants.Import.AccessoryPage.Et200SpAiConnectionOption.WithConductor || value == Constants.Import.AccessoryPage.Et200SpAqConnectionOption.WithConductor)
        {
            return PlugType.ThreeConductors;
        }

        // An unknown value or null gives no plug type (0) rather than throwing.
        return default(PlugType); // no member of 026's PlugType: none chosen
    }
}
