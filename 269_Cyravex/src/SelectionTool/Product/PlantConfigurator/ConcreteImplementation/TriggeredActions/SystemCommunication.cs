/*
 * Rebuilds the allowed values of the communication option from the control option: Profinet
 * always, plus Profibus unless the control is the S71500SoftwareController value. The list is then
 * handed to SetAvailableValuesAndSelectValue.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class SystemCommunication : TriggeredAction
{
    public SystemCommunication(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Control";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var controlOption = model.GetControlOption();
        var communicationOption = model.GetCommunicationOption();

        var availableValues = new List<string>{"PlantConfigurator.System.Profinet"};

        // A plain string comparison. A null control value also differs from the controller value,
        // so Profibus is offered then too.
        if (controlOption.Value != "PlantConfigurator.System.S71500SoftwareController")
        {
            availableValues.Add("PlantConfigurator.System.Profibus");
        }

        SetAvailableValuesAndSelectValue(communicationOption, availableValues);
    }
}
