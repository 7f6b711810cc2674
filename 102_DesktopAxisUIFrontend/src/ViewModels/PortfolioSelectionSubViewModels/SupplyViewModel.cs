/*
 * Edits an axis's supply settings (country preselection, supply system, permanently divergent
 * supply voltage and fluctuation) and forwards each user change to an ISupplyController. Data
 * comes back only through the controller's DataChanged event. The handler copies the controller's
 * values into backing fields, resolves the selected list indexes and raises one notification for
 * all bindings. Writing the fields directly there keeps the setters from sending the same values
 * back to the controller. Initialize subscribes before starting the controller, and Deinitialize
 * does the reverse.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels;

public class SupplyViewModel : BindableBase, IViewModel
{
    #region private members

    private readonly ISupplyController _countryRelatedController;
    private NumericInputValue _numericInputPermanentlyDivergentSupplyVoltage;
    private int _selectedSupplySystemIndex;
    private int _selectedCountryPreselectionIndex;
    private int _fluctioationPercent;
    private bool _flutoationEnabled;
    private string _calculatedMinUndervoltage;

    #endregion

    public SupplyViewModel(ISupplyController countryRelatedController)
    {
        _countryRelatedController = countryRelatedController;
        // Supply systems are copied once from the provider list. Country preselections stay null
        // until the first DataChanged.
        SupplySystems = new ObservableCollection<SupplySystemInformations>(SupplySystemProvider.SupplySystemList);
    }

    public NumericInputValue NumericInputPermanentlyDivergentSupplyVoltage
    {
        get => _numericInputPermanentlyDivergentSupplyVoltage;
        set
        {
            // With no supply system selected (index -1, as when SelectSupplySystem finds no
            // match), any voltage is accepted.
            bool hasSelectedSupplySystem = _selectedSupplySystemIndex >= 0;
            var supplySystemInformations = hasSelectedSupplySystem ? SupplySystems[_selectedSupplySystemIndex] : default;
            //Check if SupplyVoltage is lower than StandardVoltage
            bool isStableSupplyVoltageHigherThanStandardVoltage = !hasSelectedSupplySystem || supplySystemInformations.Voltage >= value.DomainValue.Value.Value;

            // Example: with a 400 nominal system, an entry of 380 is accepted, while 420 is
            // replaced by 400.
            if (isStableSupplyVoltageHigherThanStandardVoltage)
            {
                //In this case the value is accepted
                if (SetProperty(ref _numericInputPermanentlyDivergentSupplyVoltage, value))
                {
                    _countryRelatedController.SetNumericInputPermanentlyDivergentSupplyVoltage(_numericInputPermanentlyDivergentSupplyVoltage);
                }
            }
            else
            {
                //in the case the value of the stable voltage is lower set the value to the nominal value of the supply system and inform the CountryRelatedController
                _numericInputPermanentlyDivergentSupplyVoltage = new NumericInputValue(new SZDouble(supplySystemInformations.Voltage), value);
                // Unlike the accepted path, the replaced value is always forwarded and announced,
                // so the view shows the nominal voltage instead of the entry.
                _countryRelatedController.SetNumericInputPermanentlyDivergentSupplyVoltage(
                    _numericInputPermanentlyDivergentSupplyVoltage);
                //inform GUI that it should update
                OnPropertyChanged(nameof(NumericInputPermanentlyDivergentSupplyVoltage));
            }
        }
    }

    public ObservableCollection<SupplySystemInformations> SupplySystems { get; }

    public ObservableCollection<CountryPreselectionInformations> CountryPreselections { get; private set; }

    #region selected values

    public int SelectedSupplySystemIndex
    {
        get => _selectedSupplySystemIndex;
        set
        {
            // Forwards only real changes. The DataChanged handler sets the field directly, so
            // loading an index does not call back into the controller.
            if (SetProperty(ref _selectedSupplySystemIndex, value))
            {
                var supplySystemInformations = SupplySystems[_selectedSupplySystemIndex];
                _countryRelatedController.SetSupplySystem(supplySystemInformations);
            }
        }
    }

    public int SelectedCountryPreselectionIndex
    {
        get => _selectedCountryPreselectionIndex;
        set
        {
            if (SetProperty(ref _selectedCountryPreselectionIndex, value))
            {
                // CountryPreselections is filled by the first DataChanged, so this setter depends
                // on that event having happened.
                var countryPreselectionInformations = CountryPreselections[_selectedCountryPreselectionIndex];
                _countryRelatedController.SetCountryPreselection(countryPreselectionInformations);
            }
        }
    }

    public bool FlutoationEnabled
    {
        get => _flutoationEnabled;
        set
        {
            if (SetProperty(ref _flutoationEnabled, value))
            {
                _countryRelatedController.SetFlutoationEnabled(value);
            }
        }
    }

    public int FluctioationPercent
    {
        get => _fluctioationPercent;
        set
        {
            if (SetProperty(ref _fluctioationPercent, value))
            {
                _countryRelatedController.SetFluctioationPercent(value);
            }
        }
    }


    /// <summary>
    /// Display only. The handler refills it from the controller's value on each DataChanged.
    /// </summary>
    public string CalculatedMinUndervoltage
    {
        get => _calculatedMinUndervoltage;
        set => SetProperty(ref _calculatedMinUndervoltage, value);
    }

    #endregion

    public void Deinitialize()
    {
        _countryRelatedController.DataChanged -= CountryRelatedControllerOnDataChanged;
        _countryRelatedController.Deinitialize();
    }

    public void Initialize()
    {
        // Subscribing before Initialize lets the handler receive a DataChanged raised during it.
        // The handler is the only place the view model is filled.
        _countryRelatedController.DataChanged += CountryRelatedControllerOnDataChanged;
        _countryRelatedController.Initialize();
    }

    private void CountryRelatedControllerOnDataChanged(object sender, System.EventArgs e)
    {
        // The preselection list is built once from the controller, and later DataChanged events
        // reuse it.
        if (CountryPreselections == null)
        {
            CountryPreselections = new ObservableCollection<CountryPreselectionInformations>(_countryRelatedController.CountryPreselections);
        }

        _numericInputPermanentlyDivergentSupplyVoltage = _countryRelatedController.VoltageInformation.NumericInputPermanentlyDivergentSupplyVoltage; //needed when the value is set back because of a standard voltage setting
        // SelectCountryPreselection needs the list created above, so it must run after it.
        SelectCountryPreselection();
        SelectSupplySystem(_countryRelatedController.VoltageInformation);
        _flutoationEnabled = _countryRelatedController.GetFlutoationEnabled();
        _fluctioationPercent = _countryRelatedController.GetFluctioationPercent();
        _calculatedMinUndervoltage = GetCalculatedMinVoltageString();
        // One notification with an empty name refreshes every binding after the direct field
        // writes.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Rounds the controller's minimum undervoltage with a digit count of 3 and shows the first
    /// element of the returned tuple.
    /// </summary>
    private string GetCalculatedMinVoltageString()
    {
        return Siemens.Sizer.Significance.Significance.RoundToSigDigits(_countryRelatedController.CalculatedMinUndervoltage, 3).Item1.ToString();
    }

    private void SelectSupplySystem(VoltageInformation voltagesInformation)
    {
        if (voltagesInformation == null || SupplySystems == null)
        {
            return;
        }

        // A missing standard voltage makes this null, which Convert.ToInt32 turns into 0.
        // Otherwise the value is rounded to the nearest integer; for example, 230.4 gives 230.
        double? standardVoltageOfSupplySystem = voltagesInformation.NumericInputStandardVoltageOfSupplySystem?.DomainValue?.Value;
        SupplySystemInformations newStandardSupplySystem =
            new(Convert.ToInt32(standardVoltageOfSupplySystem), voltagesInformation.MainsPhases, voltagesInformation.Frequency);

        // IndexOf compares entries using the type's equality. If no entry is equal, the index is
        // -1, which later lets the voltage setter accept any value.
        _selectedSupplySystemIndex = SupplySystems.IndexOf(newStandardSupplySystem);
    }

    private void SelectCountryPreselection()
    {
        CountryPreselectionInformations foundSelectedPreselection;
        // An empty preselection id selects the entry flagged IsDefault; otherwise the entry whose
        // Country equals the id is selected.
        if (string.IsNullOrEmpty(_countryRelatedController.CountryPreselectionId))
        {
            foundSelectedPreselection = CountryPreselections.FirstOrDefault(cp => cp.IsDefault);
        }
        else
        {
            foundSelectedPreselection = CountryPreselections.FirstOrDefault(cp => cp.Country == _countryRelatedController.CountryPreselectionId);
        }

        // When nothing matches, IndexOf searches for FirstOrDefault's default value, which gives
        // -1 unless the list contains that value.
        _selectedCountryPreselectionIndex = CountryPreselections.IndexOf(foundSelectedPreselection);
    }
}
