/*
 * Keeps a low voltage tile and an extra low voltage tile acting as a pair, so that one is checked
 * and the other is not. When the controller raises DataChanged, the tiles follow its supply system
 * voltage level. The two commands handle user clicks, and choosing extra low voltage on a
 * multi-axis or coupled single-axis drive first asks for confirmation through a dialog.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Common.UI.Mvvm;
using Desktop.Multiaxis.UI.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Windows.Input;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;

public sealed class VoltageLevelViewModel : Microsoft.Practices.Prism.Mvvm.BindableBase, Desktop.Common.UI.Frontend.IViewModel
{
    private readonly IVoltageLevelController _controller;
    private readonly IMultiAxisDialogs _multiAxisDialogs;

    public ICommand LowVoltageCheckedCommand { get; }

    public ICommand ExtraLowVoltageCheckedCommand { get; }

    public TileStateViewModel LowVoltage { get; }

    public TileStateViewModel ExtraLowVoltage { get; }

    public VoltageLevelViewModel(IVoltageLevelController voltageLevelController, IMultiAxisDialogs multiAxisDialogs)
    {
        _controller = voltageLevelController;
        _multiAxisDialogs = multiAxisDialogs;

        LowVoltageCheckedCommand = new DelegateCommand(OnLowVoltageChecked);
        ExtraLowVoltageCheckedCommand = new DelegateCommand(OnExtraLowVoltageChecked);

        LowVoltage = new TileStateViewModel(true);
        ExtraLowVoltage = new TileStateViewModel();
    }

    public void Initialize()
    {
        // The handler is attached before the controller's Initialize, so any DataChanged raised
        // while it initializes already updates the tiles.
        _controller.DataChanged += OnVoltageLevelControllerDataChanged;
        _controller.Initialize();
    }

    public void Deinitialize()
    {
        _controller.DataChanged -= OnVoltageLevelControllerDataChanged;
        _controller.Deinitialize();
    }

    private void OnVoltageLevelControllerDataChanged(object sender, EventArgs e)
    {
        // Every level that is not extra low voltage checks the low voltage tile.
        if (_controller.GetSupplySystemVoltageLevel().IsExtraLowVoltage())
        {
            SwitchTile(LowVoltage, ExtraLowVoltage);
            return;
        }

        SwitchTile(ExtraLowVoltage, LowVoltage);
    }

    private void OnLowVoltageChecked()
    {
        SwitchTile(ExtraLowVoltage, LowVoltage);
        _controller.SetSupplySystemVoltageLevel(SupplySystemVoltageLevel.LowVoltage);
    }

    private void OnExtraLowVoltageChecked()
    {
        // Starts as true so the default branch, which sets the level directly, counts as accepted.
        bool acceptedSetExtraLowVoltageDeviceSize = true;
        switch (_controller.GetAxisDriveType())
        {
            case AxisDriveType.MultiAxis:
                // The dialog's answer decides the tile state, and in this branch the view model
                // itself does not call SetSupplySystemVoltageLevel.
                acceptedSetExtraLowVoltageDeviceSize = _multiAxisDialogs.MultiAxisToExtraLowVoltageSingleAxisDialog(_controller.AxisId);
                break;

            case AxisDriveType.CoupledSingleAxis:
                acceptedSetExtraLowVoltageDeviceSize = _multiAxisDialogs.CoupledSingleAxisToExtraLowVoltageSingleAxisDialog(_controller.AxisId);
                break;

            default:
                _controller.SetSupplySystemVoltageLevel(SupplySystemVoltageLevel.ExtraLowVoltage);
                break;
        }

        if (acceptedSetExtraLowVoltageDeviceSize)
        {
            SwitchTile(LowVoltage, ExtraLowVoltage);
            return;
        }

        // A declined dialog puts the check back on the low voltage tile, undoing the click.
        SwitchTile(ExtraLowVoltage, LowVoltage);
    }

    private static void SwitchTile(TileStateViewModel fromTile, TileStateViewModel toTile)
    {
        // The old tile is cleared before the new one is set, so the two are never checked
        // together.
        fromTile.IsChecked = false;
        toTile.IsChecked = true;
    }
}
