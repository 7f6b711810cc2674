/*
 * Copies two accessory choices from the user-selection graph onto the infeed system: whether a
 * separate consumer terminal block is wanted and how many broad extension connectors to add.
 * ApplyAccessorySelection runs both steps against the graph and system passed to the constructor.
 * Each step reads one option and writes one value.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.Commands;

internal class AccessorySelectionExecutor
{
    private readonly IGraph _userSelectionModel;
    private readonly IInfeedSystem _infeedSystem;

    public AccessorySelectionExecutor(IGraph userSelectionModel, IInfeedSystem infeedSystem)
    {
        _userSelectionModel = userSelectionModel;
        _infeedSystem = infeedSystem;
    }

    public void ApplyAccessorySelection()
    {
        ApplySeparateConsumerTerminalBlock();
        ApplyBroadExtensionConnectors();
    }

    private void ApplySeparateConsumerTerminalBlock()
    {
        UserSelectionConfiguratorOptionalBool
            selectedOption = _userSelectionModel.GetSeparateConsumersSelectedOption();
        // A missing option counts as not selected, so the terminal block flag is cleared rather
        // than left as it was.
        bool separateConsumersSelected = selectedOption != null && selectedOption.Value;
        _infeedSystem.HasSeparateConsumerTerminalBlock = separateConsumersSelected;
    }

    private void ApplyBroadExtensionConnectors()
    {
        UserSelectionConfiguratorOptionalInt
            extensionConnector = _userSelectionModel.GetExtensionConnectorBroadOption();
        // An absent option, or one without a value, yields 0 connectors.
        int numberExtensionConnectorBroad =
            extensionConnector != null && extensionConnector.HasValue ? extensionConnector.Value : 0;
        _infeedSystem.SetExtensionConnectorsBroad(numberExtensionConnectorBroad);
    }
}
