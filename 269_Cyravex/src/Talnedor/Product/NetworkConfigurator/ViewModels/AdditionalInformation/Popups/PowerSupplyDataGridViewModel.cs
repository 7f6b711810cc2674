/*
 * Wraps each power supply consumption record in a row view model for a data grid, keeping the
 * input order and giving every row the same culture; the collection is filled once in the
 * constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups;

public class PowerSupplyDataGridViewModel : ViewModelBase
{
    public PowerSupplyDataGridViewModel(CultureInfo culture, IEnumerable<PowerSupplyConsumptionData> data)
    {
        ConsumptionData = new ObservableCollection<ConsumptionDataViewModel>(
            data.Select(d => new ConsumptionDataViewModel(culture, d)));
    }

    public ObservableCollection<ConsumptionDataViewModel> ConsumptionData { get; }
}
