/*
 * Whenever one of its trigger names changes, each triggered action here goes through every ASI
 * system composition in the model and recomputes whether one dependent option is visible, based on
 * the current power supply type and data coupling type. The abstract base keeps the host that
 * supplies those compositions, and it reports every id as not preferred. No state is kept between
 * runs, so each visibility comes only from the option values present at that moment.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.TriggeredActions;

internal abstract class AsiTriggeredAction : TriggeredActionBase
{
    /// <summary>
    /// The host is fixed at construction, and each Execute asks it for the current system
    /// compositions.
    /// </summary>
    protected AsiTriggeredAction(IAsiConfiguratorHost host)
    {
        Host = host;
    }

    protected IAsiConfiguratorHost Host { get; private set; }

    /// <summary>
    /// No id is ever reported as preferred for any of the derived actions.
    /// </summary>
    protected override bool IsPrefered(string id)
    {
        return false;
    }
}

internal class DataCouplingMlfbsVisibility : AsiTriggeredAction
{
    public DataCouplingMlfbsVisibility(IAsiConfiguratorHost host) : base(host)
    {
    }

    /// <summary>
    /// Both options are listed because the decoupling MLFB visibility is computed from both, so a
    /// change to either must re-run it.
    /// </summary>
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "AsiDataCouplingType";
            yield return "AsiPowerSupplyType";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // changedOptions is not consulted, so every system is recomputed, not just the one whose
        // option changed.
        IEnumerable<UserSelectionConfiguratorComposition> systems = Host.GetAsiSystemCompositions(model);
        foreach(UserSelectionConfiguratorComposition system in systems)
        {
            UserSelectionConfiguratorOptionalString dataCouplingType = AsiStructureHelper.GetAsiDataCouplingTypesOption(model, system);
            UserSelectionConfiguratorOptionalString dataDecouplingMlfb = AsiStructureHelper.GetAsiDecouplingMlfbOption(model, system);
            UserSelectionConfiguratorOptionalString powerSupplyType = AsiStructureHelper.GetPowerSupplyTypeOption(model, system);

            // The decoupling MLFB option is shown only when data coupling is not None and the
            // power supply is not AsiPower. For example, coupling None hides it whatever the power
            // supply is.
            dataDecouplingMlfb.Visible = !dataCouplingType.ValueIsEqualTo("AsiConfigurator.DataCouplingType.None") && !powerSupplyType.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.AsiPower");
        }
    }
}

internal class DataDecouplingTypesVisibility : AsiTriggeredAction
{
    public DataDecouplingTypesVisibility(IAsiConfiguratorHost host) : base(host)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "AsiPowerSupplyType";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // As in the other actions, all systems are recomputed, and changedOptions is ignored.
        IEnumerable<UserSelectionConfiguratorComposition> systems = Host.GetAsiSystemCompositions(model);
        foreach(UserSelectionConfiguratorComposition system in systems)
        {
            UserSelectionConfiguratorOptionalString powerSupplyTypes = AsiStructureHelper.GetPowerSupplyTypeOption(model, system);
            UserSelectionConfiguratorOptionalString dataCouplingOption = AsiStructureHelper.GetAsiDataCouplingTypesOption(model, system);

            // Only Power24V or None makes the data coupling option visible; any other power supply
            // value, such as AsiPower, hides it.
            bool visible = powerSupplyTypes.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.Power24V") || powerSupplyTypes.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.None");
            dataCouplingOption.Visible = visible && !powerSupplyTypes.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.AsiPower");
        }
    }
}

internal class PowerSupplyVisibility : AsiTriggeredAction
{
    public PowerSupplyVisibility(IAsiConfiguratorHost host) : base(host)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "AsiPowerSupplyType";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        IEnumerable<UserSelectionConfiguratorComposition> systems = Host.GetAsiSystemCompositions(model);
        foreach(UserSelectionConfiguratorComposition system in systems)
        {
            UserSelectionConfiguratorOptionalString powerSupplyTypeOption = AsiStructureHelper.GetPowerSupplyTypeOption(model, system);
            UserSelectionConfiguratorOptionalString powerSupplyMlfb = AsiStructureHelper.GetAsiPowerSupplyMlfbOption(model, system);
            // The power supply MLFB is shown for every power supply type except None.
            powerSupplyMlfb.Visible = !powerSupplyTypeOption.ValueIsEqualTo("AsiConfigurator.PowerSupplyType.None");
        }
    }
}
