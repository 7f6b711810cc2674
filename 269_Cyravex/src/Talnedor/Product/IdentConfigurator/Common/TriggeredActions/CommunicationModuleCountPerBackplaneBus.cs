/*
 * Keeps the "modules per backplane bus" option within a limit: the smaller of the chosen module
 * count and the maximum that GetCommunicationModuleInDeviceCount returns for the selected module.
 * Execute reads the module and count options and stops if either has no value. Otherwise it works
 * out that limit, lowers the current value if it is above it and sets the option's MaxValue to the
 * limit.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

internal class CommunicationModuleCountPerBackplaneBus(
    ServiceWrapper serviceWrapper,
    IModelInitializer modelInitializer,
    ISolutionGraph solutionGraph,
    Device currentDevice)
    : CommonSystemTriggeredAction(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
{
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "CommunicationModuleMlfb";
            yield return "CommunicationModuleCount";
        }
    }

    private static void AdjustCommunicationModuleCountPerBackplaneBus(
        UserSelectionConfiguratorOptionalInt communicationModuleCountPerBackplaneBusOption,
        int moduleCount)
    {
        // An unset option keeps no value, but Execute still sets its MaxValue afterwards.
        if (!communicationModuleCountPerBackplaneBusOption.HasValue)
            return;

        var communicationModuleCountPerBackplaneBus = communicationModuleCountPerBackplaneBusOption.Value;
        // The whole condition reduces to value > limit. Example: a value of 4 with a limit of 3
        // becomes 3, while a value of 2 stays 2.
        if (((communicationModuleCountPerBackplaneBus != moduleCount)
                && (communicationModuleCountPerBackplaneBus > moduleCount))
            || (communicationModuleCountPerBackplaneBusOption.Value > moduleCount))
        {
            communicationModuleCountPerBackplaneBusOption.Value = moduleCount;
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var communicationModuleCountPerBackplaneBusOption =
            Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(
                model);
        var communicationModuleMlfbOption =
            Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

        // With no module, or with no count below, neither the value nor MaxValue is touched.
        if (!communicationModuleMlfbOption.HasValue)
        {
            return;
        }

        var communicationModuleCountOption =
            Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper.GetCommunicationModuleCountOption(model);
        if (!communicationModuleCountOption.HasValue)
        {
            return;
        }

        var moduleCount = communicationModuleCountOption.Value;
        var maxCommunicationModuleCountPerBackplaneBus = Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper
            .GetCommunicationModuleInDeviceCount(communicationModuleMlfbOption);

        // Example: 3 modules with a maximum of 4 give a limit of 3, and 6 modules with a maximum
        // of 4 give 4. Equal counts take the second path, which gives the same result.
        if (moduleCount < maxCommunicationModuleCountPerBackplaneBus)
        {
            AdjustCommunicationModuleCountPerBackplaneBus(communicationModuleCountPerBackplaneBusOption, moduleCount);
            SetMaxCommunicationModuleCountPerBackplanBus(communicationModuleCountPerBackplaneBusOption, moduleCount);
            return;
        }

        AdjustCommunicationModuleCountPerBackplaneBus(communicationModuleCountPerBackplaneBusOption,
            maxCommunicationModuleCountPerBackplaneBus);
        SetMaxCommunicationModuleCountPerBackplanBus(communicationModuleCountPerBackplaneBusOption,
            maxCommunicationModuleCountPerBackplaneBus);
    }

    private static void SetMaxCommunicationModuleCountPerBackplanBus(
        UserSelectionConfiguratorOptionalInt communicationModuleCountPerBackplaneBusOption,
        int moduleCount)
    {
        // Written on every call that reaches here, even when the option has no value.
        communicationModuleCountPerBackplaneBusOption.MaxValue = moduleCount;
    }
}
