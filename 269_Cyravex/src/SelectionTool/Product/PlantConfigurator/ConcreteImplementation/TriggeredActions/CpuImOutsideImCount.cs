/*
 * Resizes the outside IM list: it holds one entry when all outside IMs are equal, and one entry
 * per outside unit otherwise. GetNewImCount derives the target, and AdjustCountTo passes it to
 * UserSelectionConfiguratorListHelper.UpdateCount together with the injected initializer.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImOutsideImCount : TriggeredAction
{
    /// <summary>
    /// Model initializer handed to UpdateCount whenever the list count changes.
    /// </summary>
    private readonly IModelInitializer _factory;

    public CpuImOutsideImCount(ServiceWrapper serviceWrapper, IModelInitializer factory) : base(serviceWrapper)
    {
        _factory = factory;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Units";
            yield return "EqualOutsideIms";
            yield return "PeripheryOutside";
        }
    }

    private void AdjustCountTo(IGraph model, int newImCount)
    {
        var outsideImsList = StructureHelper.GetOutsideImsList(model);
        UserSelectionConfiguratorListHelper.UpdateCount(model, outsideImsList, newImCount, _factory);
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var newImCount = GetNewImCount(model);
        AdjustCountTo(model, newImCount);
    }

    /// <summary>
    /// Three outside units give 1 when IMs are equal and 3 when they are not. With no units and
    /// unequal IMs, the target is 0.
    /// </summary>
    private static int GetNewImCount(IGraph model)
    {
        var isAllImEqual = StructureHelper.AreAllOutsideImsEqual(model);
        var unitCount = StructureHelper.GetOutsideUnitsList(model).Count;
        var newImCount = isAllImEqual ? 1 : unitCount;
        return newImCount;
    }
}
