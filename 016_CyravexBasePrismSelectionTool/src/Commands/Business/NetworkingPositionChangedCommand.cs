/*
 * Writes new networking-view positions onto devices, networks and transmission media, and records
 * which of them actually changed. Each PositionTuple names a component. ExecuteInternal picks the
 * target by the component's runtime type, compares the stored coordinates with the requested ones
 * and writes only the values that are present. Components whose values changed get their last
 * write time updated. The result carries the position-changed transaction context with the rule
 * engine disabled.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class NetworkingPositionChangedCommand : BusinessCommand {
    #region Constants

    private const string PositionChanged = "SGA.Networking.PositionChanged";

    #endregion

    #region Nested Types

    public struct PositionTuple {
        /// <summary>
        /// Holds the stored coordinates and is used only when NetworkComponent is a Device;
        /// networks and media carry their coordinates on the component itself.
        /// </summary>
        public NetworkPlacement DeviceNetworkProperties { get; set; }

        public object NetworkComponent { get; set; }

        public double? X { get; set; }

        public double? Y { get; set; }

        public int? ZIndex { get; set; }
    }

    #endregion

    #region Fields

    private IList<PositionTuple> _postionTuples;

    #endregion

    #region Properties

    protected override string CommandActionContext => PositionChanged;

    public IList<PositionTuple> PositionTuples => _postionTuples ??= new List<PositionTuple>();

    #endregion

    #region Methods

    protected override void ActionAfterTransactionContextAction() {
        // Not in use
    }

    protected override bool CanExecuteInternal(object parameter) {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter) {
        if (!PositionTuples.Any()) throw new CommandException("parameters not set as command property");

        // Only one tuple needs to hold a Device, Network or ITransmissionMedium; tuples with other
        // components are skipped during execution.
        if (!PositionTuples.Select(tuple => tuple.NetworkComponent).Any(IsNetworkingComponent))
            throw new CommandException("transaction has no context");

        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter) {
        var positions = PositionTuples.ToList();

        foreach (var position in positions) {
            bool hasChanged;

            if (position.NetworkComponent is Device) {
                var deviceNetworkProperties = position.DeviceNetworkProperties;
                // Any requested coordinate that does not equal the stored one marks the entry as
                // changed, yet the writes below still skip coordinates that have no value.
                hasChanged = !deviceNetworkProperties.X.Equals(position.X)
                             || !deviceNetworkProperties.Y.Equals(position.Y)
                             || !deviceNetworkProperties.Z.Equals(position.ZIndex);

                if (hasChanged) {
                    if (position.X.HasValue) deviceNetworkProperties.X = position.X.Value;

                    if (position.Y.HasValue) deviceNetworkProperties.Y = position.Y.Value;

                    if (position.ZIndex.HasValue) deviceNetworkProperties.Z = position.ZIndex.Value;
                }
            } else if (position.NetworkComponent is Network networkComponent) {
                // Networks are compared and written on Y and ZIndex only, so a requested X is
                // ignored.
                hasChanged = !networkComponent.NetworkingPositionY.Equals(position.Y)
                             || !networkComponent.NetworkingPositionZ.Equals(position.ZIndex);

                if (hasChanged) {
                    if (position.Y.HasValue) networkComponent.NetworkingPositionY = position.Y.Value;

                    if (position.ZIndex.HasValue) networkComponent.NetworkingPositionZ = position.ZIndex.Value;
                }
            } else if (position.NetworkComponent is ITransmissionMedium transmissionMedium) {
                // Transmission media use only Y.
                hasChanged = !transmissionMedium.NetworkingPositionY.Equals(position.Y);
                if (hasChanged)
                    if (position.Y.HasValue)
                        transmissionMedium.NetworkingPositionY = position.Y.Value;
            } else {
                continue;
            }

            // Components that did not change keep their last write time.
            if (hasChanged)
                BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, position.NetworkComponent as Identifiable);
        }

        var transactionContext = new TransactionContext(PositionChanged);

        // The result lists no facts and sets DisableRuleEngine, unlike the placement and
        // module-move commands, which return the changed devices as facts.
        return new CommandResult
               {
                   TransactionContext = transactionContext,
                   DisableRuleEngine = true
               };
    }

    /// <summary>
    /// Accepts the same three types that ExecuteInternal handles.
    /// </summary>
    private static bool IsNetworkingComponent(object component) {
        return component is Device or Network or ITransmissionMedium;
    }

    #endregion
}
