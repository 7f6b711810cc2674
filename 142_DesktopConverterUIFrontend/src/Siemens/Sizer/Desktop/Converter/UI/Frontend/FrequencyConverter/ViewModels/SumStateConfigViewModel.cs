/*
 * Adds repair and move-to-multi-axis-group commands to the frequency converter sum-state view
 * model and, whenever sum-state information changes, refreshes both commands' can-execute state
 * and recomputes whether the repair button is shown.
 */
namespace Desktop.Converter.UI.Frontend.FrequencyConverter.ViewModels;

using System;
using System.Windows.Input;
using Converter.UI.Backend.FrequencyConverter.Controllers;
using Converter.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Microsoft.Practices.Prism.Commands;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

public class SumStateConfigViewModel(
    IChangeObserver changeObserver,
    ICommand repairCommand,
    ICommand moveAxisToMultiAxisGroupCommand,
    IReadOnlyAxis axis,
    ISizerDesktopGlobalization globalization) : SumStateViewModel(changeObserver, axis, globalization)
{
    public ICommand RepairCommand { get; } = repairCommand;

    public ICommand MoveAxisToMultiAxisGroupCommand { get; } = moveAxisToMultiAxisGroupCommand;

    private bool _showRepairButton;

    public bool ShowRepairButton
    {
        get { return _showRepairButton; }
        set { SetProperty(ref _showRepairButton, value); }
    }

    protected override void OnSumStateInformationChanged(object sender, EventArgs e)
    {
        base.OnSumStateInformationChanged(sender, e);
        ((DelegateCommand)RepairCommand).RaiseCanExecuteChanged();
        // Both injected commands must be DelegateCommand instances, or these casts throw. The
        // button shows only when repair can execute and the dimensioning state is an error or the
        // bug icon is visible; for example, repair allowed but neither flag set gives false.
        ShowRepairButton = ((DelegateCommand)RepairCommand).CanExecute() && (DimensioningStateIsError || BugIconIsVisible);

        ((DelegateCommand)MoveAxisToMultiAxisGroupCommand).RaiseCanExecuteChanged();
    }
}
