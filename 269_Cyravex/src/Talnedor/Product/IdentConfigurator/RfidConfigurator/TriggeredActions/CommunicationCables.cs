using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

/// <summary>
/// Rules to set the visibility and available values for the communication cables.
/// Also sets the selected value to the first element.
/// </summary>
internal class CommunicationCables : CommunicationCablesBase
{

    public CommunicationCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
    {
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalString     readerMlfbOption  = RfidStructureHelper.GetReaderMlfbOption(model);
        UserSelectionConfiguratorOptionalString     connectionOption  = CommonStructureHelper.GetConnectionTypeOption(model);

        //No special rules required if the reader is neither RF600 nor RF300 or a non IO-Link connection type is selected
        if (!IsRf600(readerMlfbOption) && !IsRf300(readerMlfbOption) || IsNonIoLinkConnectionType(connectionOption))
        {
            // && binds before ||, so a non IO-Link connection takes the base rules for any reader,
            // RF600 and RF300 included.
            base.Execute(model, changedOptions);
            return;
        }

        // RF600 or RF300 with an IO-Link connection: the cable group is rebuilt from the reader
        // and from whether a non-module connection is both visible and selected.
        var hasNonModuleConnection = CommonStructureHelper.GetNonModuleConnectionOption(model).IsVisibleAndHasValue();
        UserSelectionConfiguratorComposition cableGroup = GetCableGroup(model);
        UpdateCableGroup(model, cableGroup, readerMlfbOption.Value, hasNonModuleConnection);
    }
}
