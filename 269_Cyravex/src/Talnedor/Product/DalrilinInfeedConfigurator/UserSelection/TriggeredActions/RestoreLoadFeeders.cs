/*
 * Rebuilds the load feeder list in the user-selection graph from those provider feeders that can
 * be used with an infeed system. Execute resizes the graph list to the number of usable feeders
 * and fetches its elements in order. It then fills each element's options from the feeder at the
 * same position. Each setter looks up its option under the element and skips it when the graph
 * lacks it, so a partial model is filled only where options exist.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class RestoreLoadFeeders : TriggeredActionBase
{
    private readonly ILoadFeederProvider _loadFeederProvider;
    private readonly IModelInitializer _modelInitializer;
    /// <summary>
    /// Infeed system the list is shown for; its id decides the assignable and assigned flags, and
    /// it answers the single pole question.
    /// </summary>
    private readonly IInfeedSystem _infeedSystem;

    public RestoreLoadFeeders(ILoadFeederProvider loadFeederProvider, IModelInitializer modelInitializer,
        IInfeedSystem infeedSystem)
    {
        _loadFeederProvider = loadFeederProvider;
        _modelInitializer = modelInitializer;
        _infeedSystem = infeedSystem;
    }

    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            // Same single trigger id as RestoreReserve and RestoreSeparateConsumerTerminalBlock.
            yield return "DalrilinInfeedConfigurator";
        }
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorList loadFeedersList = model.GetLoadFeedersList();
        // With no load feeder list in the graph there is nothing to restore, so the model is left
        // untouched.
        if (loadFeedersList == null)
        {
            return;
        }

        // Filtered and materialised once, so the count passed to the resize and the feeders
        // written by index come from the same snapshot; for example, 5 feeders with 3 usable give
        // a 3-element list.
        var usableLoadFeeders = _loadFeederProvider.GetAllLoadFeeders()
                                                   .Where(lf => lf.IsUsableForInfeedSystem)
                                                   .ToList();
        IList<UserSelectionConfiguratorListElement>
            loadFeederOptions = UpdateListCount(model, loadFeedersList, usableLoadFeeders.Count);
        WriteLoadFeedersIntoList(model, loadFeederOptions, usableLoadFeeders);
    }

    private void WriteLoadFeedersIntoList(IGraph model,
        IList<UserSelectionConfiguratorListElement> listElements,
        IReadOnlyList<ILoadFeeder> loadFeeders)
    {
        // Takes the feeder at the same index as the element, so element i describes the i-th
        // usable feeder. This relies on the list having first been resized to the feeder count.
        for (int i = 0; i < listElements.Count; i++)
        {
            UserSelectionConfiguratorListElement listElement = listElements[i];
            ILoadFeeder loadFeeder = loadFeeders[i];

            SetBusinessObject(model, listElement, loadFeeder.Id);
            SetDisplayName(model, listElement, loadFeeder.DisplayName);
            SetHasLinkModule(model, listElement, loadFeeder.HasLinkModuleAccessory);
            // Assignability is evaluated against this infeed system's id, so the same feeder can
            // show differently for another system.
            SetIsAssignable(model, listElement, loadFeeder.IsAssignableTo(_infeedSystem.Id));
            SetIsAssigned(model, listElement, loadFeeder.AssignedToInfeedSystemId);
            SetIsSinglePole(model, listElement, loadFeeder);
            SetSeparateLayout(model, listElement, loadFeeder);
            SetDerating80Percent(model, listElement, loadFeeder);
            SetHasIntegratedLinkModule(model, listElement, loadFeeder);
            SetSlotCount(model, listElement, loadFeeder);
            SetIsUsableWithContactorBase(model, listElement, loadFeeder);
        }
    }

    private void SetIsUsableWithContactorBase(IGraph model, UserSelectionConfiguratorListElement loadFeederOption,
        ILoadFeeder loadFeeder)
    {
        var loadFeederIsUsableWithContactorOption =
            model.GetLoadFeederUsableWithContactorBaseOption(loadFeederOption);
        // Each setter returns early when its option is missing, so the element's other options are
        // still set independently.
        if (null == loadFeederIsUsableWithContactorOption)
        {
            return;
        }

        loadFeederIsUsableWithContactorOption.Value = loadFeeder.IsUsableWithContactorBase;
    }

    private static void SetSlotCount(IGraph model,
        UserSelectionConfiguratorListElement loadFeederOption, ILoadFeeder loadFeeder)
    {
        var loadFeederSlotCountOption = model.GetLoadFeederSlotCountOption(loadFeederOption);
        if (null == loadFeederSlotCountOption)
        {
            return;
        }

        loadFeederSlotCountOption.Value = loadFeeder.SlotCount;
    }

    private static void SetDerating80Percent(IGraph model,
        UserSelectionConfiguratorListElement loadFeederOption,
        ILoadFeeder loadFeeder)
    {
        var loadFeederDerating80PercentOption = model.GetLoadFeederDerating80PercentOption(loadFeederOption);
        if (null == loadFeederDerating80PercentOption)
        {
            return;
        }

        loadFeederDerating80PercentOption.Value = loadFeeder.RequiresDerating80Percent;
    }

    private static void SetHasIntegratedLinkModule(IGraph model,
        UserSelectionConfiguratorListElement loadFeederOption,
        ILoadFeeder loadFeeder)
    {
        var loadFeederIntegratedLinkModuleOption =
            model.GetLoadFeederHasIntegratedLinkModuleOption(loadFeederOption);
        if (null == loadFeederIntegratedLinkModuleOption)
        {
            return;
        }

        loadFeederIntegratedLinkModuleOption.Value = loadFeeder.HasIntegratedLinkModule;
    }

    private static void SetSeparateLayout(IGraph model,
        UserSelectionConfiguratorListElement loadFeederOption,
        ILoadFeeder loadFeeder)
    {
        var loadFeederSeparateLayoutOption = model.GetLoadFeederSeparateLayoutOption(loadFeederOption);
        if (null == loadFeederSeparateLayoutOption)
        {
            return;
        }

        loadFeederSeparateLayoutOption.Value = loadFeeder.RequiresSeparateLayout;
    }

    private void SetIsSinglePole(IGraph model,
        UserSelectionConfiguratorListElement loadFeederOption, ILoadFeeder loadFeeder)
    {
        var loadFeederSinglePoleOption = model.GetLoadFeederSinglePoleOption(loadFeederOption);
        if (null == loadFeederSinglePoleOption)
        {
            return;
        }

        // Single pole is asked of the infeed system for this feeder rather than read off the
        // feeder, so the result depends on both.
        loadFeederSinglePoleOption.Value = _infeedSystem.HasSinglePoleTerminalBlock(loadFeeder);
    }

    private void SetIsAssigned(IGraph model,
        UserSelectionConfiguratorListElement loadFeeder, string assignedToId)
    {
        var loadFeederAssignedOption = model.GetLoadFeederAssignedOption(loadFeeder);
        if (loadFeederAssignedOption != null)
        {
            // True only when the feeder's assigned id equals this system's id; a feeder assigned
            // to any other system shows as not assigned.
            loadFeederAssignedOption.Value = _infeedSystem.Id.Equals(assignedToId);
        }
    }

    private static void SetIsAssignable(IGraph model, UserSelectionConfiguratorListElement loadFeeder,
        bool isAssignable)
    {
        var loadFeederAssignableOption = model.GetLoadFeederAssignableOption(loadFeeder);
        if (loadFeederAssignableOption != null)
        {
            loadFeederAssignableOption.Value = isAssignable;
        }
    }

    private static void SetHasLinkModule(IGraph model,
        UserSelectionConfiguratorListElement loadFeeder, bool hasLinkModule)
    {
        var loadFeederHasLinkModuleOption = model.GetLoadFeederLinkModuleOption(loadFeeder);
        if (loadFeederHasLinkModuleOption != null)
        {
            loadFeederHasLinkModuleOption.Value = hasLinkModule;
        }
    }

    private static void SetDisplayName(IGraph model, UserSelectionConfiguratorListElement loadFeeder,
        string displayName)
    {
        var loadFeederDisplayNameOption = model.GetLoadFeederDisplayNameOption(loadFeeder);
        if (loadFeederDisplayNameOption != null)
        {
            loadFeederDisplayNameOption.Value = displayName;
        }
    }

    private static void SetBusinessObject(IGraph model, UserSelectionConfiguratorListElement loadFeeder,
        string businessId)
    {
        var loadFeederBusinessObjectOption = model.GetLoadFeederBusinessObjectOption(loadFeeder);
        if (loadFeederBusinessObjectOption != null)
        {
            loadFeederBusinessObjectOption.Value = businessId;
        }
    }

    /// <summary>
    /// Resizes the graph list to count through the shared helper, using the model initializer. It
    /// then returns the list's children in the helper's order so they can be indexed alongside the
    /// feeders.
    /// </summary>
    private IList<UserSelectionConfiguratorListElement>
        UpdateListCount(IGraph model, UserSelectionConfiguratorList list, int count)
    {
        UserSelectionConfiguratorListHelper.UpdateCount(model, list, count, _modelInitializer);
        // ToList fixes the ordering once, because WriteLoadFeedersIntoList reads the elements by
        // index and by Count.
        return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list).ToList();
    }
}
