/*
 * Fills one cable group of the configuration model with accessory, plug and cable articles that
 * fit the selected communication module and, when there is one, the selected RFID or code reader.
 * Execute decides whether the group is worked on at all. UpdateCableGroup then hides all of the
 * group's lists and sets the group's visibility from whether any of the four article queries finds
 * something. It then follows the preassembled flag into one of two branches: cables and
 * accessories, or plugs, cables and accessories. Subclasses pick the cable group, the three
 * article-group names and the exclusion rule, and may widen the four virtual queries. Preassembled
 * cables are sorted by length before they are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using UserSelectionConfiguratorComposition = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorComposition;
using UserSelectionConfiguratorOptionalString = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalString;
using UserSelectionConfiguratorOptionalBool = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalBool;
using UserSelectionConfiguratorList = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorList;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using UserSelectionConfiguratorBusinessObject = Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorBusinessObject;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

/// <summary>
/// Constructor arguments go straight to UpdateCableGroupBase, which supplies ServiceWrapper,
/// CurrentDevice and the list helpers called here (HideAllListsOfCableGroup,
/// UpdateOrderedArticleList, UpdateArticleList, UpdateNoCablesInformation).
/// </summary>
internal abstract class CommunicationModuleCablesBase(
    ServiceWrapper serviceWrapper,
    IModelInitializer modelInitializer,
    ISolutionGraph solutionGraph,
    Device currentDevice)
    : UpdateCableGroupBase(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
{
    /// <summary>
    /// Article-group name that GetAccessories uses to pick accessories out of the articles related
    /// to the module, or to the reader and module pair.
    /// </summary>
    protected abstract string AccessoryArticleGroup { get; }

    protected abstract string PlugArticleGroup { get; }

    /// <summary>
    /// One group name serves both cable queries; the Preassambled property then splits it into
    /// preassembled and unassembled cables.
    /// </summary>
    protected abstract string CableArticleGroup { get; }

    /// <summary>
    /// Return true to drop an MLFB; it is applied only to the preassembled cable list, not to
    /// unassembled cables, plugs or accessories.
    /// </summary>
    protected abstract bool IsNotAllowed(string mlfb, string communicationModuleMlfb);

    /// <summary>
    /// Supplies the composition node that Execute shows, hides and fills.
    /// </summary>
    protected abstract UserSelectionConfiguratorComposition GetCableGroup(IGraph model);

    /// <summary>
    /// Option names this action is registered for: reader and code reader, communication module,
    /// connection block, the three cable groups and the preassembled flag.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ReaderMlfb";
            yield return "CodeReaderMlfb";
            yield return "CommunicationModuleMlfb";
            yield return "ConnectionBlockMlfb";
            yield return "HybridCableGroup";
            yield return "SensorCableGroup";
            yield return "ProfibusCableGroup";
            yield return "UsePreassembledCable";
        }
    }

    /// <summary>
    /// The RFID reader value wins and the code reader value is only the fallback, so null means
    /// neither node exists or neither has a value.
    /// </summary>
    private static string? FindReaderMlfb(IGraph model)
    {
        // The cast to the generic graph interface is what exposes Nodes; the first node with the
        // matching TreeId is taken.
        var readerMlfb = ((IGraph<IGraph, INode, IEdge>)model).Nodes.OfType<UserSelectionConfiguratorOptionalString>()
            .FirstOrDefault(n => n.TreeId == "RfidConfigurator.TransponderAndReaderPage.ReaderMlfb")?.Value;
        var codeReaderMlfb = ((IGraph<IGraph, INode, IEdge>)model).Nodes.OfType<UserSelectionConfiguratorOptionalString>()
            .FirstOrDefault(n => n.TreeId == "CodeReaderConfigurator.CameraAndLensPage.CodeReaderMlfb")?.Value;

        readerMlfb ??= codeReaderMlfb;

        return readerMlfb;
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var cableGroup = GetCableGroup(model);
        var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
        var connectionBlockMlfbOption = CommonStructureHelper.GetConnectionBlockMlfbOption(model);
        var frontConnectorMlfbOption = CommonStructureHelper.GetFrontConnectorMlfbOption(model);

        // Only a visible module option that has a value leads to filling; the reader may still be
        // null at this point.
        if (communicationModuleMlfbOption.Visible && communicationModuleMlfbOption.HasValue)
        {
            var readerMlfb = FindReaderMlfb(model);

            // A visible connection block or front connector option hides the cable group instead
            // of filling it.
            if (!connectionBlockMlfbOption.Visible && !frontConnectorMlfbOption.Visible)
            {
                UpdateCableGroup(model, cableGroup, readerMlfb, communicationModuleMlfbOption.Value);
            }
            else
            {
                cableGroup.Visible = false;
            }
        }
        else if (ShouldHide())
        {
            // Reached only when no module is selected or its option is hidden; the base ShouldHide
            // returns false, so the group keeps its current visibility unless a subclass decides
            // otherwise.
            cableGroup.Visible = false;
        }

        // Runs on every path, including after the group was just hidden or left untouched.
        UpdateNoCablesInformation(model, cableGroup);
    }

    private void UpdateCableGroup(
        IGraph model,
        UserSelectionConfiguratorComposition cableGroup,
        string? readerMlfb,
        string communicationModuleMlfb)
    {
        // Lists are hidden first, so the early returns below leave no stale list showing; the
        // early return on a missing reader does not change the group's own visibility.
        HideAllListsOfCableGroup(model, cableGroup);

        // Without a reader, work continues only for the IdentCommunication device type, where the
        // queries then use the module alone.
        if (readerMlfb == null && CurrentDevice.DeviceTypeId != "IdentCommunication")
        {
            return;
        }

        var usePreassembledCablesOption = CommonStructureHelper.GetUsePreassembledCableOption(model, cableGroup);
        // Group visibility depends only on whether any query has a result, whatever the
        // preassembled flag says.
        cableGroup.Visible = HasSelection(model, readerMlfb, communicationModuleMlfb);

        // With the flag unset, the group can be visible while all its lists stay hidden.
        if (!usePreassembledCablesOption.HasValue)
        {
            return;
        }

        if (usePreassembledCablesOption.Value)
        {
            ShowPreassembledCables(model, cableGroup, communicationModuleMlfb);
        }
        else
        {
            ShowUnassembledCables(model, cableGroup, communicationModuleMlfb);
        }
    }

    protected virtual bool ShouldHide()
    {
        return false;
    }

    /// <summary>
    /// With no reader, takes what GetArticlesForOneArticleAndAnyOther returns for the module and
    /// keeps members of AccessoryArticleGroup; with a reader, asks for accessories of that group
    /// for the reader and module pair.
    /// </summary>
    protected virtual IEnumerable<string> GetAccessories(IGraph model, string? readerMlfb, string communicationModuleMlfb)
    {
        if (readerMlfb == null)
        {
            return ServiceWrapper.GetArticlesForOneArticleAndAnyOther(communicationModuleMlfb)
                .Where(a => ServiceWrapper.IsMemberOfArticleGroup(a, AccessoryArticleGroup));
        }

        return ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationModuleMlfb,
            AccessoryArticleGroup);
    }

    /// <summary>
    /// Same two-way lookup as GetAccessories, filtered by PlugArticleGroup.
    /// </summary>
    protected virtual IEnumerable<string> GetPlugs(IGraph model, string? readerMlfb, string communicationModuleMlfb)
    {
        if (readerMlfb == null)
        {
            return ServiceWrapper.GetArticlesForOneArticleAndAnyOther(communicationModuleMlfb)
                .Where(a => ServiceWrapper.IsMemberOfArticleGroup(a, PlugArticleGroup));
        }

        return ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationModuleMlfb,
            PlugArticleGroup);
    }

    protected virtual IEnumerable<string> GetPreassembledCables(
        IGraph model,
        string? readerMlfb,
        string communicationModuleMlfb)
    {
        // Same lookup with CableArticleGroup, then keeps only articles whose Preassambled property
        // is true and drops those IsNotAllowed rejects; the query is lazy and runs again each time
        // it is enumerated.
        var preassembledCables = (readerMlfb == null
                ? ServiceWrapper.GetArticlesForOneArticleAndAnyOther(communicationModuleMlfb)
                    .Where(a => ServiceWrapper.IsMemberOfArticleGroup(a, CableArticleGroup))
                : ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationModuleMlfb,
                    CableArticleGroup))
            .Where(a => ServiceWrapper.GetBoolPropertyValue(a, "Preassambled"))
            .Where(mlfb => !IsNotAllowed(mlfb, communicationModuleMlfb));

        return preassembledCables;
    }

    protected virtual IEnumerable<string> GetUnassembledCables(
        IGraph model,
        string? readerMlfb,
        string communicationModuleMlfb)
    {
        // Mirror of the preassembled query, keeping articles whose Preassambled property is false,
        // with no IsNotAllowed filter.
        if (readerMlfb == null)
        {
            return ServiceWrapper.GetArticlesForOneArticleAndAnyOther(communicationModuleMlfb)
                .Where(a => ServiceWrapper.IsMemberOfArticleGroup(a, CableArticleGroup))
                .Where(a => !ServiceWrapper.GetBoolPropertyValue(a, "Preassambled"));
        }

        return ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationModuleMlfb,
                CableArticleGroup)
            .Where(a => !ServiceWrapper.GetBoolPropertyValue(a, "Preassambled"));
    }

    private bool HasSelection(IGraph model, string? readerMlfb, string communicationModuleMlfb)
    {
        // The || chain stops at the first query that finds something, and Any stops at its first
        // element, so the later queries are then not run.
        return GetAccessories(model, readerMlfb, communicationModuleMlfb).Any()
               || GetPlugs(model, readerMlfb, communicationModuleMlfb).Any()
               || GetPreassembledCables(model, readerMlfb, communicationModuleMlfb).Any()
               || GetUnassembledCables(model, readerMlfb, communicationModuleMlfb).Any();
    }

    private void ShowPreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        // The preassembled branch fills only the cable option and the accessories; the plug list
        // stays hidden from UpdateCableGroup.
        UpdatePreassembledCables(model, cableGroup, communicationModuleMlfb);
        UpdateAccessories(model, cableGroup, communicationModuleMlfb);
    }

    private void ShowUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        UpdatePlugs(model, cableGroup, communicationModuleMlfb);
        UpdateUnassembledCables(model, cableGroup, communicationModuleMlfb);
        UpdateAccessories(model, cableGroup, communicationModuleMlfb);
    }

    private IEnumerable<string> SortCables(IEnumerable<string> mlfbs)
    {
        // The list is materialized once so that the dictionary and the sort see the same items.
        var mlfbList = mlfbs.ToList();
        // The Length property is read once per MLFB for the comparer; ToDictionary throws
        // ArgumentException if an MLFB occurs twice.
        var lengthComparer =
            new CableLengthComparer(mlfbList.ToDictionary(m => m, m => ServiceWrapper.ProductService.GetArticlePropertyValue(m, "Length")));
        // OrderBy is a stable sort, so items the comparer ranks equal keep their input order.
        return mlfbList.OrderBy(m => m, lengthComparer);
    }

    /// <summary>
    /// Orders cables by length only within the same 10-character MLFB prefix. Example: two MLFBs
    /// that share their first 10 characters, with lengths 2 m and 5 m, sort the 2 m cable first.
    /// Different prefixes, or a missing or null length on either side, fall back to ordinal string
    /// order.
    /// </summary>
    private sealed class CableLengthComparer : IComparer<string?>
    {
        private readonly Dictionary<string, Shared.Units.ValueWithUnit> _lengths;

        public CableLengthComparer(Dictionary<string, Shared.Units.ValueWithUnit> lengths)
        {
            _lengths = lengths;
        }

        public int Compare(string? x, string? y)
        {
            // A null x sorts first, and it is checked before y.
            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Length comparison needs a shared prefix and a non-null length on both sides.
            if (!HaveSameCableGroup(x, y)
                || !TryGetLength(x, out Shared.Units.ValueWithUnit xLength)
                || !TryGetLength(y, out Shared.Units.ValueWithUnit yLength))
            {
                return string.Compare(x, y, StringComparison.Ordinal);
            }

            return xLength.CompareTo(yLength);
        }

        private bool TryGetLength(string x, out Shared.Units.ValueWithUnit xLength)
        {
            return _lengths.TryGetValue(x, out xLength) && !xLength.IsNull;
        }

        private static bool HaveSameCableGroup(string x, string y)
        {
            // Slicing needs at least 10 characters in both MLFBs; a shorter one throws
            // ArgumentOutOfRangeException.
            return x[..10] == y[..10];
        }
    }

    private void UpdateAccessories(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        // Each Update method looks the reader up again from the model through FindReaderMlfb
        // instead of taking it as an argument.
        var readerMlfb = FindReaderMlfb(model);
        UserSelectionConfiguratorList accessoryList = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup);
        IEnumerable<string> accessories = GetAccessories(model, readerMlfb, communicationModuleMlfb);
        UpdateOrderedArticleList(model, accessoryList, accessories);
    }

    private void UpdatePlugs(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        var readerMlfb = FindReaderMlfb(model);
        UserSelectionConfiguratorList plugList = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);
        IEnumerable<string> plugs = GetPlugs(model, readerMlfb, communicationModuleMlfb);
        UpdateOrderedArticleList(model, plugList, plugs);
    }

    private void UpdatePreassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        var readerMlfb = FindReaderMlfb(model);
        UserSelectionConfiguratorOptionalString preassembledCablesOption =
            CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup);
        IEnumerable<string> preassembledCables = GetPreassembledCables(model, readerMlfb, communicationModuleMlfb);
        IEnumerable<string> sortedPreassembledCables = SortCables(preassembledCables);
        // Only preassembled cables are sorted; accessories and plugs go to ordered lists through
        // UpdateOrderedArticleList instead.
        UpdateArticleList(preassembledCablesOption, sortedPreassembledCables);
    }

    private void UpdateUnassembledCables(IGraph model, UserSelectionConfiguratorComposition cableGroup,
        string communicationModuleMlfb)
    {
        var readerMlfb = FindReaderMlfb(model);
        UserSelectionConfiguratorOptionalString unassembledCablesOption =
            CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup);
        IEnumerable<string> unassembledCables = GetUnassembledCables(model, readerMlfb, communicationModuleMlfb);
        // Unassembled cables are written in query order, unsorted.
        UpdateArticleList(unassembledCablesOption, unassembledCables);
    }
}
