/*
 * Binds the extra low voltage supply choice to its controller. It exposes a list of supply systems
 * taken from ExtraLowVoltageSupplySystemProvider, the selected system's index, and a permanently
 * divergent supply voltage that is held at or below the selected system's voltage. HandleChange
 * runs at Initialize and on each DataChanged; it reads the controller's voltage information into
 * the fields, finds the matching system index and refreshes all bindings. Edits go through the
 * setters to the controller.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using System;
using System.Collections.ObjectModel;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;

public class ExtraLowVoltageSupplyViewModel : BindableBase, IViewModel
{
    public ExtraLowVoltageSupplyViewModel(IExtraLowVoltageSupplyController controller)
    {
        _controller = controller;
        SupplySystems = new ObservableCollection<SupplySystemInformations>(ExtraLowVoltageSupplySystemProvider.SupplySystemList);
    }

    public NumericInputValue NumericInputPermanentlyDivergentSupplyVoltage
    {
        get => _numericInputPermanentlyDivergentSupplyVoltage;
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            // The limit comes from the currently selected supply system.
            var supplyVoltage = SupplySystems[_selectedSupplySystemIndex];
            // A value whose domain value is not above the system voltage is kept as entered and
            // sent only if it changed. With no domain value, or one above the limit, it is
            // replaced by a value built from the system voltage, sent, and announced so the field
            // shows the limit. With a system voltage of 24, an entry of 30 becomes 24 while 12
            // stays 12.
            if (value.DomainValue != null && supplyVoltage.Voltage >= value.DomainValue.Value.Value)
            {
                if (SetProperty(ref _numericInputPermanentlyDivergentSupplyVoltage, value))
                {
                    _controller.SetNumericInputPermanentlyDivergentSupplyVoltage(
                        _numericInputPermanentlyDivergentSupplyVoltage);
                }
            }
            else
            {
                _numericInputPermanentlyDivergentSupplyVoltage = new NumericInputValue(new SZDouble(supplyVoltage.Voltage), value);
                _controller.SetNumericInputPermanentlyDivergentSupplyVoltage(
                    _numericInputPermanentlyDivergentSupplyVoltage);

                OnPropertyChanged(nameof(NumericInputPermanentlyDivergentSupplyVoltage));
            }
        }
    }

    public ObservableCollection<SupplySystemInformations> SupplySystems { get; }

    public int SelectedSupplySystemIndex
    {
        get => _selectedSupplySystemIndex;
        set
        {
            // Sends the newly selected supply system to the controller only when the index
            // changed.
            if (SetProperty(ref _selectedSupplySystemIndex, value))
            {
                //persist
                var supplySystem = SupplySystems[_selectedSupplySystemIndex];
                _controller.SetSupplySystem(supplySystem);
            }
        }
    }

    public void Deinitialize()
    {
        _controller.DataChanged -= HandleChange;
        _controller.Deinitialize();
    }

    public void Initialize()
    {
        _controller.DataChanged += HandleChange;
        _controller.Initialize();

        // Called once directly so the view reflects the controller's state even without a
        // DataChanged during Initialize.
        HandleChange(this, EventArgs.Empty);
    }

    private void HandleChange(object sender, EventArgs e)
    {
        // Written to the field rather than the property, so loading the controller's value skips
        // the limit check and is not sent back.
        _numericInputPermanentlyDivergentSupplyVoltage = _controller.VoltageInformation.NumericInputPermanentlyDivergentSupplyVoltage;
        SelectSupplySystem(_controller.VoltageInformation);

        OnPropertyChanged(string.Empty);
    }

    private void SelectSupplySystem(VoltageInformation voltagesInformation)
    {
        // With no voltage information the previous index is left as it is.
        if (voltagesInformation == null || SupplySystems == null)
        {
            return;
        }

        // Builds a candidate from the standard voltage, converted to int and 0 when missing, plus
        // the phases and frequency. It is looked up with the type's own equality, and IndexOf
        // gives -1 when no listed system matches.
        SupplySystemInformations newSupplySystem = new SupplySystemInformations(
            Convert.ToInt32(voltagesInformation.NumericInputStandardVoltageOfSupplySystem?.DomainValue?.Value ?? 0),
            voltagesInformation.MainsPhases,
            voltagesInformation.Frequency
        );

        _selectedSupplySystemIndex = SupplySystems.IndexOf(newSupplySystem);
    }

    private readonly IExtraLowVoltageSupplyController _controller;

    private NumericInputValue? _numericInputPermanentlyDivergentSupplyVoltage;

    private int _selectedSupplySystemIndex;
}
