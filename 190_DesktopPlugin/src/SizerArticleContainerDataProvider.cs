/*
 * Turns an article container's ContainerType into display text. The type is mapped to a
 * translation id, and that id is looked up through a globalization service obtained from Resolver.
 * If the container type is unknown, or no service can be obtained, the result is null.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;

namespace Desktop.Plugin;

public class SizerArticleContainerDataProvider : PluginArticleContainerDataProvider
{
    /// <summary>
    /// Set from outside and may be left null, in which case GetText returns null for every
    /// container.
    /// </summary>
    public IInstanceProvider Resolver { get; set; }
    
    public override string? GetText(IReadOnlyArticleContainer? articleContainer, CultureInfo culture)
    {
        // The match is exact and case-sensitive. A null container or an unlisted type falls
        // through to null. DcLinkArrangement and DCLinkBridgesPack both map to
        // ID_OrderList_DCLinkAccessories, so they show the same text.
        var textId = articleContainer?.ContainerType switch
        {
            "PowerConnection" =>
                "ID_Name4ArticleContainerType_CablePowerConnection",
            "BrakeConnection" =>
                "ID_Name4ArticleContainerType_CableBrakeConnection",
            "SignalConnection" =>
                "ID_Name4ArticleContainerType_CableMotorEncoderConnection",
            "TemperatureConnection" =>
                "ID_Name4ArticleContainerType_CableTemperatureConnection",
            "FirstMachineEncoderConnection" =>
                "ID_Name4ArticleContainerType_CableFirstMachineEncoderConnection",
            "SecondMachineEncoderConnection" =>
                "ID_Name4ArticleContainerType_CableSecondMachineEncoderConnection",
            "BrakingModule" => 
                "ID_OrderList_BrakingModule",
            "DcLinkArrangement" =>
                "ID_OrderList_DCLinkAccessories",
            "CapacitorModule" => 
                "Sizer_ID_OrderList_CapacitorModules",
            "TerminalAdapter" => 
                "ID_OrderList_24VTerminalAdapters",
            "DCLinkBridgesPack" =>
                "ID_OrderList_DCLinkAccessories",
            "DcLink24VOrderableTerminalAdapter" =>
                "Sizer_ID_OrderList_DcLink24VTerminalAdapters",
            _ => null
        };

        if (textId == null)
            return null;
        // Returns null if Resolver is unset or resolving ISizerDesktopGlobalization yields null.
        return Resolver?.Resolve<ISizerDesktopGlobalization>()?.GetTranslatedText(textId, true);
    }
}
