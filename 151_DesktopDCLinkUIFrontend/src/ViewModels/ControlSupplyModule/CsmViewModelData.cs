using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.ControlSupplyModule
{
    /// <summary>
    /// Viewmodel for the calculation results for an output current level of the CSM.
    /// </summary>
    /// <remarks>Can be used for the consumed output current or for the resulting reserve.</remarks>
    public class CsmViewModelData : BindableBase
    {
        /// <summary>
        /// Each value is one current reading in amperes shown on the CSM screen.
        /// </summary>
        private NumericOutputValue  _actual;
        private NumericOutputValue _consumption;
        private NumericOutputValue _reserve;

        /// <summary>
        /// The 24V current level of the CSM
        /// </summary>
        public NumericOutputValue Actual
        {
            get => _actual;
            private set => SetProperty(ref _actual, value);
        }

        /// <summary>
        /// The consumption of the given output current level.
        /// </summary>
        public NumericOutputValue Consumption
        {
            get => _consumption;
            private set => SetProperty(ref _consumption, value);
        }

        /// <summary>
        /// The reserve of the given output current level.
        /// </summary>
        public NumericOutputValue Reserve
        {
            get => _reserve;
            private set => SetProperty(ref _reserve, value);
        }

        public CsmViewModelData()
        {
            // A single null-valued instance is shared by all three properties; it displays as "not
            // available" until real values arrive.
            Consumption = Reserve = Actual = new NumericOutputValue((double?)null, Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Current, "ID_NotAvailable", Siemens.Sizer.UnitHandling.Ids.UnitId.Ampere);
        }

        /// <summary>
        /// No check is made that reserve equals actual minus consumption; callers supply all three
        /// values.
        /// </summary>
        public CsmViewModelData(NumericOutputValue actual, NumericOutputValue consumption, NumericOutputValue reserve)
        {
            Actual = actual;
            Consumption = consumption;
            Reserve = reserve;
        }
    }
}
