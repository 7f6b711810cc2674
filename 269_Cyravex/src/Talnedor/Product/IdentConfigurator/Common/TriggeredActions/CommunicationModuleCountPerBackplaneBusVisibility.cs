/*
 * Shows or hides the "modules per backplane bus" option from the selected communication module and
 * communication type. With no module selected the option is hidden. Otherwise the module's
 * preferable device type is looked up, and visibility follows the IO-Link check or the
 * backplane-bus check, depending on which communication type the model reports as selected.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using Device = Cyravex.Business.SelectionTool.Model.Device;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

internal class CommunicationModuleCountPerBackplaneBusVisibility(
    ServiceWrapper serviceWrapper,
    IModelInitializer modelInitializer,
    ISolutionGraph solutionGraph,
    Device currentDevice)
    : CommonSystemTriggeredAction(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
{
    public override IEnumerable<string> Triggers
    {
        get { yield return "CommunicationModuleMlfb"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var communicationModuleCountPerBackplaneBusOption =
            Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(
                model);
        var communicationModuleMlfbOption =
            Talnedor.Product.IdentConfigurator.Helper.CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

        if (!communicationModuleMlfbOption.HasValue)
        {
            communicationModuleCountPerBackplaneBusOption.Visible = false;
            return;
        }

        var moduleMlfb = communicationModuleMlfbOption.Value;
        var deviceTypeId =
            Talnedor.Product.IdentConfigurator.Helper.CommunicationModuleDeviceTypeHelper.GetPreferableDeviceType(moduleMlfb,
                ServiceWrapper.ProductService);

        // A null or empty device type leaves the visibility as it was.
        if (string.IsNullOrEmpty(deviceTypeId))
        {
            return;
        }

        // The two type checks are independent. If both report selected, the backplane-bus result
        // written later is the one that remains; if neither does, visibility is unchanged.
        if (Talnedor.Product.IdentConfigurator.Helper.CommunicationTypeHelper.IsIoLinkCommunicationTypeSelected(model))
        {
            var isIoLinkCommunicationModule =
                Talnedor.Product.IdentConfigurator.Helper.CommunicationModuleDeviceTypeHelper.IsIoLinkDeviceType(
                    deviceTypeId);
            communicationModuleCountPerBackplaneBusOption.Visible = isIoLinkCommunicationModule;
        }

        if (Talnedor.Product.IdentConfigurator.Helper.CommunicationTypeHelper.IsCommunicationModuleTypeSelected(model))
        {
            // This check uses the module MLFB itself, not the device type found above.
            var isBackplaneBusCommunicationModule = Talnedor.Product.IdentConfigurator.Helper.CommunicationModuleDeviceTypeHelper.IsBackplaneBusCommunicationModule(moduleMlfb);
            communicationModuleCountPerBackplaneBusOption.Visible = isBackplaneBusCommunicationModule;
        }
    }
}
