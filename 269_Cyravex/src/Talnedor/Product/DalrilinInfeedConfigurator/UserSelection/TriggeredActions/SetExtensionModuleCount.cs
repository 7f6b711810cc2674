/*
 * Derives how many extension modules are needed for the slots that don't fit on the main module.
 * It is triggered by changes to assignment, slot count or reserve, and writes the extension module
 * count option.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class SetExtensionModuleCount : TriggeredActionBase
{
    private readonly IInfeedSystem _infeedSystem;

    public SetExtensionModuleCount(IInfeedSystem infeedSystem)
    {
        _infeedSystem = infeedSystem;
    }

    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "LoadFeeder.IsAssigned";
            yield return "LoadFeeder.SlotCount";
            yield return "InfeedSystem.Reserve";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalInt extensionModulesOption = model.GetExtensionModuleCountOption();
        if (null == extensionModulesOption)
        {
            return;
        }

        int totalRequiredSlots = model.TotalRequiredSlots();
        int mainModuleSlots = _infeedSystem.MainModuleSlotCount;
        // Clamped at zero, so a main module with spare capacity needs no extension modules instead
        // of a negative count.
        int unpluggedSlots = Math.Max(totalRequiredSlots - mainModuleSlots, 0);
        int extensionModuleSlots = _infeedSystem.PreferredExtensionModuleSlotCount;

        // Rounds up so a partly filled module still counts; for example, 20 required slots, 8 on
        // the main module and 5 per extension module leave 12, and ceil(2.4) gives 3.
        int extensionModuleCount = Convert.ToInt32(Math.Ceiling((double)unpluggedSlots / extensionModuleSlots));
        extensionModulesOption.Value = extensionModuleCount;
    }
}
