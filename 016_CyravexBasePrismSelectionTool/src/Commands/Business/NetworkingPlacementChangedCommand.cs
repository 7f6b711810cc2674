/*
 * Applies new placement data to networking devices through an action supplied by the caller, and
 * reports every touched device as a fact. The caller fills PlacementTuples and sets
 * SetPlacementInformation before executing. ExecuteInternal hands each tuple to that action,
 * refreshes the device's last write time and returns the devices under the placement-changed
 * transaction context.
 */
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class NetworkingPlacementChangedCommand : BusinessCommand {
    #region Constants

    private const string PlacementChanged = "SGA.Networking.PlacementChanged";

    #endregion

    #region Nested Types

    public struct PlacementTuple {
        public Device Device { get; set; }

        public double? X { get; set; }

        public double? Y { get; set; }

        public int? ZIndex { get; set; }
    }

    #endregion

    #region Fields

    private IList<PlacementTuple> _placementTuples;

    #endregion

    #region Properties

    protected override string CommandActionContext => PlacementChanged;

    /// <summary>
    /// Created on first access, so callers can add tuples without setting up the list.
    /// </summary>
    public IList<PlacementTuple> PlacementTuples => _placementTuples ??= new List<PlacementTuple>();

    /// <summary>
    /// Does the actual write of X, Y and ZIndex, since the command itself never changes the
    /// device's placement; it must be set whenever tuples exist.
    /// </summary>
    public Action<PlacementTuple> SetPlacementInformation { get; set; }

    #endregion

    #region Methods

    protected override void ActionAfterTransactionContextAction() {
        // Not in use
    }

    protected override bool CanExecuteInternal(object parameter) {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter) {
        if (!PlacementTuples.Any()) throw new CommandException("parameters not set as command property");

        if (PlacementTuples.Count == 0) throw new CommandException("transaction has no context");

        return true;
    }

    protected override CommandResult ExecuteInternal(object parameter) {
        var changedDevices = new List<Device>();

        foreach (var placementTuple in PlacementTuples) {
            SetPlacementInformation.Invoke(placementTuple);
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, placementTuple.Device);
            // A device listed in several tuples is added once for each tuple.
            changedDevices.Add(placementTuple.Device);
        }

        var transactionContext = new TransactionContext(PlacementChanged);

        return new CommandResult
               {
                   TransactionContext = transactionContext,
                   Facts = changedDevices
               };
    }

    #endregion
}
