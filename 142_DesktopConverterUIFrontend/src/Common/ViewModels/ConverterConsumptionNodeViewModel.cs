/*
 * Leaf tree node showing one consumer's name and its consumption as an output value in amperes; a
 * null consumption is handed to NumericOutputValue as it is.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels
{
    public sealed class ConverterConsumptionNodeViewModel : NodeViewModel
    {
        private NumericOutputValue _consumption;

        public NumericOutputValue Consumption
        {
            get => _consumption;
            set => SetProperty(ref _consumption, value);
        }

        public ConverterConsumptionNodeViewModel(string name, double? consumption)
            : base(null, null)
        {
            Name = name;
            Consumption = new NumericOutputValue(consumption, UnitGroupId.Current, "ID_NotAvailable", UnitId.Ampere);
        }
    }
}
