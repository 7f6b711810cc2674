using Cyravex.Base.Services;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;

/// <summary>
/// Contains code snippets duplicated between
/// <see cref="ViewModels.Details.AccessoriesDetailViewModel"/>
/// and <see cref="PopUp.Concrete.SelectionAccessoriesPopUpViewModel{TPopUpView}" />.
/// </summary>
public static class AccessoriesHelper
{
    /// <summary>
    /// Calculates orderable accessory MLFBs for given accessories in selected slot.
    /// </summary>
    public static void PreMap(AccessoriesSelectionItem accessoriesChoice, IAccessoryTypeService accessoryTypeService, ISolutionGraph solutionGraph)
    {
        ArgumentNullException.ThrowIfNull(accessoryTypeService);
        ArgumentNullException.ThrowIfNull(solutionGraph);

        // A null choice is a no-op, while null services throw above.
        if (accessoriesChoice is null)
        {
            return;
        }

        // Every early return leaves AccessoryMlfbs unchanged from its previous value.
        var selectedSlot = TryGetSelectedSlot();
        if (selectedSlot is null)
        {
            return;
        }

        var device = solutionGraph.GetParent<Device>(selectedSlot);

        if (device is null)
        {
            return;
        }

        // Only the first catalog MLFB is used. An empty list passes null on to the service.
        var orderableMlfbs = accessoryTypeService.CalculateAccessoryMlfbs(device, selectedSlot, accessoriesChoice.CatalogMlfbs.FirstOrDefault());
        accessoriesChoice.AccessoryMlfbs = orderableMlfbs.ToList();
    }

    /// <summary>
    /// Filters accessories by checking which accessories are orderable in selected slot or module.
    /// </summary>
    /// <remarks>
    /// Only sets <see cref="AccessoryTypeItem.Filtered"/>, but doesn't clear old value.
    /// </remarks>
    public static void Filter(AccessoryTypeItem accessoryTypeItem, ISolutionGraph solutionGraph)
    {
        ArgumentNullException.ThrowIfNull(solutionGraph);

        if (accessoryTypeItem is null)
        {
            return;
        }

        // Without a selected slot or parent device, the Filtered flag keeps its old value.
        var selectedSlot = TryGetSelectedSlot();
        if (selectedSlot is null)
        {
            return;
        }

        var device = solutionGraph.GetParent<Device>(selectedSlot);
        if (device is null)
        {
            return;
        }

        accessoryTypeItem.Filter(device, selectedSlot);
    }

    /// <summary>
    /// Restores selection of given accessory type item from graph path link values and sets Graph path value only if
    /// Graph path values for accessories is empty and the accessory was perviously orderable.
    /// </summary>
    public static void Restore(AccessoryTypeItem accessoryTypeItem,
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> accessoriesGraphPathValues,
        AccessoriesSelectionItem accessoryChoice,
        ISolutionGraph solutionGraph)
    {
        ArgumentNullException.ThrowIfNull(solutionGraph);

        // A null sequence is treated as empty, and an existing list is reused so it is not
        // enumerated twice.
        var graphPathValues = accessoriesGraphPathValues as IList<KeyValuePair<string, IScalarTypeDictionary<string, object>>> ??
            accessoriesGraphPathValues?.ToList() ??
            new List<KeyValuePair<string, IScalarTypeDictionary<string, object>>>();

        // Stored graph path values always take precedence over the slot based fallbacks below.
        if (graphPathValues.Any())
        {
            accessoryTypeItem.RestoreSelection(graphPathValues);
            return;
        }

        var selectedSlot = TryGetSelectedSlot();
        if (selectedSlot is null)
        {
            return;
        }

        // For a slot with no module, the MLFBs stored in the choice are used instead of the slot's
        // articles.
        if (accessoryChoice is not null && !selectedSlot.HasModule(solutionGraph))
        {
            accessoryTypeItem.RestoreSelection(accessoryChoice.AccessoryMlfbs);
            return;
        }

        var accessories = selectedSlot.GetArticlesAll(solutionGraph, SlotExtensions.IgnoreAutoRuleArticlesFilter).ToList();
        if (!accessories.Any())
        {
            return;
        }

        // The selection is restored only if this item's MLFB is among the slot's articles.
        var selectedAccessoryIsOrderable = accessories.Any(article => article.Mlfb == accessoryTypeItem.Mlfb);
        if (!selectedAccessoryIsOrderable)
        {
            return;
        }

        // Only Accessory articles feed the restore, even though any article can satisfy the check
        // above.
        var orderableMlfbs = accessories
            .OfType<Accessory>()
            .Select(accessory => accessory.Mlfb);
        accessoryTypeItem.RestoreSelection(orderableMlfbs);
    }

    /// <summary>
    /// Returns null when no state machine service is registered or no slot is selected.
    /// </summary>
    private static Slot TryGetSelectedSlot() =>
        ServiceLocator.Current.TryGetInstance<IStateMachineClientBusiness>()?.GetSelectedSlot();
}
