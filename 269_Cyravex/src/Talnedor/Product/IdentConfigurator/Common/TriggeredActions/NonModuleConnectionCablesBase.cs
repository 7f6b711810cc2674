/*
 * Fills the cable, plug and accessory lists of a non-module connection's cable group for the
 * reader chosen by the derived class. Execute uses the foreign connection cable group when the
 * foreign IO-Link master is selected, and the non-module cable group otherwise. It hides that
 * group's lists, then fills either the preassembled or the unassembled set, depending on the
 * group's use-preassembled option. Each set comes from the articles the service wrapper returns
 * for the reader and connection type, split by article group and the preassembled property, plus
 * context-specific mappings. The virtual lookups let derived classes change which articles are
 * offered, and the private helpers call them, so an override also affects the other lists built
 * from them.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using System.Collections.Generic;
using System.Linq;
using static Cyravex.Talnedor.Product.IdentConfigurator.Common.CommonConstants;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

/// <summary>
/// Base class of a triggered action to update the cables, plugs and accessories of non-module connections.
/// </summary>
internal abstract class NonModuleConnectionCablesBase : UpdateCableGroupBase
{
    #region Protected methods

    /// <summary>
    /// Gets the reader article number.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <returns>The reader MLFB.</returns>
    protected abstract string? GetReaderMlfb(IGraph model);

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="NonModuleConnectionCablesBase"/> class.
    /// </summary>
    protected NonModuleConnectionCablesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph? solutionGraph, Device currentDevice)
        : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {
        var nonModuleConnectionType = GetNonModuleConnectionType(model);

        var readerMlfb = GetReaderMlfb(model);

        var isForeignMaster = nonModuleConnectionType == CommonConstants.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster;

        var foreignConnectionCableGroup = model.GetConnectionCableGroup();

        var nonModuleCableGroup = model.GetNonModuleCableGroup();

        // The foreign IO-Link master is the only connection type that switches to the foreign
        // connection cable group; every other type, including a null one, uses the non-module
        // cable group.
        var cableGroup = isForeignMaster ?
                             foreignConnectionCableGroup :
                             nonModuleCableGroup;

        var usePreassembledCableOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);

        // Hiding runs before the null checks, so the group's lists are reset even when nothing is
        // offered afterwards.
        HideAllListsOfCableGroup(model, cableGroup);

        // With no connection type or reader, the lists stay hidden and only the no-cables
        // information is updated.
        if (nonModuleConnectionType is null || readerMlfb is null)
        {
            UpdateNoCablesInformation(model, cableGroup);
            return;
        }

        // The option is a nullable flag: when it has no value, neither set is filled and only the
        // no-cables information below is refreshed.
        if (usePreassembledCableOption.HasValue)
        {
            if (usePreassembledCableOption.Value)
            {
                ShowPreassembledCables(model, cableGroup, nonModuleConnectionType, readerMlfb);
            }
            else
            {
                ShowUnassembledCables(model, cableGroup, nonModuleConnectionType, readerMlfb);
            }
        }

        // The no-cables information is refreshed on both exit paths, and here only after the lists
        // have been filled.
        UpdateNoCablesInformation(model, cableGroup);
    }

    #endregion

    #region Virtual methods

    /// <summary>
    /// Gets the accessories from the context article group context-specific mapping.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <param name="nonModuleConnectionType">The selected communication type.</param>
    /// <param name="readerMlfb">The reader order number.</param>
    /// <param name="preassembled">Should the preassembled accessories be used?</param>
    /// <returns>A list of order numbers.</returns>
    protected virtual IEnumerable<string> GetAccessories(IGraph model, string nonModuleConnectionType, string readerMlfb, bool preassembled)
    {
        // The preassembled flag selects which accessory context mapping is read; the rest of the
        // method adds articles from the reader's non-module article list.
        var contextKey = preassembled ?
                             Data.Contexts.NonModuleConnectionCablePreassembledAccessory :
                             Data.Contexts.NonModuleConnectionCableUnassembledAccessory;

        var availableAccessories = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, contextKey).ToList();

        var nonModuleArticles = ServiceWrapper.GetNonModuleArticles(readerMlfb, nonModuleConnectionType).ToList();

        // From the reader's non-module articles, only members of the ident accessory group or the
        // communication cable accessory group count as accessories.
        availableAccessories.AddRange(nonModuleArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, IdentAccessoryArticleGroup)
                                                                           || ServiceWrapper.IsMemberOfArticleGroup(mlfb, "CommunicationCableAccessory")));

        // Get the common accessories for each connection cable of this type. They are not taken into account in the context-specific mapping.
        if (preassembled)
        {
            var connectionCables = GetPreassembledCables(model, nonModuleConnectionType, readerMlfb);

            // Distinct removes repeats only among the articles derived from the cables; the list
            // as a whole is not de-duplicated, so an article already added above can appear again.
            availableAccessories.AddRange(connectionCables.SelectMany(cable => ServiceWrapper.GetArticlesForSingleArticle(cable)).Distinct());

            // Preassembled connections can have a preconfigured accessory depending on the non module connection type.
            availableAccessories.AddRange(nonModuleArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, PreconfiguredIdentAccessoryArticleGroup)));
        }

        return availableAccessories;
    }

    /// <summary>
    /// Rs232Rs422 yields an interface converter and Serial yields a terminal box; any other
    /// connection type yields no foreign accessory.
    /// </summary>
    private static IEnumerable<ForeignArticleData> GetForeignAccessories(string nonModuleConnectionType)
    {
        if (nonModuleConnectionType == CommonConstants.CommunicationPage.NonModuleConnection.Rs232Rs422)
        {
            yield return ForeignArticleDatas.InterfaceConverterRs232Rs422;
        }
        else if (nonModuleConnectionType == CommonConstants.CommunicationPage.NonModuleConnection.Serial)
        {
            yield return ForeignArticleDatas.TerminalBoxSwitchingCabinet;
        }
    }

    /// <summary>
    /// Gets the list of foreign article data if unassembled cables are needed.
    /// </summary>
    /// <param name="nonModuleConnectionType">The selected connection type.</param>
    /// <param name="readerMlfb">The reader order number.</param>
    /// <param name="model">The current configurator model.</param>
    /// <returns>A list of foreign article data.</returns>
    protected virtual IEnumerable<ForeignArticleData> GetForeignUnassembledCables(string nonModuleConnectionType, string readerMlfb, IGraph model)
    {
        // The unassembled 24 V cable is offered as a foreign article only when at least one
        // unassembled cable belongs to the reader-switch unassembled cable group.
        if (NeedsReaderSideAssembledCableInfoForUnassembledCables(nonModuleConnectionType, readerMlfb, model))
        {
            yield return ForeignArticleDatas.Unassembled24VCable;
        }
    }

    /// <summary>
    /// Gets the non module connection type.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <returns>The selected connection type.</returns>
    protected virtual string? GetNonModuleConnectionType(IGraph model)
    {
        return CommonStructureHelper.GetNonModuleConnectionTypeWithFallback(model);
    }

    /// <summary>
    /// Gets a list of order numbers of preassembled cables.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <param name="nonModuleConnectionType">The selected connection type.</param>
    /// <param name="readerMlfb">The reader order number.</param>
    /// <returns>A list of order number.</returns>
    protected virtual IEnumerable<string> GetPreassembledCables(IGraph model, string nonModuleConnectionType, string readerMlfb)
    {
        // Preassembled cables are the reader's non-module articles in the cable group that pass
        // IsAssembled for this connection type.
        return ServiceWrapper.GetNonModuleArticles(readerMlfb, nonModuleConnectionType)
                             .Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, CableArticleGroup))
                             .Where(mlfb => IsAssembled(mlfb, nonModuleConnectionType));
    }

    /// <summary>
    /// Gets a list of order numbers of preassembled plugs.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <returns>A list of order numbers.</returns>
    protected virtual IEnumerable<string> GetPreassembledPlugs(IGraph model)
    {
        // Preassembled plugs come only from the context mapping, independent of the reader and
        // connection type.
        var availableMlfbs = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "ConnectionCable.Preassembled.Plug").ToList();

        if (!availableMlfbs.Any())
        {
            return new List<string>();
        }

        return availableMlfbs;
    }

    /// <summary>
    /// Gets a list of order numbers of unassembled cables.
    /// </summary>
    /// <param name="nonModuleConnectionType">The selected connection type.</param>
    /// <param name="readerMlfb">The reader order number.</param>
    /// <param name="model">The current configurator model.</param>
    /// <returns>A list of order numbers.</returns>
    protected virtual IEnumerable<string> GetUnassembledCables(string nonModuleConnectionType, string readerMlfb, IGraph model)
    {
        // Unassembled cables use the same cable-group source as the preassembled ones but are
        // filtered by IsUnassembled, so one article can land in both lists.
        return ServiceWrapper.GetNonModuleArticles(readerMlfb, nonModuleConnectionType)
                             .Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, CableArticleGroup))
                             .Where(s => IsUnassembled(s, nonModuleConnectionType));
    }

    /// <summary>
    /// Unassembled plugs are every plug-group article for the reader and connection type, with no
    /// assembled check.
    /// </summary>
    private IEnumerable<string> GetUnassembledPlugs(string nonModuleConnectionType, string readerMlfb)
    {
        return ServiceWrapper.GetNonModuleArticles(readerMlfb, nonModuleConnectionType)
                             .Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, PlugArticleGroup));
    }

    private bool IsAssembled(string mlfb, string nonModuleConnectionType)
    {
        // For DirectOrSwitch, a reader-switch unassembled cable is never treated as preassembled,
        // whatever its preassembled property says.
        if (nonModuleConnectionType == CommonConstants.CommunicationPage.NonModuleConnection.DirectOrSwitch &&
            ServiceWrapper.IsMemberOfArticleGroup(mlfb, ReaderSwitchUnassembledCableArticleGroup))
        {
            return false;
        }

        return ServiceWrapper.GetBoolPropertyValue(mlfb, PreassembledKey);
    }

    /// <summary>
    /// For example, a cable in the reader-side assembled group whose preassembled property is true
    /// passes both this check and IsAssembled, so it is listed as preassembled and as unassembled.
    /// </summary>
    private bool IsUnassembled(string mlfb, string nonModuleConnectionType)
    {
        if (nonModuleConnectionType == CommonConstants.CommunicationPage.NonModuleConnection.DirectOrSwitch &&
            ServiceWrapper.IsMemberOfArticleGroup(mlfb, ReaderSwitchUnassembledCableArticleGroup))
        {
            return true;
        }

        var isReaderSide = ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ReaderSideAssembledCable");

        var isPreassembled = ServiceWrapper.GetBoolPropertyValue(mlfb, PreassembledKey);

        return isReaderSide || !isPreassembled;
    }

    /// <summary>
    /// Goes through the virtual GetUnassembledCables, so an override of that lookup also changes
    /// whether the foreign 24 V cable is offered.
    /// </summary>
    private bool NeedsReaderSideAssembledCableInfoForUnassembledCables(string nonModuleConnectionType, string readerMlfb, IGraph model)
    {
        var cables = GetUnassembledCables(nonModuleConnectionType, readerMlfb, model);

        return cables.Any(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, ReaderSwitchUnassembledCableArticleGroup));
    }

    private void ShowPreassembledCables(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb)
    {
        // Plugs are updated only for DirectOrSwitch; cables and accessories are updated for every
        // connection type.
        UpdatePreassembledPlugs(model, cableGroup, nonModuleConnectionType);
        UpdatePreassembledCables(model, cableGroup, nonModuleConnectionType, readerMlfb);
        UpdateAccessories(model, cableGroup, nonModuleConnectionType, readerMlfb, true);
    }

    private void ShowUnassembledCables(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb)
    {
        // In the unassembled path, plugs, cables and accessories are updated for every connection
        // type, and accessories are read with the unassembled context key.
        UpdateUnassembledPlugs(model, cableGroup, nonModuleConnectionType, readerMlfb);
        UpdateUnassembledCables(model, cableGroup, nonModuleConnectionType, readerMlfb);
        UpdateAccessories(model, cableGroup, nonModuleConnectionType, readerMlfb, false);
    }

    private void UpdateAccessories(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb,
        bool preassembled)
    {
        // Ordered accessories and foreign accessories go to two separate lists of the same cable
        // group.
        var articleListOption = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup);
        var accessories = GetAccessories(model, nonModuleConnectionType, readerMlfb, preassembled);
        UpdateOrderedArticleList(model, articleListOption, accessories);

        var foreignAccessoriesListOption = CommonStructureHelper.GetForeignCableAccessoryList(model, cableGroup);
        var foreignAccessories = GetForeignAccessories(nonModuleConnectionType);
        UpdateForeignArticleList(model, foreignAccessoriesListOption, foreignAccessories);
    }

    private void UpdatePreassembledCables(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb)
    {
        var preassembledCablesOption = CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup);

        var cables = GetPreassembledCables(model, nonModuleConnectionType, readerMlfb).ToList();
        var extensions = cables.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, ExtensionCableArticleGroup)).ToList();
        var adaptings = cables.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, AdaptingCableArticleGroup)).ToList();
        // Except treats its input as a set, so normal cables are also free of duplicates, while
        // extensions and adaptings keep any repeats.
        var normalCables = cables.Except(extensions).Except(adaptings).ToList();

        var cableContextArticles = GetMlfbsFromContext(model, Data.Contexts.NonModuleConnectionCablePreassembledCable);

        // The split into three lists happens only when extension cables exist alongside normal or
        // adapting cables. For example, {extension E1, normal N1} fills all three lists, while
        // {extension E1, extension E2} puts both in the main list and hides the other two.
        if (extensions.Any() && (normalCables.Any() || adaptings.Any()))
        {
            UpdateArticleList(preassembledCablesOption, normalCables.Concat(cableContextArticles));
            UpdateArticleList(CommonStructureHelper.GetExtensionCablesOption(model, cableGroup), extensions);
            UpdateArticleList(CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup), adaptings);
            return;
        }

        // Without that mix, every cable goes into the main preassembled list together with the
        // context-mapped cables, and the extension and adapting lists are hidden.
        UpdateArticleList(preassembledCablesOption, cables.Concat(cableContextArticles));

        CommonStructureHelper.GetExtensionCablesOption(model, cableGroup).Visible = false;
        CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup).Visible = false;
    }

    private void UpdatePreassembledPlugs(IGraph model, UserSelectionConfiguratorComposition cableGroup, string nonModuleConnectionType)
    {
        // Plug selection for preassembled cables exists only for the DirectOrSwitch connection
        // type; for other types the plugs list is left as hidden by Execute.
        if (nonModuleConnectionType != CommonConstants.CommunicationPage.NonModuleConnection.DirectOrSwitch)
        {
            return;
        }
        var preassembledPlugsOption = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);

        var plugs = GetPreassembledPlugs(model).ToList();

        UpdateOrderedArticleList(model, preassembledPlugsOption, plugs);
    }

    private void UpdateUnassembledCables(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb)
    {
        var unassembledCablesOption = CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup);

        var cables = GetUnassembledCables(nonModuleConnectionType, readerMlfb, model);

        UpdateArticleList(unassembledCablesOption, cables);

        // Besides the ordered unassembled cables, a foreign-article list may receive the 24 V
        // cable chosen by GetForeignUnassembledCables.
        var foreignArticleDataOption = CommonStructureHelper.GetForeignUnassembledCableList(model, cableGroup);
        var foreignUnassembledCables = GetForeignUnassembledCables(nonModuleConnectionType, readerMlfb, model);
        UpdateForeignArticleList(model, foreignArticleDataOption, foreignUnassembledCables);
    }

    private void UpdateUnassembledPlugs(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string nonModuleConnectionType,
        string readerMlfb)
    {
        // This is the same ordered plugs list the preassembled path fills, here filled from the
        // reader's plug-group articles instead of the context mapping.
        var plugsOption = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);

        var plugs = GetUnassembledPlugs(nonModuleConnectionType, readerMlfb);

        UpdateOrderedArticleList(model, plugsOption, plugs);
    }

    #endregion
}
