/*
 * Turns one power supply's consumption data into display strings. Each getter reads the wrapped
 * data afresh and formats it with the given culture: currents with one decimal and an " A" suffix,
 * and the concurrency factor as a whole number with " %". No change notifications are raised, so
 * bindings see new data only when they read again.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties
{
    public class ConsumptionDataViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// One decimal place: 2.34 formats as "2.3" in a dot-decimal culture and as "2,3" where the
        /// culture uses a comma.
        /// </summary>
        private const string DoubleFormat = "F1";

        private readonly CultureInfo _culture;
        private readonly PowerSupplyConsumptionData _data;

        #endregion Fields

        public ConsumptionDataViewModel(CultureInfo culture, PowerSupplyConsumptionData data)
        {
            _culture = culture;
            _data = data;
        }

        #region Properties

        public string ActualConsumption
        {
            get { return _data.ActualConsumption.ToString(DoubleFormat, _culture) + " A"; }
        }

        public string ConcurrencyFactor
        {
            // F0 rounds to a whole number, so 80.4 shows as "80 %".
            get { return _data.ConcurrencyFactor.ToString("F0", _culture) + " %"; }
        }

        public string Difference
        {
            get { return _data.Difference.ToString(DoubleFormat, _culture) + " A"; }
        }

        public string LoadCurrentReserve
        {
            get { return _data.LoadCurrentReserve.ToString(DoubleFormat, _culture) + " A"; }
        }

        public string Name
        {
            get { return _data.Name; }
        }

        public string NetworkCurrentConsumption
        {
            get { return _data.NetworkCurrentConsumption.ToString(DoubleFormat, _culture) + " A"; }
        }

        public string TargetConsumption
        {
            get { return _data.TargetConsumption.ToString(DoubleFormat, _culture) + " A"; }
        }

        #endregion Properties
    }
}
