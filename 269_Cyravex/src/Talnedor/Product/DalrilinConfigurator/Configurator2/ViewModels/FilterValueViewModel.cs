/*
 * Wraps a FilterValue for display. Text formats the value with the locale component's current
 * culture, which is resolved from the service locator on every read. Changing Value notifies both
 * Value and Text.
 */
using Cyravex.Base.Locale;
using Cyravex.Product.Dalrilin.Configurator.Facts.Filter;
using Cyravex.Windows.Prism;
using System.Globalization;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class FilterValueViewModel : ViewModelBase
    {
        private FilterValue _value;

        public FilterValueViewModel(FilterValue value)
        {
            Value = value;
        }

        private CultureInfo Culture => ServiceLocation.ServiceLocator.Current.GetInstance<ILocaleAppComponent>()
            .CurrentCulture;

        public string Text => Value.ToString(Culture);

        public FilterValue Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                OnPropertyChanged();
                // Text is derived from Value, so bindings to it must be notified too.
                OnPropertyChanged(nameof(Text));
            }
        }
    }
}
