/*
 * Gives the Ident configurator named access to options, lists and cable groups in the
 * user-selection graph, and derives a few values from them. Most getters pass a fixed page or
 * child name to UserSelectionStructureHelper or UserSelectionConfiguratorHelper and return
 * whatever that lookup yields. Page-level lookups read from "CommunicationPage", except the
 * connection cable group, which sits on "ConnectionPage". Cable-group and row getters take a
 * composition or list element that the caller has already looked up, so they work one level below
 * a group returned by the group getters. GetSelectedNonModuleConnectionType,
 * GetNonModuleConnectionTypeWithFallback and IsForeignIoLinkSelected combine the ConnectionType
 * and NonModuleConnection options into one resolved connection string.
 */
#region Usings

using System.Collections.Generic;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

#endregion

#nullable enable

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper;

/// <summary>
/// Holds no fields, so every result reflects the selection state of the graph passed in at the
/// moment of the call.
/// </summary>
internal static class CommonStructureHelper
{
    /// <summary>
    /// Reads a string child of a cable group, such as one returned by GetCommunicationCableGroup or
    /// GetSensorCableGroup; the group must be looked up first.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetAdaptingCablesOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "AdaptingCables");
    }

    /// <summary>
    /// The row is cast to a composition so that its named children can be read, so this relies on
    /// each article row being a composition.
    /// </summary>
    public static UserSelectionConfiguratorOptionalInt? GetArticleCountOption(Graph.IGraph model, UserSelectionConfiguratorListElement articleRow)
    {
        return UserSelectionStructureHelper.GetChildInt(model, (UserSelectionConfiguratorComposition) articleRow, "ArticleCount");
    }

    public static UserSelectionConfiguratorOptionalString? GetArticleMlfbOption(Graph.IGraph model, UserSelectionConfiguratorListElement articleRow)
    {
        return UserSelectionStructureHelper.GetChildString(model, (UserSelectionConfiguratorComposition) articleRow, "ArticleMlfb");
    }

    public static UserSelectionConfiguratorOptionalString? GetCableInformationOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "CableChooserInformation");
    }

    /// <summary>
    /// Two steps: the page is fetched by name, then its "CommunicationCableGroup" child; the
    /// nullable cast lets a null child through unchanged, so callers must handle null.
    /// </summary>
    public static UserSelectionConfiguratorComposition? GetCommunicationCableGroup(Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "CommunicationCableGroup");
    }

    public static UserSelectionConfiguratorComposition? GetProfibusCableGroup(Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "ProfibusCableGroup");
    }

    /// <summary>
    /// Page-level options like this one are read straight from "CommunicationPage" by name, without
    /// a cable group.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetCommunicationInfoTextsOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "InfoTexts");
    }

    public static UserSelectionConfiguratorList? GetCommunicationModuleAccessoryList(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "CommunicationPage", "CommunicationModuleAccessoryRows");
    }

    public static UserSelectionConfiguratorOptionalInt? GetCommunicationModuleCountOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetIntOnPage(model, "CommunicationPage", "CommunicationModuleCount");
    }

    public static UserSelectionConfiguratorOptionalInt? GetCommunicationModuleCountPerBackplaneBusOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetIntOnPage(model, "CommunicationPage", "CommunicationModuleCountPerBackplaneBus");
    }

    /// <summary>
    /// Compares the option value against seven fixed article strings in order and returns the count
    /// paired with the first match; for example a value of "6ES7137-6BD00-0BA0" gives 62 and
    /// "6GT2002-0LA00" gives 3.
    /// </summary>
    public static int GetCommunicationModuleInDeviceCount(UserSelectionConfiguratorOptionalString? communicationMlfbOption)
    {
        if (communicationMlfbOption.ValueIsEqualTo("6GT2002-0HD01"))
        {
            return 8;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6GT2002-0LA00"))
        {
            return 3;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6ES7278-4BD32-0XB0"))
        {
            return 8;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6GT2002-0GA10"))
        {
            return 7;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6ES7137-6BD00-0BA0"))
        {
            return 62;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6ES7147-4JD00-0AB0"))
        {
            return 16;
        }

        if (communicationMlfbOption.ValueIsEqualTo("6ES7147-5JD00-0BA0"))
        {
            return 32;
        }

        // Any value not listed above, including one that matches none of the strings, gives a
        // count of 1.
        return 1;
    }

    public static UserSelectionConfiguratorOptionalString? GetCommunicationModuleMlfbOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "CommunicationModuleMlfb");
    }

    public static UserSelectionConfiguratorOptionalString? GetConnectionBlockMlfbOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "ConnectionBlockMlfb");
    }

    /// <summary>
    /// An extension method, unlike most getters here, and the only group read from "ConnectionPage"
    /// rather than "CommunicationPage".
    /// </summary>
    public static UserSelectionConfiguratorComposition? GetConnectionCableGroup(this Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition connectionPage = UserSelectionStructureHelper.GetPage(model, "ConnectionPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, connectionPage, "ConnectionCableGroup");
    }

    /// <summary>
    /// Yields exactly one name, the same child name that GetConnectionCableGroup looks up.
    /// </summary>
    public static IEnumerable<string> GetConnectionOptions()
    {
        yield return "ConnectionCableGroup";
    }

    public static UserSelectionConfiguratorOptionalString? GetConnectionTypeOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "ConnectionType");
    }

    public static UserSelectionConfiguratorOptionalString? GetExtensionCablesOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "ExtensionCables");
    }

    /// <summary>
    /// Foreign article rows hold id strings for description, image and text under separate child
    /// names; the row is cast to a composition the same way as article rows.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetForeignArticleDescriptionIdOption(Graph.IGraph model, UserSelectionConfiguratorListElement foreignArticleRow)
    {
        return UserSelectionStructureHelper.GetChildString(model, (UserSelectionConfiguratorComposition) foreignArticleRow, "ForeignArticleDescriptionId");
    }

    public static UserSelectionConfiguratorOptionalString? GetForeignArticleImageIdOption(Graph.IGraph model, UserSelectionConfiguratorListElement foreignArticleRow)
    {
        return UserSelectionStructureHelper.GetChildString(model, (UserSelectionConfiguratorComposition) foreignArticleRow, "ForeignArticleImageId");
    }

    public static UserSelectionConfiguratorOptionalString? GetForeignArticleTextIdOption(Graph.IGraph model, UserSelectionConfiguratorListElement foreignArticleRow)
    {
        return UserSelectionStructureHelper.GetChildString(model, (UserSelectionConfiguratorComposition) foreignArticleRow, "ForeignArticleTextId");
    }

    /// <summary>
    /// The Get...List methods return a named list child of the cable group, whose rows can then be
    /// passed to the row getters above.
    /// </summary>
    public static UserSelectionConfiguratorList? GetForeignCableAccessoryList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "ForeignCableAccessoryRows");
    }

    public static UserSelectionConfiguratorList? GetForeignExtensionCableList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "ForeignExtensionCableRows");
    }

    public static UserSelectionConfiguratorList? GetForeignPlugList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "ForeignPlugRows");
    }

    public static UserSelectionConfiguratorList? GetForeignPreassembledCableList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "ForeignPreassembledCableRows");
    }

    public static UserSelectionConfiguratorList? GetForeignUnassembledCableList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "ForeignUnassembledCableRows");
    }

    public static UserSelectionConfiguratorOptionalString? GetFrontConnectorMlfbOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "FrontConnectorMlfb");
    }

    public static UserSelectionConfiguratorComposition? GetHybridCableGroup(Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "HybridCableGroup");
    }

    public static UserSelectionConfiguratorComposition? GetSensorCableGroup(Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "SensorCableGroup");
    }

    public static UserSelectionConfiguratorOptionalString? GetIdentCommunicationDeviceOption(this Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "IdentCommunicationDevice");
    }

    public static UserSelectionConfiguratorOptionalString? GetIoLinkPortOption(this Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "IoLinkPort");
    }

    /// <summary>
    /// Resolves the connection in three steps and stops at the first non-null result. Example: if
    /// ConnectionType is hidden, the first step returns null; then a visible NonModuleConnection
    /// holding a value wins; failing that, a visible ConnectionType value is returned as it is.
    /// </summary>
    public static string? GetNonModuleConnectionTypeWithFallback(Graph.IGraph model)
    {
        string? selected = CommonStructureHelper.GetSelectedNonModuleConnectionType(model);
        if (selected != null)
        {
            return selected;
        }

        // Unlike the check in GetSelectedNonModuleConnectionType, this step also requires a
        // non-null Value before returning it.
        UserSelectionConfiguratorOptionalString nonModuleConnection = CommonStructureHelper.GetNonModuleConnectionOption(model);
        if (nonModuleConnection.Visible && nonModuleConnection.HasValue && nonModuleConnection.Value != null)
        {
            return nonModuleConnection.Value;
        }

        // Last resort: the raw ConnectionType value, returned without mapping it to a
        // NonModuleConnection string.
        UserSelectionConfiguratorOptionalString connectionType = CommonStructureHelper.GetConnectionTypeOption(model);
        if (connectionType.Visible && connectionType.HasValue && connectionType.Value != null)
        {
            return connectionType.Value;
        }

        return null;
    }

    public static UserSelectionConfiguratorOptionalString? GetNoCablesInformationOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "NoCablesInformation");
    }

    public static UserSelectionConfiguratorOptionalString? GetNoCablesTextOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "NoCablesText");
    }

    public static UserSelectionConfiguratorComposition? GetNonModuleCableGroup(this Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "NonModuleCableGroup");
    }

    public static UserSelectionConfiguratorOptionalString? GetNonModuleConnectionOption(this Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "NonModuleConnection");
    }

    /// <summary>
    /// Reads the boolean "ArticleOrdered" child of an article row, cast to a composition like the
    /// other row getters.
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool? GetOrderedArticleOrderedOption(Graph.IGraph model, UserSelectionConfiguratorListElement articleRow)
    {
        return UserSelectionStructureHelper.GetChildBool(model, (UserSelectionConfiguratorComposition) articleRow, "ArticleOrdered");
    }

    public static UserSelectionConfiguratorList? GetOrderedCableAccessoryList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "CableAccessorys");
    }

    public static UserSelectionConfiguratorList? GetOrderedPlugsList(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildList(model, cableGroup, "OrderedPlugRows");
    }

    public static UserSelectionConfiguratorComposition? GetPowerCableGroup(Graph.IGraph model)
    {
        UserSelectionConfiguratorComposition communicationPage = UserSelectionStructureHelper.GetPage(model, "CommunicationPage");
        return (UserSelectionConfiguratorComposition?)UserSelectionConfiguratorHelper.GetChild(model, communicationPage, "PowerCableGroup");
    }

    public static UserSelectionConfiguratorOptionalString? GetPreassembledCablesOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "PreassembledCables");
    }

    public static UserSelectionConfiguratorOptionalString? GetReaderCommunicationTypeOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "CommunicationPage", "ReaderCommunicationType");
    }

    public static UserSelectionConfiguratorOptionalInt? GetReaderCountPerCommunicationModuleOption(Graph.IGraph model)
    {
        return UserSelectionStructureHelper.GetIntOnPage(model, "CommunicationPage", "ReaderCountPerCommunicationModule");
    }

    /// <summary>
    /// Yields a non-module connection only when ConnectionType is visible and has a value;
    /// otherwise NonModuleConnection is ignored even if it is set.
    /// </summary>
    public static string? GetSelectedNonModuleConnectionType(Graph.IGraph model)
    {
        UserSelectionConfiguratorOptionalString connectionType = CommonStructureHelper.GetConnectionTypeOption(model);
        if (!connectionType.Visible || !connectionType.HasValue)
        {
            return null;
        }

        UserSelectionConfiguratorOptionalString nonModuleConnection = CommonStructureHelper.GetNonModuleConnectionOption(model);
        // A visible NonModuleConnection with a value takes priority over anything derived from
        // ConnectionType.
        if (nonModuleConnection.Visible && nonModuleConnection.HasValue)
        {
            return nonModuleConnection.Value;
        }
        
        // When NonModuleConnection is hidden or unset, the one ConnectionType value
        // "...ConnectionType.ForeignIoLinkMaster" maps to
        // "...NonModuleConnection.ForeignIoLinkMaster"; every other ConnectionType value gives
        // null.
        if (connectionType.Value == "RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster")
        {
            return "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster";
        }

        return null;
    }

    public static UserSelectionConfiguratorOptionalString? GetUnassembledCablesOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildString(model, cableGroup, "UnassembledCables");
    }

    public static UserSelectionConfiguratorOptionalBool? GetUsePreassembledCableOption(Graph.IGraph model, UserSelectionConfiguratorComposition cableGroup)
    {
        return UserSelectionStructureHelper.GetChildBool(model, cableGroup, "UsePreassembledCable");
    }

    /// <summary>
    /// True either when the foreign IO-Link master is picked directly in NonModuleConnection or
    /// when it is derived from ConnectionType in GetSelectedNonModuleConnectionType.
    /// </summary>
    public static bool IsForeignIoLinkSelected(Graph.IGraph model)
    {
        return CommonStructureHelper.GetSelectedNonModuleConnectionType(model) == "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster";
    }
}
