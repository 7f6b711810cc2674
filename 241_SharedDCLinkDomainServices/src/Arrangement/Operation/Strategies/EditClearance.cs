/*
 * Passes an edited clearance through to the result for the selected clearance. CanExecute only
 * needs a selected item of type clearance and does not check for chassis or combi arrangements.
 * Execute returns the current selection with the input's clearance, throwing
 * InvalidOperationException when the input carries none; order data stays empty.
 */
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement.Operation.Strategies;

/// <summary>
/// Defines an operation command for editing a clearance within a DCLink.
/// </summary>
public sealed class EditClearance : IOperation
{
    /// <inheritdoc />
    public bool IsSupported(ArrangementState state)
    {
        return true;
    }

    /// <inheritdoc />
    public bool CanExecute(ArrangementState state)
    {
        if (state == null ||
            state.Selection == null ||
            !state.IsSelectedItemTypeAnyOf(ArrangementItemType.Clearance))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public OperationResult Execute(OperationInput input)
    {
        ArgumentNullException.ThrowIfNull(input);

        return new OperationResult(GetType())
        {
            Selection = input.State.Selection,
            Clearance = input.Clearance ?? throw new InvalidOperationException("There is no clearance")
        };
    }
}
